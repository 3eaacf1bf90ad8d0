/*
 * A list-item control that holds one data object and reports clicks on itself or its children
 * through ItemClicked, with that object as the payload. RequestLoadData and RequestClearData raise
 * OnLoadData and OnClearData. The constructor subscribes the item's own handlers to both events
 * first, so the stored object is set or cleared before handlers added later run. Child mouse-downs
 * are turned into item-level mouse-downs, so a click anywhere on the item is handled in one place.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using ZTGraphicLib.GraphicsObjects;
using ZTGraphicLib.Controls;

namespace ZTGraphicLib.Controls
{
    public class ZTScrollableListItem : ZTUserControlBase
    {
        public delegate void ItemClickEventHandler(ZTScrollableListItem sender, DataObjectEventArgs e);
        public event ItemClickEventHandler ItemClicked;

        public delegate void LoadDataEventHandler(ZTScrollableListItem sender, DataObjectEventArgs e);
        public event LoadDataEventHandler OnLoadData;

        public event EventHandler OnClearData;

        protected object dataObject;

        public bool isSelected { get; set; }

        public ZTScrollableListItem()
        {
            this.InitializeComponent();
            // These are the first subscriptions, so they run before any handler attached from
            // outside.
            OnLoadData += new LoadDataEventHandler(ZTScrollableListItem_OnLoadData);
            OnClearData += new EventHandler(ZTScrollableListItem_OnClearData);
            this.MouseDown += new MouseEventHandler(ZTScrollableListItem_MouseDown);
            AllowScrolling = true;
        }

        public void triggerItemClicked()
        {
            if (ItemClicked == null) return;
            // The index is always 0 here; only the data object carries information.
            DataObjectEventArgs e = new DataObjectEventArgs(dataObject, 0);
            ItemClicked(this, e);

        }
        void ZTScrollableListItem_MouseDown(object sender, MouseEventArgs e)
        {
            triggerItemClicked();
        }

        void ZTScrollableListItem_OnClearData(object sender, EventArgs e)
        {
            dataObject = null;
        }

        void ZTScrollableListItem_OnLoadData(ZTScrollableListItem sender, DataObjectEventArgs e)
        {
            dataObject = e.DataObject;
        }
        
        /// <summary>
        /// The self-subscribed handler stores data, and later subscribers receive the same event
        /// args.
        /// </summary>
        public void RequestLoadData(Object data)
        {
            if (OnLoadData != null)
                this.OnLoadData(this, new DataObjectEventArgs(data, 0));
        }

        public void RequestClearData()
        {
            if (OnClearData != null)
                this.OnClearData(this, new EventArgs());
        }

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);

        }

        /// <summary>
        /// Each child added to the item forwards its mouse-downs, so clicks on labels or images
        /// inside the item still reach the item.
        /// </summary>
        void ZTScrollableListItem_ControlAdded(object sender, ControlEventArgs e)
        {
            e.Control.MouseDown += Control_MouseDown;
        }

        void Control_MouseDown(object sender, MouseEventArgs e)
        {
            // Shifts the point by the child's Left and Top into item coordinates, so a press at
            // (5,3) in a child at (40,10) becomes (45,13). It is always reported as a single
            // left-button press.
            MouseEventArgs args = new MouseEventArgs(MouseButtons.Left, 1, e.X + (sender as Control).Left, e.Y + (sender as Control).Top, 0);
            this.OnMouseDown(args);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ScrollableListItem
            // 
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.Name = "ZTScrollableListItem";
            this.ControlAdded += new ZTUserControlBase.ControlEventHandler(this.ZTScrollableListItem_ControlAdded);
            this.ResumeLayout(false);

        }
    }

    /// <summary>
    /// Read-only carrier for a data object and an index, both fixed by the constructor.
    /// </summary>
    public class DataObjectEventArgs : EventArgs
    {
        private object _dataObject;
        public object DataObject
        {
            get { return _dataObject; }
        }
        private int _index;
        public int Index
        {
            get { return _index; }
        }


        public DataObjectEventArgs(object _data, int _idx)
        {
            this._dataObject = _data;
            this._index = _idx;
        }
    }
}
