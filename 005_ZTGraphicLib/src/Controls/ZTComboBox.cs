/*
 * A combo box whose font is built from two properties: a size category and a font name. Setting
 * either property rebuilds the font through SetBaseFont. XML-driven settings are applied whenever
 * the control's parent changes.
 */
using System;
using System.Windows.Forms;
using ZTGraphicLib.GraphicsObjects;
using System.Drawing;
using System.ComponentModel;

namespace ZTGraphicLib.Controls
{
    public class ZTComboBox : ComboBox
    {
        #region Variables
        private FontDimension _textDimension = FontDimension.Medium;
        private ZTGraphicLib.Controls.ZTControlText.FontName _fontName;
        private System.ComponentModel.IContainer components;
        #endregion 
        #region Properties
        public FontDimension TextDimension
        {
            get
            {
                return _textDimension;
            }
            set
            {
                _textDimension = value;
                // Each assignment builds a new Font, so setting both properties creates two fonts.
                SetBaseFont();
            }
        }

        public ZTControlText.FontName TextFontName
        {
            get
            {
                return _fontName;
            }
            set
            {
                _fontName = value;
                SetBaseFont();
            }
        }


        /// <summary>
        /// Hides Font behind a protected member so code using ZTComboBox cannot set it directly. A
        /// reference typed as ComboBox still reaches the public base property.
        /// </summary>
        protected new Font Font
        {
            get { return base.Font; }
            set
            {
                base.Font = value;
            }
        }
        #endregion
        #region Methods


        public ZTComboBox()
            : base()
        {

            this.InitializeComponent();

        }

        protected override void OnParentChanged(EventArgs e)
        {
          // XML data is applied before the base handler runs.
          XmlControlsManager.AssignXmlData(this);
          base.OnParentChanged(e);
        }

        
        private void SetBaseFont()
        {
            string fontFamily = string.Empty;
            // This starting value is always replaced by the FormFactor size a few lines below.
            float fontSize = 50;

            switch (_fontName)
            {
                // Default shares the Open Sans branch, so any font name other than OpenSansLight
                // gives "Open Sans".
                case ZTControlText.FontName.OpenSans:
                default:
                    fontFamily = "Open Sans";
                    break;
                case ZTControlText.FontName.OpenSansLight:
                    fontFamily = "Open Sans Light";
                    break;
            }
            fontSize = FormFactor.GetLabelFontSize(_textDimension);

            base.Font = new Font(fontFamily, fontSize, FontStyle.Regular);
        }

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
    }
}
