namespace ZTGraphicLib.BaseControls.Controls.ZTComboBox
{
    partial class ZTCustomComboBoxPopup
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.ztComboBoxListItems = new ZTGraphicLib.Controls.ZTScrollableList();
            this.SuspendLayout();
            // 
            // ztComboBoxListItems
            // 
            this.ztComboBoxListItems.AllowScrolling = false;
            this.ztComboBoxListItems.BackgroundImage = ZTGraphicLib.GraphicsObjects.ZTStoredImage.no_image;
            this.ztComboBoxListItems.GroupByField = "";
            this.ztComboBoxListItems.HexBackColor = "#C0-C0-C0";
            this.ztComboBoxListItems.Location = new System.Drawing.Point(0, 0);
            this.ztComboBoxListItems.Name = "ztComboBoxListItems";
            this.ztComboBoxListItems.ScrollMode = ZTGraphicLib.Controls.ZTScrollableList.ScrollType.BY_ROW;
            this.ztComboBoxListItems.Size = new System.Drawing.Size(560, 257);
            this.ztComboBoxListItems.TabIndex = 0;
            this.ztComboBoxListItems.Transparent = true;
            this.ztComboBoxListItems.ItemClicked += new ZTGraphicLib.Controls.ZTScrollableList.ItemClickEventHandler(this.ztComboBoxListItems_ItemClicked);
            this.ztComboBoxListItems.ScrollingEnd += new ZTGraphicLib.Controls.ZTUserControlBase.ScrollEventHandler(this.ztComboBoxListItems_ScrollingEnd);
            // 
            // ZTCustomComboBoxPopup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.BackColor = System.Drawing.Color.White;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.ztComboBoxListItems);
            this.HexBackColor = "#FF-FF-FF";
            this.Name = "ZTCustomComboBoxPopup";
            this.Size = new System.Drawing.Size(558, 255);
            this.Load += new System.EventHandler(this.ZTCustomComboBoxPopup_Load);
            this.ResumeLayout(false);
        }

        #endregion

        public ZTGraphicLib.Controls.ZTScrollableList ztComboBoxListItems;
    }
}
