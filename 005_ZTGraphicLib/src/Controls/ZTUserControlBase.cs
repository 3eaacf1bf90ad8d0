/*
 * Serves as a container user control that paints its whole surface in OnPaint from a new offscreen
 * bitmap each time. That bitmap holds the parent's background when transparent, otherwise a
 * background image at native size or a BackColor fill, then up to four border lines. Through
 * IPaintContainerControl it paints the slice of its background behind a child on request, passing
 * the request up through transparent ancestors with the location offset added. Its Controls
 * property wraps the base collection, so adds and removes are relayed as this control's
 * ControlAdded and ControlRemoved events. The first parent change assigns XML data and raises
 * Load, and mouse handling turns drags past 20 pixels into scroll events.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ZTGraphicLib.GraphicsObjects;

namespace ZTGraphicLib.Controls
{
    public class ZTUserControlBase : UserControl, IPaintContainerControl
    {
        protected const int SCROLL_SENSITIVITY = 20;

        /// <summary>
        /// P/Invoke into coredll.dll to send window messages; used below with WM_SETREDRAW to stop
        /// and restart painting.
        /// </summary>
        [DllImport("coredll.dll")]
        public static extern int SendMessage(IntPtr hWnd, int msg, int wParam, int lParam);

        /// <summary>
        /// Standard Windows message ids; WM_SETREDRAW with wParam 0 stops redrawing of a window and
        /// with 1 allows it again.
        /// </summary>
        public const int WM_SETREDRAW = 0x0b;

        public const int WM_LBUTTONDOWN = 0x0201;

        public const int BM_CLICK = 0x00F5;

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


        bool _transparent;

        /// <summary>
        /// Drawable image resolved from _backgroundEnumeratedImage by the BackgroundImage setter.
        /// </summary>
        Image _realBackgroundImage;
        ZTStoredImage _backgroundEnumeratedImage;

        //visible
        private EventHandler visibleEvent;
        /// <summary>
        /// Hides the base Visible; every set invalidates and then updates, so the control repaints
        /// at once, but VisibleChanged handlers run only when visibility actually changed.
        /// </summary>
        public new bool Visible
        {
            get { return base.Visible; }
            set
            {
                bool visibilityChanged = !(base.Visible == value);
                base.Visible = value;
                base.Invalidate();

                base.Update();

                if ((visibilityChanged)&&(visibleEvent!=null))
                {
                    visibleEvent(this, new EventArgs());
                }
            }
        }


        /// <summary>
        /// Hides the base event, so only subscribers added through a ZTUserControlBase reference
        /// are called by the Visible setter.
        /// </summary>
        public event EventHandler VisibleChanged
        {
            add
            {
                visibleEvent += value;
            }
            remove
            {
                visibleEvent -= value;
            }
        }


        /// <summary>
        /// Replaces the base property with a stored image identifier; the setter resolves the
        /// drawable image through FormFactor but does not repaint.
        /// </summary>
        public virtual ZTStoredImage BackgroundImage
        {
            get
            {
                return _backgroundEnumeratedImage;
            }
            set
            {
                _backgroundEnumeratedImage = value;
                _realBackgroundImage = FormFactor.GetImage(_backgroundEnumeratedImage);
            }
        }


        /// <summary>
        /// Reports true only when it was requested, no background image resolved and the parent can
        /// paint backgrounds; a background image therefore always takes precedence over
        /// transparency.
        /// </summary>
        public bool Transparent
        {
            get
            {
                return _transparent && (_realBackgroundImage == null) && (Parent is IPaintContainerControl);
            }
            set
            {
                _transparent = value;
                this.Refresh();
            }
        }

        /// <summary>
        /// Setting Name also overwrites XmlName, so XmlName follows Name unless it is set
        /// afterwards.
        /// </summary>
        public new string Name
        {
            get
            {
                return base.Name;
            }
            set
            {
                base.Name = value;
                _xmlName = value;
            }
        }


        //XmlName
        string _xmlName = string.Empty;
        public string XmlName
        {
            get
            {
                if (_xmlName != string.Empty)
                    return _xmlName;
                else
                    return Name;
            }
            set
            {
                _xmlName = value;
            }
        }

        /// <summary>
        /// Writes straight into base.BackColor, which is the fill used when there is no background
        /// image and the control is not transparent.
        /// </summary>
        public string HexBackColor
        {
            get
            {
                return CommonUtilities.ColorsFunctions.GetRGBFromColor(base.BackColor);
            }
            set
            {
                base.BackColor = CommonUtilities.ColorsFunctions.GetColorFromRGB(value);
            }
        }

        /// <summary>
        /// Changing the border colour does not repaint; the new colour shows at the next paint.
        /// </summary>
        public string HexBorderColor
        {
            get
            {
                return CommonUtilities.ColorsFunctions.GetRGBFromColor(_borderColor);
            }
            set
            {
                _borderColor = CommonUtilities.ColorsFunctions.GetColorFromRGB(value);
            }
        }

        //BorderThickness
        int[] _borderThickness = new int[4];
        /// <summary>
        /// Widths in pixels ordered top, right, bottom, left; stored by reference, so edits to the
        /// array show on the next paint.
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
            }
        }

        Color _borderColor = Color.FromArgb(160, 160, 160);
    
        /// <summary>
        /// One-shot flag so that XML data and Load run on the first parent change only.
        /// </summary>
        bool _isToLoad = true;

        /// <summary>
        /// Hides the base Controls with the wrapper; code that reaches the collection through a
        /// Control reference gets the base collection, and its adds and removes raise no
        /// ControlAdded or ControlRemoved here.
        /// </summary>
        public ZTControlCollection Controls
        {
            get
            {
                return _controlCollection;
            }
        }

        ZTControlCollection _controlCollection;

        /// <summary>
        /// Forwards to the base ControlCollection and raises its own events after Add and after a
        /// successful Remove; Clear, SetChildIndex and the other members raise nothing.
        /// </summary>
        public class ZTControlCollection : System.Collections.ICollection
        {
            private Control.ControlCollection _collection;

            //events
            private event ControlEventHandler controlAdded;
            public event ControlEventHandler ControlAdded
            {
                add
                {
                    controlAdded += value;
                }
                remove
                {
                    controlAdded -= value;
                }
            }

            private event ControlEventHandler controlRemoved;
            public event ControlEventHandler ControlRemoved
            {
                add
                {
                    controlRemoved += value;
                }
                remove
                {
                    controlRemoved -= value;
                }
            }

            public ZTControlCollection(Control.ControlCollection collection)
            {
                _collection = collection;
            }

            /// <summary>
            /// The event is raised only after the control is already in the underlying collection.
            /// </summary>
            public void Add(Control control)
            {
                _collection.Add(control);

                //check for subscribers
                if (controlAdded != null)
                    controlAdded(this, new ControlEventArgs(control));

            }

            public void Clear()
            {
                _collection.Clear();
            }

            public bool Contains(Control control)
            {
                return _collection.Contains(control);
            }

            public void CopyTo(Array array, int arrayIndex)
            {
                _collection.CopyTo(array, arrayIndex);
            }

            public int Count
            {
                get { return _collection.Count; }
            }

            public bool IsReadOnly
            {
                get { return _collection.IsReadOnly; }
            }

            /// <summary>
            /// Returns false without raising ControlRemoved when the control isn't in the
            /// collection.
            /// </summary>
            public bool Remove(Control control)
            {
                if (this.Contains(control))
                {
                    _collection.Remove(control);

                    //check for subscribers
                    if (controlRemoved != null)
                        controlRemoved(this, new ControlEventArgs(control));

                    return true;
                }
                else
                    return false;
            }

            public void SetChildIndex(Control child,int newIndex)
            {
                _collection.SetChildIndex(child,newIndex);
            }

            public int GetChildIndex(Control child)
            {
                return _collection.GetChildIndex(child);
            }

            public int IndexOf(Control control)
            {
                return _collection.IndexOf(control);
            }

            public bool IsSynchronized
            {
                get { return ((System.Collections.ICollection)_collection).IsSynchronized; }
            }

            public object SyncRoot
            {
                get { return ((System.Collections.ICollection)_collection).SyncRoot; }
            }

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return _collection.GetEnumerator();
            }
        }

        /// <summary>
        /// Within this class and its subclasses the name ControlEventArgs means this nested type,
        /// not the Windows Forms type of the same name; it only carries the affected control.
        /// </summary>
        public class ControlEventArgs : EventArgs
        {
            Control value;
            public Control Control
            {
                get
                {
                    return value; 
                }
            }
            public ControlEventArgs(Control value)
            {
                this.value = value; 
            }
        }

        public delegate void ControlEventHandler(object sender, ControlEventArgs e);

        private bool allowScrolling ;
        protected bool isScrolling;
        private Point startScrollingPoint;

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

        //contreoles loading
        public event EventHandler Load;

        //contreoles loading
        public event ControlEventHandler ControlAdded;

        /// <summary>
        /// Raised by the relay handlers below with this control as sender instead of the wrapper.
        /// </summary>
        public event ControlEventHandler ControlRemoved;

        /// <summary>
        /// The wrapper is built over base.Controls before anything can be added through Controls,
        /// and its events are relayed to this control's own ControlAdded and ControlRemoved.
        /// </summary>
        public ZTUserControlBase():base()
        {
            InitializeComponent();

            _controlCollection = new ZTControlCollection(base.Controls);
            _controlCollection.ControlAdded +=new ControlEventHandler(controlCollection_ControlAdded);
            _controlCollection.ControlRemoved +=new ControlEventHandler(controlCollection_ControlRemoved);
            allowScrolling = false;
            isScrolling = false;
        }
        #region !!!TEMP. CODE DA IMAGEBUTTON!!!
        /// <summary>
        /// Raises the custom Load event; the only caller here is the first OnParentChanged.
        /// </summary>
        protected virtual void OnLoad(EventArgs  e)
        {
            if (Load != null)
                Load(this, e);
        }
        //On parent changed xml loading
        protected override void OnParentChanged(EventArgs e)
        {
            // XML data is assigned before Load fires, so Load handlers already see the XML
            // settings; later parent changes skip both steps.
            if(_isToLoad)
            {
                XmlControlsManager.AssignXmlData(this);
                OnLoad(e);
                _isToLoad = false;
            }
            base.OnParentChanged(e);
        }

        //refresh start
        public void SuspendDrawing()
        {
            // Reading Handle creates the window handle if it doesn't exist yet; each call needs a
            // matching ResumeDrawing, or the window stays unpainted.
            SendMessage(this.Handle, WM_SETREDRAW, 0, 0);
        }
        public void ResumeDrawing()
        {
            // Only re-enables redrawing; a Refresh or Invalidate is still needed to show changes
            // made while drawing was suspended.
            SendMessage(this.Handle, WM_SETREDRAW, 1, 0);
        }
        //refresh end
    
        protected override void OnPaint(PaintEventArgs e)
        {
        
            // A new bitmap of the full control size is built and disposed on every paint; a zero
            // width or height makes the Bitmap constructor throw.
            Bitmap imageCopy = new Bitmap(Width, Height);
            using (Graphics gfxImageCopy = Graphics.FromImage(imageCopy))
            {
                FillBackgroundSecondaryBuffer(gfxImageCopy);
                gfxImageCopy.Dispose();
            }

            e.Graphics.DrawImage(imageCopy, 0, 0);
            imageCopy.Dispose();
        
        }
        /// <summary>
        /// Left empty so nothing is painted before OnPaint, which covers the whole client area
        /// itself.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// Draws the background first and the border lines over it. The background image is drawn
        /// at native size from the origin and is not scaled, so a smaller image leaves the rest of
        /// the buffer undrawn.
        /// </summary>
        protected virtual void FillBackgroundSecondaryBuffer(Graphics gfxOffBuffer)
        {
            #region Buffer di sfondo

            // Transparent already includes the parent type check; this branch asks the parent for
            // the background behind this control's size and location.
            if (Transparent && Parent is IPaintContainerControl) //trasparente
            {
                IPaintContainerControl _parentPaint = Parent as IPaintContainerControl;
                _parentPaint.InvokedPaintBackground(gfxOffBuffer, Size, Location);
            }
            else if ((BackgroundImage != ZTStoredImage.no_image) && (_realBackgroundImage != null))  //image present
            {
                // Source and destination both cover the whole image from the origin, with default
                // ImageAttributes, so the image is copied unscaled.
                Rectangle rectFull = new Rectangle(0, 0, _realBackgroundImage.Width, _realBackgroundImage.Height);

                //size out of the source
                ImageAttributes attr = new ImageAttributes();
                gfxOffBuffer.DrawImage(_realBackgroundImage, rectFull, 0, 0, _realBackgroundImage.Width, _realBackgroundImage.Height, GraphicsUnit.Pixel, attr);
            }
            else
            {
                // Fill used when neither transparency nor a background image applies.
                using (SolidBrush brush = new SolidBrush(BackColor))
                    gfxOffBuffer.FillRectangle(brush, ClientRectangle);
            }


            // Top border along y = 0; the right and bottom lines are moved inward by their
            // thickness, and the left one is drawn at x = 0.
            if (_borderThickness.Length > 0 && _borderThickness[0] > 0)
            {
                Pen pen1 = new Pen(_borderColor, _borderThickness[0]);
                gfxOffBuffer.DrawLine(pen1, 0, 0, Width, 0);
            }

            if (_borderThickness.Length > 1 && _borderThickness[1] > 0)
            {
                Pen pen2 = new Pen(_borderColor, _borderThickness[1]);
                gfxOffBuffer.DrawLine(pen2, Width - _borderThickness[1], 0, Width - _borderThickness[1], Height);
            }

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
        /// Called by a transparent child with the child's size and its location inside this
        /// control. If this control is transparent too, the request moves up to its parent, with
        /// this control's Location combined in by SumPoints so the location becomes relative to
        /// that parent.
        /// </summary>
        public void InvokedPaintBackground(Graphics gfxOffBuffer, Size ctrlSize, Point ctrlLocation)
        {
            if (Transparent && Parent is IPaintContainerControl) //trasparente
            {
                IPaintContainerControl _parentPaint = Parent as IPaintContainerControl;
                _parentPaint.InvokedPaintBackground(gfxOffBuffer, ctrlSize, BaseControlsUtility.SumPoints(ctrlLocation, Location));
                return;
            }
            if ((BackgroundImage != ZTStoredImage.no_image) && (_realBackgroundImage != null))
            {
                //size in my form
                Rectangle clientRect = new Rectangle(ctrlLocation.X, ctrlLocation.Y, ctrlSize.Width, ctrlSize.Height); 

                // Copies the region of the background image at the child's location and size onto
                // the child's buffer at its origin, so the child shows the slice it covers.
                gfxOffBuffer.DrawImage(_realBackgroundImage, 0, 0, clientRect, GraphicsUnit.Pixel);
            }
            else
                gfxOffBuffer.FillRectangle(new SolidBrush(BackColor), ClientRectangle);
        }
        /// <summary>
        /// Capture keeps move and up messages coming here while a drag goes beyond the control's
        /// bounds.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (allowScrolling)
            {
                Capture = true;
                startScrollingPoint = new Point(e.X,e.Y);
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Example: mouse down at (50,50) and a move to (52,75) gives |75-50| = 25, which passes
        /// 20, so scrolling starts and ScrollingStart carries the start point twice. Each later
        /// move raises Scrolling with the start and current points.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (allowScrolling)
            {
                if (!isScrolling)
                {
                    if ((Math.Abs(e.Y - startScrollingPoint.Y) > SCROLL_SENSITIVITY) || (Math.Abs(e.X - startScrollingPoint.X) > SCROLL_SENSITIVITY) )
                    {
                        isScrolling = true;
                        OnScrollingStart(new ScrollEventArgs(startScrollingPoint, startScrollingPoint));
                    }
                }
                else
                {
                    OnScrolling(new ScrollEventArgs(startScrollingPoint, new Point(e.X, e.Y)));
                }
            }
 
            base.OnMouseMove(e);
        }


        /// <summary>
        /// Ending a drag raises ScrollingEnd in place of base.OnMouseUp, so MouseUp handlers only
        /// see releases that were not drags.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (allowScrolling)
            {
                Capture = false;

                if (isScrolling)
                {
                    isScrolling = false;
                    OnScrollingEnd(new ScrollEventArgs(startScrollingPoint, new Point(e.X, e.Y)));
                }
                else
                    base.OnMouseUp(e);
            }
            else
                base.OnMouseUp(e);
        }

        /// <summary>
        /// These protected raisers let subclasses start, continue or end a scroll from their own
        /// code, and they skip the call when nobody has subscribed.
        /// </summary>
        protected void OnScrollingStart(ScrollEventArgs e)
        {
            if (scrollingStart != null)
                scrollingStart(this, e);
        }

        protected void OnScrolling(ScrollEventArgs e)
        {
            if (scrolling != null)
                scrolling(this, e);
        }

        protected void OnScrollingEnd(ScrollEventArgs e)
        {
            if (scrollingEnd != null)
                scrollingEnd(this, e);
        }

        /// <summary>
        /// Relays the wrapper's event with this control as sender.
        /// </summary>
        private void controlCollection_ControlRemoved(object sender,ControlEventArgs e)
        {
            if(ControlRemoved!=null)
                ControlRemoved(this,e);
        }
        //contreoles loading
        private void controlCollection_ControlAdded(object sender, ControlEventArgs e)
        {
            if (ControlAdded != null)
                ControlAdded(this, e);
        }
        #endregion

        #region Component Designer generated code
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only the designer components container is disposed here before the base class
            // releases the control.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ZTUserControlBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Name = "ZTUserControlBase";
            this.Size = new System.Drawing.Size(200, 200);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion
    }
}
