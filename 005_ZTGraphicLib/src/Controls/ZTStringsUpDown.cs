/*
 * An up/down spinner that cycles through the ScrollableValues strings and shows the current one in
 * lblValue. The arrows move currentIndex with wrap-around, assign Value, and then raise this
 * control's Click so listeners read the new value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;

namespace ZTGraphicLib.Controls
{
    public class ZTStringsUpDown : ZTUserControlBase
    {
        private IContainer components = null;

        private ZTControlText down;
        private ZTControlText up;
        private ZTControlText lblValue;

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
            this.down = new ZTControlText();
            this.up = new ZTControlText();
            this.lblValue = new ZTControlText();
            this.SuspendLayout();
            this.down.AutosizeHeightToText = false;
            this.down.AutoSizeToImage = false;
            this.down.AutosizeWidthToText = false;
            this.down.BorderThickness = new int[4];
            this.down.DisplayStyle = ZTControlText.DisplayStyles.Image;
            this.down.HexBackColor = "#F3-F3-F3";
            this.down.HexBorderColor = "#A0-A0-A0";
            this.down.HexDisabledColor = "#C0-C0-C0";
            this.down.HexForeColor = "#00-00-00";
            this.down.Image = ZTGraphicLib.GraphicsObjects.ZTStoredImage.down_arrow2;
            this.down.ImageAlign = ZTControlText.ContentAlignment.MiddleCenter;
            this.down.ImageFromPathFile = "";
            this.down.ImageNullColor = System.Drawing.Color.White;
            this.down.Location = new System.Drawing.Point(3, 154);
            this.down.Multiline = false;
            this.down.Name = "down";
            this.down.Size = new System.Drawing.Size(72, 61);
            this.down.TabIndex = 7;
            this.down.Text = "ztControlText2";
            this.down.TextAlign = ZTControlText.ContentAlignment.MiddleLeft;
            this.down.TextDimension = ZTGraphicLib.GraphicsObjects.FontDimension.XLarge;
            this.down.TextFontName = ZTControlText.FontName.OpenSans;
            this.down.TextImageRelation = ZTControlText.TextImageRelations.ImageBeforeText;
            this.down.TextImageSeparator = 0;
            this.down.Transparent = true;
            this.down.WrapMode = ZTControlText.TextWrapMode.None;
            this.down.Click += new System.EventHandler(this.down_Click);
            this.up.AutosizeHeightToText = false;
            this.up.AutoSizeToImage = false;
            this.up.AutosizeWidthToText = false;
            this.up.BorderThickness = new int[4];
            this.up.DisplayStyle = ZTControlText.DisplayStyles.Image;
            this.up.HexBackColor = "#F3-F3-F3";
            this.up.HexBorderColor = "#A0-A0-A0";
            this.up.HexDisabledColor = "#C0-C0-C0";
            this.up.HexForeColor = "#00-00-00";
            this.up.Image = ZTGraphicLib.GraphicsObjects.ZTStoredImage.up_arrow2;
            this.up.ImageAlign = ZTControlText.ContentAlignment.MiddleCenter;
            this.up.ImageFromPathFile = "";
            this.up.ImageNullColor = System.Drawing.Color.White;
            this.up.Location = new System.Drawing.Point(3, 3);
            this.up.Multiline = false;
            this.up.Name = "up";
            this.up.Size = new System.Drawing.Size(72, 61);
            this.up.TabIndex = 6;
            this.up.Text = "ztControlText1";
            this.up.TextAlign = ZTControlText.ContentAlignment.MiddleLeft;
            this.up.TextDimension = ZTGraphicLib.GraphicsObjects.FontDimension.XLarge;
            this.up.TextFontName = ZTControlText.FontName.OpenSans;
            this.up.TextImageRelation = ZTControlText.TextImageRelations.ImageBeforeText;
            this.up.TextImageSeparator = 0;
            this.up.Transparent = true;
            this.up.WrapMode = ZTControlText.TextWrapMode.None;
            this.up.Click += new System.EventHandler(this.up_Click);
            this.lblValue.AutosizeHeightToText = false;
            this.lblValue.AutoSizeToImage = false;
            this.lblValue.AutosizeWidthToText = false;
            this.lblValue.BorderThickness = new int[4];
            this.lblValue.DisplayStyle = ZTControlText.DisplayStyles.Text;
            this.lblValue.HexBackColor = "#F3-F3-F3";
            this.lblValue.HexBorderColor = "#A0-A0-A0";
            this.lblValue.HexDisabledColor = "#C0-C0-C0";
            this.lblValue.HexForeColor = "#00-00-00";
            this.lblValue.Image = ZTGraphicLib.GraphicsObjects.ZTStoredImage.no_image;
            this.lblValue.ImageAlign = ZTControlText.ContentAlignment.MiddleLeft;
            this.lblValue.ImageFromPathFile = "";
            this.lblValue.ImageNullColor = System.Drawing.Color.White;
            this.lblValue.Location = new System.Drawing.Point(3, 70);
            this.lblValue.Multiline = false;
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(72, 78);
            this.lblValue.TabIndex = 5;
            this.lblValue.Text = "00";
            this.lblValue.TextAlign = ZTControlText.ContentAlignment.MiddleCenter;
            this.lblValue.TextDimension = ZTGraphicLib.GraphicsObjects.FontDimension.Large;
            this.lblValue.TextFontName = ZTControlText.FontName.OpenSans;
            this.lblValue.TextImageRelation = ZTControlText.TextImageRelations.ImageBeforeText;
            this.lblValue.TextImageSeparator = 0;
            this.lblValue.Transparent = true;
            this.lblValue.WrapMode = ZTControlText.TextWrapMode.None;
            base.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.down);
            this.Controls.Add(this.up);
            this.Controls.Add(this.lblValue);
            this.Name = "ZTNumericUpDown";
            base.Size = new System.Drawing.Size(79, 220);
            base.ResumeLayout(false);
        }


        public string Value { 
            get 
			{
				return _value;
			}
			set
			{
				// Strings not in the list, and any value while the list is null, are ignored.
				// currentIndex is looked up again from the accepted value.
				if (_scrollValues != null && _scrollValues.Contains(value))
				{
					_value = value;
					this.currentIndex = Array.IndexOf(_scrollValues, value);
					this.lblValue.Text = _value;
				}
			}
		}

		public string[] ScrollableValues
		{
			get
			{
				return this._scrollValues;
			}
			set
			{
				// The current Value and label are kept even when the new list lacks them.
				this._scrollValues = value;
				// The arrows step from the value's place in the new list, or from its first value.
				this.currentIndex = value == null ? 0 : Math.Max(0, Array.IndexOf(value, _value));
			}
		}
		

		public ZTStringsUpDown()
		{
			InitializeComponent();
		}

		private void down_Click(object sender, EventArgs e)
		{
			if (this._scrollValues == null || this._scrollValues.Length == 0)
				return;

			// Wraps around: with three values, down from index 0 goes to 2, and up from 2 goes
			// back to 0.
			if (this.currentIndex == 0)
				this.currentIndex = this._scrollValues.Length - 1;
			else
				this.currentIndex--;

			this.Value = this._scrollValues[this.currentIndex];


			OnClick(e);
			
		}

		private void up_Click(object sender, EventArgs e)
		{
			if (this._scrollValues == null || this._scrollValues.Length == 0)
				return;

			if (this.currentIndex + 1 == this._scrollValues.Length)
				this.currentIndex = 0;
			else
				this.currentIndex++;

			this.Value = this._scrollValues[this.currentIndex];

			OnClick(e);
		
		}

		private string _value = null;
		private string[] _scrollValues;
		private int currentIndex;

	}
}
