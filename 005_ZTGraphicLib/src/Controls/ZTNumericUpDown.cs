/*
 * Provides a scroll event argument with start-minus-end deltas, and an integer spinner made of up
 * and down buttons around an editable numeric text box. The buttons move Value by Increment
 * through its setter, which wraps to the opposite limit or clamps depending on RestartOnLimit,
 * then writes the formatted number into the box. Typed text is parsed on every change and kept
 * only if it is within the limits; otherwise the last value set through Value stays. Losing focus
 * rewrites the box from the kept value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace ZTGraphicLib.Controls
{
    #region EVentargs!
    public class ScrollEventArgs : EventArgs
    {
        private Point _startPoint;
        private Point _endPoint;

        /// <summary>
        /// Start minus end: a drag from (50,200) to (50,120) gives DeltaY 80 and DeltaX 0, so both
        /// are positive when the pointer moved up or left.
        /// </summary>
        public int DeltaX
        {
            get { return this._startPoint.X - this._endPoint.X; }
        }

        public int DeltaY
        {
            get { return this._startPoint.Y - this._endPoint.Y; }
        }

        public ScrollEventArgs(Point startPoint, Point endPoint)
        {
            this._startPoint = startPoint;
            this._endPoint = endPoint;
        }
    }
    #endregion
    public class ZTNumericUpDown : ZTUserControlBase
    {
        #region Component Designer generated code
        private System.ComponentModel.IContainer components;
        private ZTGraphicLib.Controls.ZTControlText down;
        private ZTGraphicLib.Controls.ZTControlText up;
        private ZTGraphicLib.Controls.ZTValidationTextBox lblValue;
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.down = new ZTGraphicLib.Controls.ZTControlText();
            this.up = new ZTGraphicLib.Controls.ZTControlText();
            this.lblValue = new ZTGraphicLib.Controls.ZTValidationTextBox();
            this.SuspendLayout();
            // down
            this.down.AllowScrolling = false;
            this.down.AutosizeHeightToText = false;
            this.down.AutoSizeToImage = false;
            this.down.AutosizeWidthToText = false;
            this.down.BorderThickness = new int[] {
        0,
        0,
        0,
        0};
            this.down.DisplayStyle = ZTGraphicLib.Controls.ZTControlText.DisplayStyles.Image;
            this.down.HexBackColor = "#F3-F3-F3";
            this.down.HexBorderColor = "#A0-A0-A0";
            this.down.HexDisabledColor = "#C0-C0-C0";
            this.down.HexForeColor = "#00-00-00";
            this.down.Image = ZTGraphicLib.GraphicsObjects.ZTStoredImage.down_arrow2;
            this.down.ImageAlign = ZTGraphicLib.Controls.ZTControlText.ContentAlignment.MiddleCenter;
            this.down.ImageFromPathFile = "";
            this.down.ImageNullColor = System.Drawing.Color.White;
            this.down.Location = new System.Drawing.Point(3, 154);
            this.down.Multiline = false;
            this.down.Name = "down";
            this.down.Size = new System.Drawing.Size(72, 61);
            this.down.TabIndex = 7;
            this.down.Text = "ztControlText2";
            this.down.TextAlign = ZTGraphicLib.Controls.ZTControlText.ContentAlignment.MiddleLeft;
            this.down.TextDimension = ZTGraphicLib.GraphicsObjects.FontDimension.XLarge;
            this.down.TextFontName = ZTGraphicLib.Controls.ZTControlText.FontName.OpenSans;
            this.down.TextImageRelation = ZTGraphicLib.Controls.ZTControlText.TextImageRelations.ImageBeforeText;
            this.down.TextImageSeparator = 0;
            this.down.Transparent = true;
            this.down.WrapMode = ZTGraphicLib.Controls.ZTControlText.TextWrapMode.None;
            this.down.Click += new System.EventHandler(this.down_Click);
            // up
            this.up.AllowScrolling = false;
            this.up.AutosizeHeightToText = false;
            this.up.AutoSizeToImage = false;
            this.up.AutosizeWidthToText = false;
            this.up.BorderThickness = new int[] {
        0,
        0,
        0,
        0};
            this.up.DisplayStyle = ZTGraphicLib.Controls.ZTControlText.DisplayStyles.Image;
            this.up.HexBackColor = "#F3-F3-F3";
            this.up.HexBorderColor = "#A0-A0-A0";
            this.up.HexDisabledColor = "#C0-C0-C0";
            this.up.HexForeColor = "#00-00-00";
            this.up.Image = ZTGraphicLib.GraphicsObjects.ZTStoredImage.up_arrow2;
            this.up.ImageAlign = ZTGraphicLib.Controls.ZTControlText.ContentAlignment.MiddleCenter;
            this.up.ImageFromPathFile = "";
            this.up.ImageNullColor = System.Drawing.Color.White;
            this.up.Location = new System.Drawing.Point(3, 3);
            this.up.Multiline = false;
            this.up.Name = "up";
            this.up.Size = new System.Drawing.Size(72, 61);
            this.up.TabIndex = 6;
            this.up.Text = "ztControlText1";
            this.up.TextAlign = ZTGraphicLib.Controls.ZTControlText.ContentAlignment.MiddleLeft;
            this.up.TextDimension = ZTGraphicLib.GraphicsObjects.FontDimension.XLarge;
            this.up.TextFontName = ZTGraphicLib.Controls.ZTControlText.FontName.OpenSans;
            this.up.TextImageRelation = ZTGraphicLib.Controls.ZTControlText.TextImageRelations.ImageBeforeText;
            this.up.TextImageSeparator = 0;
            this.up.Transparent = true;
            this.up.WrapMode = ZTGraphicLib.Controls.ZTControlText.TextWrapMode.None;
            this.up.Click += new System.EventHandler(this.up_Click);
            // lblValue
            this.lblValue.AutoDeployKeyboardType = CommonUtilities.OS.SipType.Numeric;
            this.lblValue.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lblValue.HexBackColor = "#F3-F3-F3";
            this.lblValue.HexDisabledBackColor = "#C0-C0-C0";
            this.lblValue.HexForeColor = "#00-00-00";
            this.lblValue.HexNotValidatedColor = "#FF-00-00";
            this.lblValue.Location = new System.Drawing.Point(3, 87);
            this.lblValue.MaxLength = 2;
            this.lblValue.Name = "lblValue";
            this.lblValue.Size = new System.Drawing.Size(72, 49);
            this.lblValue.TabIndex = 9;
            this.lblValue.TextDimension = ZTGraphicLib.GraphicsObjects.FontDimension.Large;
            this.lblValue.TextFontName = ZTGraphicLib.Controls.ZTControlText.FontName.OpenSans;
            this.lblValue.UseRegexAsMask = true;
            this.lblValue.ValidationRegularExpression = "^[0-9]*$";
            this.lblValue.TextChanged += new System.EventHandler(this.lblValue_TextChanged);
            this.lblValue.GotFocus += new System.EventHandler(this.lblValue_GotFocus);
            this.lblValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lblValue_KeyDown);
            this.lblValue.LostFocus += new System.EventHandler(this.lblValue_LostFocus);
            // ZTNumericUpDown
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lblValue);
            this.Controls.Add(this.down);
            this.Controls.Add(this.up);
            this.Name = "ZTNumericUpDown";
            this.Size = new System.Drawing.Size(79, 220);
            this.ResumeLayout(false);

        }
        #endregion
        #region Priority Properties
        private int _value;
        private int _minValue;
        private int _maxValue = 100;
        private int _increment = 1;
        /// <summary>
        /// Restored when typed input falls outside the limits; only the Value setter updates it.
        /// </summary>
        private int _previousValue;
        /// <summary>
        /// Last number parsed from or written to the text box; after out-of-range typing it differs
        /// from _value.
        /// </summary>
        private int workingValue;
        /// <summary>
        /// Standard numeric format string; "00" pads to two digits, so 7 shows as "07".
        /// </summary>
        private string _format = "00";
        private bool _restartOnLimit = true;
        #endregion

        #region Priority Public Properties
        public int Value
        {
            get { return _value; }
            // Goes through GetValidValue with onKeyboard false, so out-of-range values wrap or
            // clamp rather than revert. Writing the text also fires lblValue_TextChanged, which
            // finds the number in range and leaves _value as set.
            set
            {
                _value = GetValidValue(value, false);
                workingValue = _value;
                _previousValue = _value;
                this.lblValue.Text = workingValue.ToString(_format);
            }
        }
        /// <summary>
        /// Changing a limit does not revalidate the current value.
        /// </summary>
        public int MinValue
        {
            get { return _minValue; }
            set { _minValue = value; }
        }
        public int MaxValue
        {
            get { return _maxValue; }
            set { _maxValue = value; }
        }
        public int Increment
        {
            get { return _increment; }
            set { _increment = value; }
        }
        public string Format
        {
            get { return _format; }
            set { _format = value; }
        }
        public bool RestartOnLimit
        {
            get { return _restartOnLimit; }
            set { _restartOnLimit = value; }
        }
        #endregion
        public ZTNumericUpDown()
        {
            InitializeComponent();
        }
        #region Private Methodz
        private void down_Click(object sender, EventArgs e)
        {
            // Stepping runs through the Value setter: with MinValue 0, MaxValue 100 and
            // RestartOnLimit true, Value 0 goes to -1 and wraps to 100; with RestartOnLimit false
            // it stays at 0.
            Value -= _increment;
            this.lblValue.Text = Value.ToString(_format);
            OnClick(e);
        }
        private void up_Click(object sender, EventArgs e)
        {
            // The wrap lands on the limit itself, not on a remainder: Value 99 with Increment 5
            // gives 104, which becomes 0 when RestartOnLimit is true and 100 when it is false.
            Value += _increment;
            this.lblValue.Text = Value.ToString(_format);
            OnClick(e);
        }
        private void lblValue_TextChanged(object sender, EventArgs e)
        {
            // Empty text leaves _value alone. A parsed number out of range sets _value back to
            // _previousValue, while workingValue keeps the typed number.
            if (!string.IsNullOrEmpty(this.lblValue.Text))
            {
                workingValue = Convert.ToInt32(this.lblValue.Text);
                _value = GetValidValue(workingValue, true);                
            }
        }
        private void lblValue_LostFocus(object sender, EventArgs e)
        {
            // Shows the kept value formatted, for example "07", because typing may leave the text
            // shorter, unpadded or out of range.
            this.lblValue.Text = _value.ToString(_format);
        }
        private void lblValue_GotFocus(object sender, EventArgs e)
        {
            // Clears a full-width value such as "07" under format "00" so that typing starts
            // afresh; shorter text is kept.
            if (this.lblValue.Text.Length == _format.Length)
            {
                this.lblValue.Text = string.Empty;
            }
        }
        private void lblValue_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter calls HideSip and nothing else; the value was already taken on each text
            // change.
            if (e.KeyCode == Keys.Enter)
            {
                CommonUtilities.OS.Sip.HideSip();
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// onKeyboard picks the fallback: typed values out of range return _previousValue, while
        /// set values go to a limit. Above MaxValue gives MinValue when RestartOnLimit is true and
        /// MaxValue otherwise; below MinValue mirrors this. In-range values, the limits included,
        /// are returned unchanged.
        /// </summary>
        private int GetValidValue(int valueToCheck, bool onKeyboard)
        {
            if (valueToCheck > MaxValue)
            {
                if (onKeyboard)
                    return _previousValue;
                else
                    return _restartOnLimit ? MinValue : MaxValue;
            }
            else if (valueToCheck < MinValue)
            {
                if (onKeyboard)
                    return _previousValue;
                else
                    return _restartOnLimit ? MaxValue : MinValue;
            }
            else
                return valueToCheck;
        }
        #endregion


    }
}
