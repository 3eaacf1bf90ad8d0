/*
 * A drop-down row that shows one text label. InitializeComponent builds the label and hooks the
 * inherited OnLoadData and OnClearData events. Their handlers copy a string data object into the
 * label or blank it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZTGraphicLib.Controls;

namespace ZTGraphicLib.BaseControls.Controls.ZTComboBox
{
    public class ZTCustomComboBoxItem : ZTScrollableListItem
    {
        private System.ComponentModel.IContainer components;
        private ZTGraphicLib.Controls.ZTControlText itemText;

        #region Constructors

        public ZTCustomComboBoxItem()
        {
            InitializeComponent();
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.itemText = new ZTGraphicLib.Controls.ZTControlText();
            this.SuspendLayout();
            // 
            // itemText
            // 
            this.itemText.AutosizeHeightToText = false;
            this.itemText.AutoSizeToImage = false;
            this.itemText.AutosizeWidthToText = false;
            this.itemText.BorderThickness = new int[4];
            this.itemText.DisplayStyle = ZTGraphicLib.Controls.ZTControlText.DisplayStyles.Text;
            this.itemText.HexBackColor = "#C0-C0-C0";
            this.itemText.HexBorderColor = "#A0-A0-A0";
            this.itemText.HexDisabledColor = "#A9-A9-A9";
            this.itemText.HexForeColor = "#54-54-54";
            this.itemText.Image = ZTGraphicLib.GraphicsObjects.ZTStoredImage.no_image;
            this.itemText.ImageAlign = ZTGraphicLib.Controls.ZTControlText.ContentAlignment.MiddleLeft;
            this.itemText.ImageFromPathFile = "";
            this.itemText.ImageNullColor = System.Drawing.Color.White;
            this.itemText.Location = new System.Drawing.Point(16, 12);
            this.itemText.Multiline = false;
            this.itemText.Name = "itemText";
            this.itemText.Size = new System.Drawing.Size(341, 70);
            this.itemText.TabIndex = 1;
            this.itemText.Text = "";
            this.itemText.TextAlign = ZTGraphicLib.Controls.ZTControlText.ContentAlignment.MiddleLeft;
            this.itemText.TextDimension = ZTGraphicLib.GraphicsObjects.FontDimension.Medium;
            this.itemText.TextFontName = ZTGraphicLib.Controls.ZTControlText.FontName.OpenSansLight;
            this.itemText.TextImageRelation = ZTGraphicLib.Controls.ZTControlText.TextImageRelations.ImageBeforeText;
            this.itemText.TextImageSeparator = 0;
            this.itemText.Transparent = true;
            this.itemText.WrapMode = ZTGraphicLib.Controls.ZTControlText.TextWrapMode.None;
            // 
            // ZTCustomComboBoxItem
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.itemText);
            this.Name = "ZTCustomComboBoxItem";
            this.Size = new System.Drawing.Size(458, 95);
            this.OnLoadData += new ZTGraphicLib.Controls.ZTScrollableListItem.LoadDataEventHandler(this.TandAReasonItem_OnLoadData);
            this.OnClearData += new System.EventHandler(this.TandAReasonItem_OnClearData);
            this.ResumeLayout(false);
        }

        #region Events

        private void TandAReasonItem_OnLoadData(ZTScrollableListItem sender, DataObjectEventArgs e)
        {
            // Only string data is shown; any other object, null included, leaves the label text as
            // it was.
            if (e.DataObject is string)
                itemText.Text = e.DataObject.ToString();
        }

        private void TandAReasonItem_OnClearData(object sender, EventArgs e)
        {
            itemText.Text = string.Empty;
        }

        #endregion
    }



}
