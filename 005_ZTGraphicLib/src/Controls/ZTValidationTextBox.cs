using System;
using System.ComponentModel;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using CommonUtilities;

namespace ZTGraphicLib.Controls
{
    public class ZTValidationTextBox : ZTTextBox
    {
        #region Public Properties

        public string HexNotValidatedColor
        {
            get { return ColorsFunctions.GetRGBFromColor(_notValidatedColor); }
            set { _notValidatedColor = ColorsFunctions.GetColorFromRGB(value); }
        }

        public string ValidationRegularExpression
        {
            get { return _validationRegex; }
            set
            {
                _validationRegex = value;
            }
        }

        public bool UseRegexAsMask
        {
            get { return _useRegexAsMask; }
            set {
                _useRegexAsMask = value;
            }
        }
        #endregion

        #region Variables

        private System.ComponentModel.IContainer components;

        //XML variables
        private String _validationRegex = ".*"; //semantica: regex rappresenta un range se è nel formato [a, b], se è una stringa è considerata una espressione regolare

        //Not XML variabiles
        private Color _notValidatedColor = Color.Red;

        private String _validatedColor = String.Empty;
        private bool _useRegexAsMask = false;

        #endregion

        #region Constructors

        public ZTValidationTextBox()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // The back colour in effect at construction becomes the "valid" colour that
            // OnTextChanged and Validate restore.
            _validatedColor = HexBackColor;
        }

        #endregion 

        #region Private Support Methods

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
            this.components = new System.ComponentModel.Container();
        }

        #endregion

        #region Protected Override Methods

        /// <summary>
        /// Base runs first, so the keyboard is hidden and multi-tap is reset before the colour is
        /// decided.
        /// </summary>
        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Validate();
        }

        /// <summary>
        /// While disabled, HexBackColor would only update the stored colour, so the error colour
        /// stays until the box is enabled.
        /// </summary>
        protected override void OnTextChanged(EventArgs e)
        {
            //Remove background color markup in case of validation error
            if( Enabled)
                HexBackColor = _validatedColor;

            base.OnTextChanged(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (_useRegexAsMask)
            {
                //accetta i caratteri di controllo
                if (Char.IsControl(e.KeyChar))
                    base.OnKeyPress(e);
                //mangia i caratteri quando il testo non va bene e quindi non si scriverebbero
                else if (Validate(this.Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, e.KeyChar.ToString())))
                    base.OnKeyPress(e);
                else
                    e.Handled = true;
            }
            else
                base.OnKeyPress(e);
        }

        public Boolean Validate()

        {
            return Validate(this.Text);
        }

        public Boolean Validate(string text)
        {
            Boolean validated = false;

            // Only the exact form "[min,max]" counts as a range: no spaces, non-negative integers,
            // e.g. "[1,100]". Anything else is used as a regex.
            Regex range = new Regex(@"^\[(\d+),(\d+)\]$");
            if (range.IsMatch(_validationRegex))
            {
                int number;
                Match match = range.Match(_validationRegex);
                // Digits beyond the Int32 range make Parse throw.
                int min = Int32.Parse(match.Groups[1].Value);
                int max = Int32.Parse(match.Groups[2].Value);
                // A text that is no number is out of range too; both are marked below.
                validated = ParseHelper.TryParse(text, out number) && (number >= min) && (number <= max);
            }
            else
                //controllo per espressione regolare
                validated = Regex.IsMatch(text, _validationRegex);

            // In mask mode invalid text is never coloured, because the key is refused instead.
            if (!validated && !_useRegexAsMask)
                HexBackColor = HexNotValidatedColor;
            else
                HexBackColor = _validatedColor;
            return validated;
        }
        #endregion
    }
}
