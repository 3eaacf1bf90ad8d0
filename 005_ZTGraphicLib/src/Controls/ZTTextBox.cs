/*
 * A text box that keeps separate enabled and disabled background colors, builds its font from a
 * font-name enum and a size class, and shows the on-screen keyboard while focused. On the
 * tablet-portrait form factor with a numeric keyboard it adds phone-style multi-tap. Repeated
 * presses of a key before the countdown ends replace the last typed character with the next one in
 * that key's sequence. prev_key and key_timer carry this state between presses.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using CommonUtilities;
using CommonUtilities.BSP;
using CommonUtilities.OS;
using ZTGraphicLib.GraphicsObjects;
using ZTUtilities.Timers;


namespace ZTGraphicLib.Controls
{
    public class ZTTextBox : System.Windows.Forms.TextBox
    {
        #region Public Properties

        public FontDimension TextDimension
        {
            get { return _textDimension; }
            set
            {
                _textDimension = value;
                SetBaseFont();
            }
        }

        public ZTControlText.FontName TextFontName
        {
            get { return _fontName; }
            set
            {
                _fontName = value;
                SetBaseFont();
            }
        }

        public string HexForeColor
        {
            get { return ColorsFunctions.GetRGBFromColor(ForeColor); }
            set { ForeColor = ColorsFunctions.GetColorFromRGB(value); }
        }

        /// <summary>
        /// Color di background della casell quando è attiva!
        /// Per Sfondo della caselal quando non è attiva mettere il colore nel parametro HexDisabledBackColor
        /// </summary>
        public string HexBackColor
        {
            get { return ColorsFunctions.GetRGBFromColor(_backColor); }
            set
            {
                // Stored even while disabled so the Enabled setter can switch back to it later;
                // the visible color changes at once only when enabled.
                _backColor = ColorsFunctions.GetColorFromRGB(value);
                if (Enabled)
                    base.BackColor = _backColor;
            }
        }

        /// <summary>
        /// Disabled BackColor
        /// </summary>
        public string HexDisabledBackColor
        {
            get { return ColorsFunctions.GetRGBFromColor(_disabledBackColor); }
            set
            {
                _disabledBackColor = ColorsFunctions.GetColorFromRGB(value);
                if (!Enabled)
                    base.BackColor = _disabledBackColor;
            }
        }

        //nascondo la variabile Font di Ctrl e prendiamo J
        protected new Font Font
        {
            get { return base.Font; }
            set { base.Font = value; }
        }

        protected new Color ForeColor
        {
            get { return base.ForeColor; }
            set { base.ForeColor = value; }
        }

        
        protected new Color BackColor
        {
            get
            {
                // Returns the color for the current state, which can differ from base.BackColor
                // because the setter writes the base color directly.
                return Enabled ? _backColor : _disabledBackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        public SipType AutoDeployKeyboardType
        {
            get { return _autoDeployKeyboardType; }
            set { _autoDeployKeyboardType = value; }
        }

        /// <summary>
        /// This hides TextBox.Enabled rather than overriding it, so the color swap happens only
        /// when it is set through a ZTTextBox reference.
        /// </summary>
        public bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                base.BackColor = value ? _backColor : _disabledBackColor;
                base.Enabled = value;
            }
        }

        #endregion

        #region Variables

        //XML variables
        private FontDimension _textDimension = FontDimension.Medium;
        private ZTControlText.FontName _fontName;

        private Color _disabledBackColor = Color.FromArgb(192, 192, 192);
        private Color _backColor = Color.FromArgb(243, 243, 243);

        //SIP
        private SipType _autoDeployKeyboardType;

        //old RadioNumericTextBox
        private const int KEY_DELAY = 1000;
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The last character typed or substituted, or '\0' once the countdown has run out;
        /// NextInSequence looks it up in the pressed key's sequence.
        /// </summary>
        private char prev_key;
        /// <summary>
        /// Created by the first multi-tap key and dropped on focus loss; each later multi-tap key
        /// retriggers it.
        /// </summary>
        private CountdownTimer key_timer;

        #endregion

        #region Constructors

        public ZTTextBox()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        protected override void OnParentChanged(EventArgs e)
        {
            // Re-applied on each parent change because the lookup key comes from
            // Utility.GetParentsTreeToString(ctrl), evaluated at call time.
            XmlControlsManager.AssignXmlData(this);
            base.OnParentChanged(e);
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

        private void SetBaseFont()
        {
            string sFontFamily = string.Empty;
            float fSize = 50;

            switch (_fontName)
            {
                case ZTControlText.FontName.OpenSansLight:
                    sFontFamily = "Open Sans Light";
                    break;
                case ZTControlText.FontName.OpenSans:
                default:
                    sFontFamily = "Open Sans";
                    break;
            }

            // The point size comes from FormFactor.GetLabelFontSize for the chosen dimension; any
            // name other than OpenSansLight falls back to Open Sans.
            fSize = FormFactor.GetLabelFontSize(_textDimension);

            base.Font = new Font(sFontFamily, fSize, FontStyle.Regular);
        }

        #endregion

        /// <summary>
        /// If the last typed character belongs to seq, the character before the caret is
        /// overwritten with its successor and handled is set so the key itself is not inserted.
        /// Otherwise the key is typed normally and starts a new cycle.
        /// </summary>
        private void NextInSequence(char[] seq, out bool handled)
        {
            //we are always interested, whatever the cases, in the next char in the sequence
            //the resolution timer is stopped and re-enabled only at the end of this function
            if (key_timer != null)
                key_timer.ForceStop();

            // A cycle goes on only if prev_key is in seq, nothing is selected and the caret is not
            // at the start, since a character before it must exist to replace.
            int currPos = Array.IndexOf<char>(seq, prev_key);

            //test currPos > 0 to avoid character change when no text is written
            if (currPos >= 0 && SelectionLength == 0 && SelectionStart > 0)
            {
                // Wraps after the last entry: for the '2' key, a press after 'C' brings back '2'.
                if (currPos < seq.Length - 1)
                    currPos++;
                else
                    currPos = 0;

                char nextChar = seq[currPos];

                //select the previous character
                SelectionStart = SelectionStart - 1;
                SelectionLength = 1;

                // Replacing the one-character selection leaves the caret after the new character,
                // so the next press edits that same position again.
                SelectedText = nextChar.ToString();

                handled = true;

                prev_key = nextChar;
            }
            else
            {
                handled = false;
                prev_key = seq[0];
            }

            // Every multi-tap key restarts the countdown, so the cycle stays open while presses
            // keep coming before it runs out.
            if (key_timer != null)
            {
                key_timer.Retrigger();
            }
            else
            {
                key_timer = new CountdownTimer(KEY_DELAY);
                key_timer.CountdownFinish += new EventHandler(key_CountdownFinish);
                key_timer.Start();
            }
        }

        #region Protected Override Methods

        protected override void OnGotFocus(EventArgs e)
        {
            Sip.ShowSip(_autoDeployKeyboardType);
            base.OnGotFocus(e);
        }

        protected override void OnLostFocus(EventArgs e)
        {
            Sip.HideSip();
            if (key_timer != null)
            {
                // Detaching the handler and dropping the timer stops a pending countdown from
                // touching prev_key after focus leaves; the next multi-tap key creates a fresh
                // timer.
                key_timer.CountdownFinish -= new EventHandler(key_CountdownFinish);
                key_timer = null;
            }

            base.OnLostFocus(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            bool handled = false;
            // Multi-tap only on the tablet-portrait form factor with a numeric keyboard; elsewhere
            // every key goes straight to the base class.
            if (BspFormFactor.GetFormFactor() == FormFactors.formTabletPortrait  //only if we are on 2630, that has a small keyboard
                && AutoDeployKeyboardType == SipType.Numeric)
            {
                switch (e.KeyChar)
                {
                    case '/':
                    case '1':
                        break;
                    case '2':
                        // Example: typing 2 inserts '2'; further presses of 2 before the countdown
                        // ends turn it into 'a', 'b', 'c', 'A', 'B', 'C' and back to '2'.
                        NextInSequence(new char[] { '2', 'a', 'b', 'c', 'A', 'B', 'C' }, out handled);
                        break;
                    case '3':
                        NextInSequence(new char[] { '3', 'd', 'e', 'f', 'D', 'E', 'F' }, out handled);
                        break;
                    case '4':
                        NextInSequence(new char[] { '4', 'g', 'h', 'i', 'G', 'H', 'I' }, out handled);
                        break;
                    case '5':
                        NextInSequence(new char[] { '5', 'j', 'k', 'l', 'J', 'K', 'L' }, out handled);
                        break;
                    case '6':
                        NextInSequence(new char[] { '6', 'm', 'n', 'o', 'M', 'N', 'O' }, out handled);
                        break;
                    case '7':
                        NextInSequence(new char[] { '7', 'p', 'q', 'r', 's', 'P', 'Q', 'R', 'S' }, out handled);
                        break;
                    case '8':
                        NextInSequence(new char[] { '8', 't', 'u', 'v', 'T', 'U', 'V' }, out handled);
                        break;
                    case '9':
                        NextInSequence(new char[] { '9', 'w', 'x', 'y', 'z', 'W', 'X', 'Y', 'Z' }, out handled);
                        break;
                    case '0':
                        NextInSequence(new char[] { '0', ' ', '_', '-', ':', '/', '@', '#' }, out handled);
                        break;
                    case '.':
                        NextInSequence(new char[] { '.', 'e', 'f', 'E', 'F' }, out handled);
                        break;
                    case 'a':
                        NextInSequence(new char[] { 'a', 'A' }, out handled);
                        break;
                    case 'b':
                        NextInSequence(new char[] { 'b', 'B' }, out handled);
                        break;
                    case 'c':
                        NextInSequence(new char[] { 'c', 'C' }, out handled);
                        break;
                    case 'd':
                        NextInSequence(new char[] { 'd', 'D' }, out handled);
                        break;
                }
            }

            // A handled key is swallowed. Any other key becomes prev_key, so the first press of a
            // multi-tap key starts its cycle on that key's own character.
            if (handled)
                e.Handled = true;
            else
                prev_key = e.KeyChar;
            base.OnKeyPress(e);
        }

        void key_CountdownFinish(object sender, EventArgs e)
        {
            // Clearing prev_key closes the cycle: the next press inserts its key instead of
            // replacing the previous character.
            prev_key = '\0';
        }

        #endregion

    }
}
