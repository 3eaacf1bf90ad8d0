/*
 * Draws a user control from a cached bitmap. The bitmap holds a background, an optional image
 * centred by AdjustSize, and up to four border lines. The background is the parent's own
 * background when the control is transparent, otherwise a solid colour that switches when the
 * control is disabled. Setters that change appearance call Redraw, which sets the shared rePaint
 * flag, optionally recomputes sizes and offsets, and refreshes. OnPaintBackground rebuilds the
 * cache only when that flag is set or no cache exists yet. Each parent change pulls settings
 * through XmlControlsManager, and with AllowScrolling on, mouse down, move and up become
 * ScrollingStart, Scrolling and ScrollingEnd once a drag passes 20 pixels.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;
using ZTGraphicLib.GraphicsObjects;
using ZTGraphicLib.Controls.AlphaBlend;

namespace ZTGraphicLib.Controls
{
    public class ZTControl : UserControl
    {
        bool _transparent;
        bool _autoSizeToImage;

        protected Size imageSize = new Size();

        /// <summary>
        /// Stored image identifier; the drawable Image resolved from it through FormFactor is kept
        /// in _realImage.
        /// </summary>
        private ZTStoredImage _enumeratedImage;

        /// <summary>
        /// Colour that is keyed out, and so left undrawn, when the image is painted in the
        /// designer.
        /// </summary>
        Color _nullColor = Color.White;
        Color _disabledBackColor = Color.FromArgb(192, 192, 192);
        Color _borderColor = Color.FromArgb(160, 160, 160);
        /// <summary>
        /// Starts as Color.Empty until HexBackColor is set; used as the fill when the control is
        /// enabled and not drawing its parent's background.
        /// </summary>
        Color _backColor = Color.Empty;
        string _imageFromPathFile = string.Empty;

        /// <summary>
        /// Cached render of background, image and borders, painted as a whole by OnPaintBackground
        /// and rebuilt only while rePaint is set or it is still null.
        /// </summary>
        Image myImage;
        protected Image _realImage;
        string _xmlName = string.Empty;

        /// <summary>
        /// Shared dirty flag: setters set it and OnPaintBackground clears it as it rebuilds
        /// myImage.
        /// </summary>
        protected bool rePaint;
        protected bool isResized;
        /// <summary>
        /// Border widths in pixels in the order top, right, bottom, left, as
        /// FillBackgroundSecondaryBuffer reads them; a zero or missing entry skips that side.
        /// </summary>
        int[] _borderThickness = new int[4];

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Pixels the pointer must move on either axis away from the mouse-down point before a drag
        /// counts as scrolling.
        /// </summary>
        protected const int SCROLL_SENSITIVITY = 20;

        public delegate void ScrollEventHandler(Control sender, ScrollEventArgs e);

        private event ScrollEventHandler scrollingStart;
        public event ScrollEventHandler ScrollingStart
        {
            add
            {
                scrollingStart += value;
            }
            remove
            {
                scrollingStart -= value;
            }
        }

        private event ScrollEventHandler scrolling;
        public event ScrollEventHandler Scrolling
        {
            add
            {
                scrolling += value;
            }
            remove
            {
                scrolling -= value;
            }
        }

        private event ScrollEventHandler scrollingEnd;
        public event ScrollEventHandler ScrollingEnd
        {
            add
            {
                scrollingEnd += value;
            }
            remove
            {
                scrollingEnd -= value;
            }
        }

        private bool allowScrolling;
        protected bool isScrolling;
        private Point startScrollingPoint;

        //visible changed
        private event EventHandler visibleChangedEvent;
        /// <summary>
        /// Hides the base VisibleChanged, so only handlers added through a ZTControl reference get
        /// this event, and it fires only from the Visible setter below.
        /// </summary>
        public event EventHandler VisibleChanged
        {
            add
            {
                visibleChangedEvent += value;
            }
            remove
            {
                visibleChangedEvent -= value;
            }
        }

        /// <summary>
        /// Reads and writes the background colour as a hex RGB string through ColorsFunctions, then
        /// redraws without recomputing sizes.
        /// </summary>
        public string HexBackColor
        {
            get
            {
                return CommonUtilities.ColorsFunctions.GetRGBFromColor(_backColor);
            }
            set
            {
                _backColor = CommonUtilities.ColorsFunctions.GetColorFromRGB(value);
                Redraw(false);
            }
        }

        public string HexBorderColor
        {
            get
            {
                return CommonUtilities.ColorsFunctions.GetRGBFromColor(_borderColor);
            }
            set
            {
                _borderColor = CommonUtilities.ColorsFunctions.GetColorFromRGB(value);
                Redraw(false);
            }
        }

        public string HexDisabledColor
        {
            get
            {
                return CommonUtilities.ColorsFunctions.GetRGBFromColor(_disabledBackColor);
            }
            set
            {
                _disabledBackColor = CommonUtilities.ColorsFunctions.GetColorFromRGB(value);
                Redraw(false);
            }
        }

        public bool Transparent
        {
            get
            {
                return _transparent;
            }
            set
            {
                // Marks the cache dirty only when the value changes; no refresh is requested here,
                // so the change shows on the next paint.
                rePaint = !(_transparent == value);
                _transparent = value;
            }
        }

        /// <summary>
        /// rePaint serves as the changed flag here: the event and the Refresh happen only when
        /// visibility actually flips.
        /// </summary>
        public new bool Visible
        {
            get
            {
                return base.Visible;
            }
            set
            {
                rePaint = !(base.Visible == value);
                base.Visible = value;
                if ((rePaint) && (visibleChangedEvent != null))
                {
                    visibleChangedEvent(this, new EventArgs());                    
                }
                if (rePaint)
                    this.Refresh();
            }
        }

        public ZTStoredImage Image
        {
            get
            {
                return _enumeratedImage;
            }
            set
            {
                // Assigning the current value does nothing; otherwise the drawable image is
                // resolved once here and the control redraws without calling AdjustSize, which is
                // what sets the centring offsets.
                if (_enumeratedImage != value)
                {
                    _enumeratedImage = value;
                    _realImage = FormFactor.GetImage(_enumeratedImage);
                    Redraw(false);
                }
            }
        }

        public Color ImageNullColor
        {
            get
            {
                return _nullColor;
            }
            set
            {
                _nullColor = value;
            }
        }

        public string ImageFromPathFile
        {
            get
            {
                return _imageFromPathFile;
            }
            set
            {
                _imageFromPathFile = value;
            }
        }

        /// <summary>
        /// Hides the base Size; only a real change triggers Redraw(true), which recomputes image
        /// offsets. When AutoSizeToImage is on, AdjustSize sets Size itself, and the second pass
        /// finds the size unchanged, so the recursion stops after one level.
        /// </summary>
        public new Size Size
        {
            get
            {
                return base.Size;
            }
            set
            {
                if (base.Size != value)
                {
                    base.Size = value;
                    Redraw(true);
                }
            }
        }

        public bool AutoSizeToImage
        {
            get
            {
                return _autoSizeToImage;
            }
            set
            {
                _autoSizeToImage = value;
                Redraw(true);
            }

        }

        public new Point Location
        {
            get
            {
                return base.Location;
            }
            set
            {
                if (base.Location != value)
                {
                    base.Location = value;
                    Redraw(false);
                }
            }
        }

        /// <summary>
        /// The fill colour depends on Enabled, so a change forces a rebuild of the cached bitmap.
        /// </summary>
        public new bool Enabled
        {
            get { return base.Enabled; }
            set
            {
                rePaint = !(base.Enabled == value);
                base.Enabled = value;
                if (rePaint)
                {
                    Redraw(false);
                }
            }
        }

        /// <summary>
        /// The array is stored by reference, so editing its elements later shows only after
        /// something else redraws; it must not be null, since drawing reads its Length directly.
        /// </summary>
        public int[] BorderThickness
        {
            get
            {
                return _borderThickness;
            }
            set
            {
                _borderThickness = value;
                Redraw(false);
            }
        }

        /// <summary>
        /// Falls back to the control's Name while no XML name has been set.
        /// </summary>
        public string XmlName
        {
            get
            {
                if (_xmlName != string.Empty)
                    return _xmlName;
                else
                    return base.Name;
            }
            set
            {
                _xmlName = value;
            }
        }

        public bool IsResized
        {
            get
            {
                return isResized;
            }
            set
            {
                isResized = value;
            }
        }

        public bool AllowScrolling
        {
            get
            {
                return allowScrolling;
            }
            set
            {
                allowScrolling = value;
            }
        }

        public ZTControl()
            : base()
        {
            InitializeComponent();
            allowScrolling = false;
            isScrolling = false;
        }

        /// <summary>
        /// Rebuilds the cached bitmap only when needed, then paints it at the origin; this draws
        /// the whole control, and OnPaint adds nothing of its own.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            if ((myImage == null) || (rePaint))
            {
                rePaint = false;

                // Bitmap dimensions must be positive, so a zero width or height is clamped to 1
                // pixel.
                using (Bitmap imageCopy = new Bitmap(Math.Max(Width, 1), Math.Max(Height, 1)))
                {
                    using (Graphics gfxImageCopy = Graphics.FromImage(imageCopy))
                    {
                        FillBackgroundSecondaryBuffer(gfxImageCopy);
                        FillStringSecondaryBuffer(gfxImageCopy);

                        gfxImageCopy.Dispose();
                    }

                    // Copies the render before imageCopy is disposed at the end of the using
                    // block, so myImage stays valid afterwards.
                    myImage = new Bitmap(imageCopy);
                }
            }

            e.Graphics.DrawImage(myImage, 0, 0);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
        }

        /// <summary>
        /// Only flags the cache as dirty; the rebuild happens on the next paint, which this method
        /// does not request.
        /// </summary>
        public void InvalidateControlArea()
        {
            rePaint = true;
        }

        /// <summary>
        /// XML data is assigned on every parent change, before the base handler raises
        /// ParentChanged.
        /// </summary>
        protected override void OnParentChanged(EventArgs e)
        {
            XmlControlsManager.AssignXmlData(this);
            base.OnParentChanged(e);
        }

        /// <summary>
        /// Capturing the mouse keeps move and up messages coming to this control even if the
        /// pointer leaves it during a drag.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (allowScrolling)
            {
                Capture = true;
                startScrollingPoint = new Point(e.X, e.Y);
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Example: mouse down at (10,10) and a move to (35,12) gives |35-10| = 25, which exceeds
        /// 20, so ScrollingStart fires with both points set to the start. Only later moves raise
        /// Scrolling with the start and current points; the move that crosses the threshold raises
        /// no Scrolling itself.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (allowScrolling)
            {
                if (!isScrolling)
                {
                    if ((Math.Abs(e.Y - startScrollingPoint.Y) > SCROLL_SENSITIVITY) || (Math.Abs(e.X - startScrollingPoint.X) > SCROLL_SENSITIVITY))
                    {
                        isScrolling = true;

                        if (scrollingStart != null)
                            scrollingStart(this, new ScrollEventArgs(startScrollingPoint, startScrollingPoint));
                    }
                }
                else
                {
                    if (scrolling != null)
                        scrolling(this, new ScrollEventArgs(startScrollingPoint, new Point(e.X, e.Y)));
                }
            }

            base.OnMouseMove(e);
        }


        /// <summary>
        /// A finished drag raises ScrollingEnd and skips base.OnMouseUp, so MouseUp handlers see
        /// only releases that were not drags.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (allowScrolling)
            {
                Capture = false;

                if (isScrolling)
                {
                    isScrolling = false;
                    if (scrollingEnd != null)
                        scrollingEnd(this, new ScrollEventArgs(startScrollingPoint, new Point(e.X, e.Y)));
                }
                else
                    base.OnMouseUp(e);
            }
            else
            {
                base.OnMouseUp(e);
            }
        }


        /// <summary>
        /// Renders into the offscreen graphics in the order background, image, borders, so borders
        /// lie on top of everything else.
        /// </summary>
        protected virtual void FillBackgroundSecondaryBuffer(Graphics gfxOffBuffer)
        {
            #region Buffer di sfondo

            // A transparent control asks an IPaintContainerControl parent to paint the part of its
            // own background under this control's size and location; with any other parent the
            // colour fill is used instead.
            if (Transparent && Parent != null && Parent is IPaintContainerControl)             //trasparente
            {
                IPaintContainerControl _parentPaint = Parent as IPaintContainerControl;
                _parentPaint.InvokedPaintBackground(gfxOffBuffer, Size, Location);
            }
            else
            {
                //Fill the back with the chosen color
                Rectangle clientRect = ClientRectangle;
                gfxOffBuffer.FillRectangle(new SolidBrush(Enabled ? _backColor : _disabledBackColor), clientRect);
            }

            //we have an image to draw

            if (_realImage != null)
            {
                // The image is drawn at the centring offsets worked out in AdjustSize. rectDest
                // holds right and bottom in Width and Height, as DrawAlphaImage takes them.
                Rectangle rectDest = new Rectangle(imageLeftOffset, imageTopOffset, _realImage.Width+imageLeftOffset, _realImage.Height + imageTopOffset);
                // At run time the alpha helper draws from the stored image identifier; in the
                // designer the resolved image is drawn directly.
                if (!Utility.IsDesignTime)
                {
                    //draw image with alpha manager
                    AlphaBlendHelper.DrawAlphaImage(gfxOffBuffer, _enumeratedImage, rectDest);
                }
                else
                {   
                    //draw the image itself (for the designer)
                    ImageAttributes attr = new ImageAttributes();
                    // With equal low and high keys, only pixels of exactly _nullColor are left
                    // undrawn.
                    attr.SetColorKey(_nullColor, _nullColor);
                    gfxOffBuffer.DrawImage(_realImage, new Rectangle(imageLeftOffset, imageTopOffset, _realImage.Width, _realImage.Height), 0, 0, _realImage.Width, _realImage.Height, GraphicsUnit.Pixel, attr);
                }
            }
            else if ((_imageFromPathFile != string.Empty) && (_imageFromPathFile != null) && (!Utility.IsDesignTime) && (System.IO.File.Exists(_imageFromPathFile)))
            {
                // Used only when no stored image resolved, the path is non-empty, it is run time
                // and the file exists; the file is drawn into the whole client rectangle.
                AlphaBlendHelper.DrawAlphaImage(gfxOffBuffer, _imageFromPathFile, ClientRectangle);
            }




            // Top border along y = 0.
            if (_borderThickness.Length > 0 && _borderThickness[0] > 0)
            {
                Pen pen1 = new Pen(_borderColor, _borderThickness[0]);
                gfxOffBuffer.DrawLine(pen1, 0, 0, Width, 0);
            }

            // Right border, placed at x = Width minus its thickness.
            if (_borderThickness.Length > 1 && _borderThickness[1] > 0)
            {
                Pen pen2 = new Pen(_borderColor, _borderThickness[1]);
                gfxOffBuffer.DrawLine(pen2, Width - _borderThickness[1], 0, Width - _borderThickness[1], Height);
            }

            // Bottom border, placed at y = Height minus its thickness.
            if (_borderThickness.Length > 2 && _borderThickness[2] > 0)
            {
                Pen pen3 = new Pen(_borderColor, _borderThickness[2]);
                gfxOffBuffer.DrawLine(pen3, 0, Height - _borderThickness[2], Width, Height - _borderThickness[2]);
            }

            if (_borderThickness.Length > 3 && _borderThickness[3] > 0)   //left
            {
                Pen pen4 = new Pen(_borderColor, _borderThickness[3]);
                gfxOffBuffer.DrawLine(pen4, 0, 0, 0, Height);
            }
            #endregion
        }

        /// <summary>
        /// Empty hook called right after the background while the cache is rebuilt; subclasses can
        /// draw into the same bitmap here, on top of background, image and borders.
        /// </summary>
        protected virtual void FillStringSecondaryBuffer(Graphics gfxOffBuffer)
        {
        
        }

        /// <summary>
        /// Example: a 100x60 control with a 40x20 image gives top offset (60-20)/2 = 20 and left
        /// offset (100-40)/2 = 30. An image larger than the control gives negative offsets, and
        /// integer division drops the half pixel of odd differences. With AutoSizeToImage the
        /// control first takes the image size, so both offsets become 0; with no image the size
        /// becomes 0x0.
        /// </summary>
        protected virtual void AdjustSize()
        {
            if (_realImage != null)
                imageSize = _realImage.Size;
            else
                imageSize = new Size(0, 0);

            if (_autoSizeToImage)
                Size = imageSize;

            if (_realImage != null)
            {
                imageTopOffset = (Size.Height - _realImage.Height) / 2;
                imageLeftOffset = (Size.Width - _realImage.Width) / 2;
            }
            else
            {

                imageTopOffset = 0;
                imageLeftOffset = 0;
            }

        }

        protected int imageLeftOffset;  
        protected int imageTopOffset;  


        /// <summary>
        /// Recomputes image size and centring offsets through AdjustSize.
        /// </summary>
        public virtual void OnAssignXmlData()
        {
            AdjustSize();
        }

        /// <summary>
        /// Does nothing without a parent, so changes made before the control is placed only set
        /// fields; they appear when the first paint or a later Redraw rebuilds the cache.
        /// </summary>
        public void Redraw(bool adjust)
        {
            if (Parent != null)
            {
                rePaint = true;

                if (adjust)
                    AdjustSize();

                Refresh();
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
            // 
            // ZTControl
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ZTControl";
            this.ResumeLayout(false);

        }
    }
}
