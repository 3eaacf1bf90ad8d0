/*
 * A label that passes each value assigned to Text through the localization lookup, using
 * StringSection and StringKey. It falls back to the plain text at design time or when any of the
 * three is empty.
 */
using System.Windows.Forms;
using System.ComponentModel;
using CommonUtilities.Localization;

namespace ZTGraphicLib.Controls
{
    public class ZTLocalizedLabel : ZTControlText
    {
        private string _stringKey = string.Empty;
        private string _stringSection = string.Empty;
        private System.ComponentModel.IContainer components;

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
        /// <summary>
        /// Setting this or StringKey does not retranslate the current Text. Both must be set before
        /// Text for the lookup to apply.
        /// </summary>
        public string StringSection
        {
            get { return _stringSection; }
            set 
            { 
                _stringSection = value;
             
            }
        }

        public string StringKey
        { 
            get { return _stringKey; }
            set
            {
                _stringKey = value;
               
            }
        }
        
        public override string Text
        {
            get { return base.Text; }
            set 
            {
                base.Text = TranslateText(value);
            }
        }

        public ZTLocalizedLabel(): base()
        {

            this.InitializeComponent();
        }
        private string TranslateText(string text)
        {
            // Translation happens only at run time and only when text, section and key are all
            // non-empty. The incoming text is passed along with the section and key.
            if (!ZTGraphicLib.GraphicsObjects.Utility.IsDesignTime && text != string.Empty && _stringSection != string.Empty && _stringKey != string.Empty)
                return CommonUtilities.Localization.Localize.GetStringLocalized(_stringSection, _stringKey, text);
            return text;
        }
    }
}
