/*
 * A borderless, top-most base form that paints its whole backdrop itself. OnPaintBackground draws
 * a stored background image, or else BackColor, plus optional edge lines into an off-screen
 * bitmap, then copies that bitmap to the screen. InvokedPaintBackground copies the matching slice
 * of the image for a given control rectangle. XML layout overrides are applied in OnLoad.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;

using ZTGraphicLib;
using ZTGraphicLib.GraphicsObjects;

using CommonUtilities;

namespace ZTGraphicLib.Controls
{
    public class ZTFormBase : Form, IPaintContainerControl
    {
        public ZTStoredImage BackgroundImage
        {
            get { return _backgroundEnumeratedImage; }
            set
            {
                _backgroundEnumeratedImage = value;
                // The enum is resolved to a real Image here, so painting never looks it up;
                // Refresh redraws at once.
                _realBackgroundImage = FormFactor.GetImage(_backgroundEnumeratedImage);
                Refresh();
            }
        }

        /// <summary>
        /// Element 0 is the top edge, 1 the right, 2 the bottom and 3 the left; a shorter array
        /// skips the missing edges, and zero or less draws nothing.
        /// </summary>
        public int[] BorderThickness { get { return _borderThickness; } set { _borderThickness = value; } }

        public string HexBorderColor
        {
            get { return ColorsFunctions.GetRGBFromColor(_borderColor); }
            set { _borderColor = ColorsFunctions.GetColorFromRGB(value); }
        }

        private Color _borderColor = Color.FromArgb(160, 160, 160);
        private int[] _borderThickness = new int[4];

        private Image _realBackgroundImage;
        private ZTStoredImage _backgroundEnumeratedImage;

        private System.ComponentModel.IContainer components;

        public ZTFormBase()
        {
            InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // Runs before base.OnLoad so Load handlers already see the XML sizes, positions and
            // visibility of the form and all its children.
            XmlControlsManager.AssignXmlData(this);
            base.OnLoad(e);
        }

        delegate void SetTopMostDelegate(bool topMost);

        public void SetTopMost(bool topMost)
        {
            if (this.InvokeRequired)
            {
                // Invoke re-runs this method on the UI thread and waits for it, so TopMost is only
                // set on the thread that owns the form.
                this.Invoke(new SetTopMostDelegate(this.SetTopMost), topMost);
                return;
            }

            TopMost = topMost;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {

            // Fill and borders are composed in a bitmap the size of the form and reach the screen
            // in a single DrawImage call.
            using (Bitmap bmpDoubleBuffer = new Bitmap(this.Width, this.Height))
            {
                using (Graphics gfxOffBuffer = Graphics.FromImage(bmpDoubleBuffer))
                {
                    FillBackgroundSecondaryBuffer(gfxOffBuffer);
                    gfxOffBuffer.Dispose();
                }
                e.Graphics.DrawImage(bmpDoubleBuffer, 0, 0);
            }
        }

        /// <summary>
        /// Empty and without base.OnPaint, so Paint handlers on this form are not raised; all
        /// drawing comes from OnPaintBackground.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {

        }

        private void FillBackgroundSecondaryBuffer(Graphics gfxOffBuffer)
        {
            if (BackgroundImage != ZTStoredImage.no_image)
            {
                if (_realBackgroundImage != null)
                {
                    Rectangle rect = new Rectangle(0, 0, _realBackgroundImage.Width, _realBackgroundImage.Height);
                    gfxOffBuffer.DrawImage(_realBackgroundImage, rect, 0, 0, _realBackgroundImage.Width, _realBackgroundImage.Height, GraphicsUnit.Pixel, new ImageAttributes());
                }
                else
                    gfxOffBuffer.FillRectangle(new SolidBrush(BackColor), ClientRectangle);
            }
            else
            {
                gfxOffBuffer.FillRectangle(new SolidBrush(BackColor), ClientRectangle);
            }

            if (_borderThickness.Length > 0 && _borderThickness[0] > 0)
            {
                using (Pen pen = new Pen(_borderColor, _borderThickness[0]))
                    gfxOffBuffer.DrawLine(pen, 0, 1, Width, 1);
            }

            if (_borderThickness.Length > 1 && _borderThickness[1] > 0)
            {
                // Offsetting by thickness minus one keeps the wide pen at the right edge: Width
                // 480 and thickness 2 put the line at x = 479.
                using (Pen pen = new Pen(_borderColor, _borderThickness[1]))
                    gfxOffBuffer.DrawLine(pen, Width - _borderThickness[1] + 1, 0, Width - _borderThickness[1] + 1, Height);
            }

            if (_borderThickness.Length > 2 && _borderThickness[2] > 0)
            {
                using (Pen pen = new Pen(_borderColor, _borderThickness[2]))
                    gfxOffBuffer.DrawLine(pen, 0, Height - _borderThickness[2] + 1, Width, Height - _borderThickness[2] + 1);
            }

            if (_borderThickness.Length > 3 && _borderThickness[3] > 0)
            {
                using (Pen pen = new Pen(_borderColor, _borderThickness[3]))
                    gfxOffBuffer.DrawLine(pen, 1, 0, 1, Height);
            }
        }

        public void InvokedPaintBackground(Graphics gfxOffBuffer, Size ctrlSize, Point ctrlLocation)
        {
            if (BackgroundImage != ZTStoredImage.no_image)
            {
                if (_realBackgroundImage != null)
                {
                    // The source rectangle is the control's bounds in form coordinates: a 100x40
                    // control at (16,12) gets the image area from (16,12) to (116,52), drawn at
                    // the buffer origin.
                    Rectangle rect = new Rectangle(ctrlLocation.X, ctrlLocation.Y, ctrlSize.Width, ctrlSize.Height);
                    gfxOffBuffer.DrawImage(_realBackgroundImage, 0, 0, rect, GraphicsUnit.Pixel);
                }
                else
                    gfxOffBuffer.FillRectangle(new SolidBrush(BackColor), ClientRectangle);
            }
            else
            {
                gfxOffBuffer.FillRectangle(new SolidBrush(BackColor), ClientRectangle);
            }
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
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.ClientSize = new System.Drawing.Size(480, 800);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Name = "ZTFormBase";
            this.Text = "ZZFormBase";
            this.TopMost = true;
            this.ResumeLayout(false);
        }
    }
}
