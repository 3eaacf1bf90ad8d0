/*
 * Shows a window of an object array through a fixed pool of item controls, optionally with a group
 * header above each row whose grouping value differs from the last header shown. LoadData resets
 * the window to the top and calls LoadDataInternal. On first use that method builds the pool by
 * reflection, then fills slot i with data[dataDisplayIndex + i], shows rows and headers only while
 * they fit, and sets the arrow images. The arrow buttons, drag events from children and the keys
 * in HandleKeyDown change dataDisplayIndex or dataSelectedIndex, run LoadDataInternal again and
 * raise ScrollingEnd. Clicks from children are raised again with absolute data indexes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace ZTGraphicLib.Controls
{
    public class ZTScrollableList : ZTUserControlBase
    {
        #region ENUMS

        public enum ScrollType
        {
            /// <summary>
            /// Scroll 1 row at a time using the buttonUp and buttonDown controls
            /// </summary>
            BY_ROW,
            /// <summary>
            /// Scroll 1 page at a time using the buttonUp and buttonDown controls
            /// </summary>
            BY_PAGE
        }

        #endregion

        #region MEMBER DATA

        private IContainer components;
        private ZTControlText ztButtonUp;
        private ZTControlText ztButtonDown;

        /// <summary>
        /// Allows you to specify an object property by which you would like the data to be grouped
        /// </summary>
        private string groupByField;

        /// <summary>
        /// The whole data set; only the part starting at dataDisplayIndex is mapped onto the item
        /// controls.
        /// </summary>
        private object[] dataList;
        private Type listItemType;
        private Type groupItemType;

        /// <summary>
        /// Pool of item controls created once by CreateControls; slot i always displays data index
        /// dataDisplayIndex + i.
        /// </summary>
        private List<ZTScrollableListItem> listItems;
        /// <summary>
        /// One group control per item slot, indexed in step with listItems, so groupItems[i] is the
        /// header that may appear above listItems[i].
        /// </summary>
        private List<ZTScrollableListGroup> groupItems;


        private string[] columnLabels;
        private ZTUserControlBase header;


        /// <summary>
        /// Number of item slots actually shown by the last LoadDataInternal run; BY_ROW scrolling
        /// down and the keyboard window bounds depend on it.
        /// </summary>
        private int visibleItems;        
        /// <summary>
        /// Number of group headers shown by the last LoadDataInternal run; their height is taken
        /// out of the room for items when the arrow images are chosen.
        /// </summary>
        private int visibleGroups;

        /// <summary>
        /// Data index shown in the first slot.
        /// </summary>
        private int dataDisplayIndex;
        /// <summary>
        /// Absolute data index highlighted by the keyboard, or -1 when nothing is selected.
        /// </summary>
        private int dataSelectedIndex;
        private ScrollType scrollType;
        private bool showHeader;

        //GROUP BASE LABEL PROPERTIES

        /// <summary>
        /// Allows you to specify a format string for grouping label
        /// </summary>
        private string defaultGroupFieldFormat;

        /// <summary>
        ///Allows you to specify a date format for grouping label
        /// </summary>
        private CommonUtilities.Localization.DateTimeFormat defaultGroupDateFormat;

        /// <summary>
        /// Allows you to specify a font dimension for grouping label
        /// </summary>
        private GraphicsObjects.FontDimension defaultGroupFontDimension;

        /// <summary>
        /// Allows you to specify a font type for grouping label
        /// </summary>
        private ZTControlText.FontName defaultGroupFontName;

        /// <summary>
        /// Allows you to specify an alignment for group label
        /// </summary>
        private ZTControlText.ContentAlignment defaultGroupContentAlignment;

        //END GROUP LABEL

        //For scrollable list items of different height/width
        private int itemHeight;
        /// <summary>
        /// itemHeight and groupHeight are taken from the most recently created control, so every
        /// item, and every group, is assumed to be the same height.
        /// </summary>
        private int groupHeight;

        //HEADER PROPERTIES
        private GraphicsObjects.FontDimension headerFontDimension;
        private ZTControlText.FontName headerFontName;
        private string headerHexForeColor;

        #endregion

        #region EVENTS

        public delegate void ItemClickEventHandler(ZTScrollableList sender, DataObjectEventArgs e);
        public event ItemClickEventHandler ItemClicked;

        public delegate void GroupClickEventHandler(ZTScrollableList sender, DataObjectEventArgs e);
        public event GroupClickEventHandler GroupClicked;

        #endregion

        #region PROPERTIES

        private int DisplayAreaHeight
        {
            get
            {
                // The header exists only after CreateControls has run with showHeader set, so a
                // header turned on after the first load is not built and takes no height.
                if (!showHeader || this.header == null)
                    return this.Height - this.ztButtonUp.Height - this.ztButtonDown.Height;
                // With the designer size 352 and two 72-pixel buttons, the area is 208 pixels
                // before any header height is taken off.
                return this.Height - this.ztButtonUp.Height - this.ztButtonDown.Height - this.header.Height;
            }
        }
        
        /// <summary>
        /// Allows you to specify a scroll mode
        /// </summary>
        public ScrollType ScrollMode
        {
            get { return scrollType; }
            set { scrollType = value; }
        }

        /// <summary>
        /// Allows you to specify an object property by which you would like the data to be grouped
        /// </summary>
        public string GroupByField
        {
            get { return groupByField; }
            set
            {
                groupByField = value;
                // Grouped lists scroll one row at a time, because page steps from
                // MaxItemsDisplayed() do not count the height of group headers.
                if (groupByField != string.Empty)
                    this.ScrollMode = ScrollType.BY_ROW;
            }
        }



        /// <summary>
        /// Allows you to specify font dimension for header
        /// </summary>
        public GraphicsObjects.FontDimension HeaderFontDimension
        {
            get { return headerFontDimension; }
            set { headerFontDimension = value; }
        }

        /// <summary>
        /// Allows you to specify font name for header
        /// </summary>
        public ZTControlText.FontName HeaderFontName
        {
            get { return headerFontName; }
            set { headerFontName = value; }
        }

        /// <summary>
        /// Allows you to specify fore color for header.
        /// Input given in Hexidecimal format, i.e FF-00-00
        /// </summary>
        public string HeaderHexForeColor
        {
            get { return headerHexForeColor; }
            set { headerHexForeColor = value; }
        }



        /// <summary>
        /// Allows you to specify wether a label header shall be shown
        /// </summary>
        public bool ShowHeader
        {
            get { return showHeader; }
            set { showHeader = value; }
        }

        /// <summary>
        /// Allows you to specify a list of column labels
        /// </summary>
        public string[] ColumnLabels
        {
            get { return columnLabels; }
            set { columnLabels = value; }
        }

        /// <summary>
        /// Allows you to specify a default format for grouping label
        /// </summary>
        public string DefaultGroupFieldFormat
        {
            get
            {
                return this.defaultGroupFieldFormat;
            }
            set
            {
                if (value != string.Empty)
                {
                    this.defaultGroupFieldFormat = value;
                }
                else
                {
                    // An empty format falls back to "{0}", which puts the group value into the
                    // label unchanged.
                    this.defaultGroupFieldFormat = "{0}";
                }
            }
        }

        /// <summary>
        /// Allows you to specify a font dimension for grouping label
        /// </summary>
        public GraphicsObjects.FontDimension DefaultGroupFontDimension
        {
            get { return defaultGroupFontDimension; }
            set { defaultGroupFontDimension = value; }
        }

        /// <summary>
        /// Allows you to specify a font type for grouping label
        /// </summary>
        public ZTControlText.FontName DefaultGroupFontName
        {
            get { return defaultGroupFontName; }
            set { defaultGroupFontName = value; }
        }

        /// <summary>
        /// Allows you to specify an alignment for group label
        /// </summary>
        public ZTControlText.ContentAlignment DefaultGroupContentAlignment
        {
            get { return defaultGroupContentAlignment; }
            set { defaultGroupContentAlignment = value; }
        }


        /// <summary>
        /// Allows you to specify an appropriate date format for grouping label
        /// </summary>
        public CommonUtilities.Localization.DateTimeFormat DefaultGroupDateFormat
        {
            get { return defaultGroupDateFormat; }
            set { defaultGroupDateFormat = value; }
        }
        #endregion

        #region CONSTRUCTION

        /// <summary>
        /// InitializeComponent must run first because it creates the buttons that the handlers
        /// below are attached to.
        /// </summary>
        public ZTScrollableList()
        {
            InitializeComponent();
            this.groupByField = string.Empty;
            this.listItems = new List<ZTScrollableListItem>();
            this.groupItems = new List<ZTScrollableListGroup>();
            this.scrollType = ScrollType.BY_PAGE;
            this.showHeader = false;
            this.defaultGroupFieldFormat = "{0}";
            this.defaultGroupFontDimension = GraphicsObjects.FontDimension.Medium;
            this.defaultGroupFontName = ZTControlText.FontName.OpenSansLight;
            this.defaultGroupContentAlignment = ZTControlText.ContentAlignment.MiddleRight;
            // The buttons are added inside InitializeComponent before the ControlAdded handler is
            // subscribed, so the bubbling MouseDown handler is attached to them here instead.
            ztButtonDown.MouseDown += new MouseEventHandler(ChildControl_MouseDown);
            this.ztButtonUp.MouseDown += new MouseEventHandler(ChildControl_MouseDown);
        }

        #endregion

        #region PUBLIC FUNCTIONS

        /// <summary>
        /// Shows the data from the top with no selection and uses DefaultScrollableListGroup for
        /// headers. _controlType must be a strict subclass of ZTScrollableListItem, or
        /// LoadDataInternal throws.
        /// </summary>
        public void LoadData(Type _controlType, object[] _data)
        {
            this.dataDisplayIndex = 0;
            this.dataSelectedIndex = -1;
            this.groupItemType = typeof(DefaultScrollableListGroup);
            this.LoadDataInternal(_controlType, _data);
        }

        /// <summary>
        /// Same as the other overload, but headers are built from _groupType, and such a group
        /// receives the raw property value rather than a formatted label.
        /// </summary>
        public void LoadData(Type _controlType, Type _groupType, object[] _data)
        {
            this.dataDisplayIndex = 0;
            this.dataSelectedIndex = -1;
            this.groupItemType = _groupType;
            this.LoadDataInternal(_controlType, _data);
        }

        /// <summary>
        /// Only the data is dropped; the item controls stay in listItems, so the next LoadData
        /// reuses them without building them again.
        /// </summary>
        public void ClearData()
        {
            //Tells our visible controls to clear data as well
            foreach (ZTScrollableListItem lItem in this.listItems)
            {
                lItem.RequestClearData();
            }
            this.dataList = null;
            this.dataDisplayIndex = 0;
            this.dataSelectedIndex = -1;
        }

        public void HandleKeyDown(KeyEventArgs e)
        {
            // Keyboard navigation acts only on the CT55 form factor; on any other device the key
            // is left unhandled.
            if (CommonUtilities.BSP.BspFormFactor.GetFormFactor() != CommonUtilities.BSP.FormFactors.CT55)
                return;

            int firstDisplayedActiveIndex = dataDisplayIndex;
            // Example: dataDisplayIndex 3 and 4 visible items give a displayed range of 3 to 6.
            int lastDisplayedActiveIndex = dataDisplayIndex + visibleItems - 1;
            
            switch (e.KeyData)
            {
                case Keys.Down:
                    e.Handled = true;
                    // Down moves the selection inside the window first. From the last shown row it
                    // scrolls the window by one, as when 6 selected becomes display 4 with 7
                    // selected. At the end of the data it beeps. With nothing selected (-1), it
                    // selects index 0.
                    if (this.dataSelectedIndex < lastDisplayedActiveIndex)
                    {
                        this.dataSelectedIndex++;
                    }
                    else
                    {
                        if (this.dataSelectedIndex < dataList.Length - 1)
                        {
                            this.dataDisplayIndex++;
                            this.dataSelectedIndex++;
                        }
                        else
                        {
                            CommonUtilities.OS.Sounds.SystemBeep(CommonUtilities.OS.BeepType.HandScannerKeyDown);
                        }
                    }
                    // Reloading redraws the rows with the new window and highlight; ScrollingEnd
                    // is raised with zero points, as the button handlers do.
                    this.LoadDataInternal(this.listItemType, this.dataList);
                    this.OnScrollingEnd(new ScrollEventArgs(new Point(0, 0), new Point(0, 0)));
                    break;
                case Keys.Up:
                    e.Handled = true;
                    // Up mirrors Down: it moves inside the window, scrolls back one row from the
                    // first shown row, and beeps at index 0 or when nothing is selected.
                    if (this.dataSelectedIndex > firstDisplayedActiveIndex)
                    {
                        this.dataSelectedIndex--;
                    }
                    else
                    {
                        if (this.dataSelectedIndex > 0)
                        {
                            this.dataDisplayIndex--;
                            this.dataSelectedIndex--;
                        }
                        else
                        {
                            CommonUtilities.OS.Sounds.SystemBeep(CommonUtilities.OS.BeepType.HandScannerKeyDown);
                        }
                    }
                    this.LoadDataInternal(this.listItemType, this.dataList);
                    this.OnScrollingEnd(new ScrollEventArgs(new Point(0, 0), new Point(0, 0)));
                    break;
                case Keys.Enter:
                    e.Handled = true;

                    // Enter clicks the selected slot only while the selection is on screen; the
                    // slot is the offset into the window, so display 4 with 6 selected clicks slot
                    // 2.
                    if (this.dataSelectedIndex >= firstDisplayedActiveIndex && this.dataSelectedIndex <= lastDisplayedActiveIndex)
                    {
                        ZTScrollableListItem item = listItems[dataSelectedIndex - firstDisplayedActiveIndex];
                        item.triggerItemClicked();
                    }
                    else
                    {
                        CommonUtilities.OS.Sounds.SystemBeep(CommonUtilities.OS.BeepType.HandScannerKeyDown);
                    }
                    break;
                case Keys.Right:
                    return;
                default: 
                    return;
            }
        }

        #endregion

        #region PRIVATE FUNCTIONS

        /// <summary>
        /// The designer layout docks two 72-pixel arrow buttons at the top and bottom of a 519 by
        /// 352 control; the list fills the space between them.
        /// </summary>
        private void InitializeComponent()
        {
            this.ztButtonUp = new ZTGraphicLib.Controls.ZTControlText();
            this.ztButtonDown = new ZTGraphicLib.Controls.ZTControlText();
            this.SuspendLayout();
            // 
            // ztButtonUp
            // 
            this.ztButtonUp.AllowScrolling = false;
            this.ztButtonUp.AutosizeHeightToText = false;
            this.ztButtonUp.AutoSizeToImage = false;
            this.ztButtonUp.AutosizeWidthToText = false;
            this.ztButtonUp.BorderThickness = new int[] {
        0,
        0,
        0,
        0};
            this.ztButtonUp.DisplayStyle = ZTGraphicLib.Controls.ZTControlText.DisplayStyles.Image;
            this.ztButtonUp.Dock = System.Windows.Forms.DockStyle.Top;
            this.ztButtonUp.HexBackColor = "#EC-E9-D8";
            this.ztButtonUp.HexBorderColor = "#A0-A0-A0";
            this.ztButtonUp.HexDisabledColor = "#A9-A9-A9";
            this.ztButtonUp.HexForeColor = "#00-00-00";
            this.ztButtonUp.Image = ZTGraphicLib.GraphicsObjects.ZTStoredImage.up_arrow;
            this.ztButtonUp.ImageAlign = ZTGraphicLib.Controls.ZTControlText.ContentAlignment.MiddleCenter;
            this.ztButtonUp.ImageFromPathFile = "";
            this.ztButtonUp.ImageNullColor = System.Drawing.Color.White;
            this.ztButtonUp.Location = new System.Drawing.Point(0, 0);
            this.ztButtonUp.Multiline = false;
            this.ztButtonUp.Name = "ztButtonUp";
            this.ztButtonUp.Size = new System.Drawing.Size(519, 72);
            this.ztButtonUp.TabIndex = 0;
            this.ztButtonUp.Text = null;
            this.ztButtonUp.TextAlign = ZTGraphicLib.Controls.ZTControlText.ContentAlignment.MiddleCenter;
            this.ztButtonUp.TextDimension = ZTGraphicLib.GraphicsObjects.FontDimension.XLarge;
            this.ztButtonUp.TextFontName = ZTGraphicLib.Controls.ZTControlText.FontName.OpenSans;
            this.ztButtonUp.TextImageRelation = ZTGraphicLib.Controls.ZTControlText.TextImageRelations.ImageBeforeText;
            this.ztButtonUp.TextImageSeparator = 0;
            this.ztButtonUp.Transparent = true;
            this.ztButtonUp.WrapMode = ZTGraphicLib.Controls.ZTControlText.TextWrapMode.None;
            this.ztButtonUp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ztButtonUp_MouseDown);
            // 
            // ztButtonDown
            // 
            this.ztButtonDown.AllowScrolling = false;
            this.ztButtonDown.AutosizeHeightToText = false;
            this.ztButtonDown.AutoSizeToImage = false;
            this.ztButtonDown.AutosizeWidthToText = false;
            this.ztButtonDown.BorderThickness = new int[] {
        0,
        0,
        0,
        0};
            this.ztButtonDown.DisplayStyle = ZTGraphicLib.Controls.ZTControlText.DisplayStyles.Image;
            this.ztButtonDown.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.ztButtonDown.HexBackColor = "#EC-E9-D8";
            this.ztButtonDown.HexBorderColor = "#A0-A0-A0";
            this.ztButtonDown.HexDisabledColor = "#A9-A9-A9";
            this.ztButtonDown.HexForeColor = "#00-00-00";
            this.ztButtonDown.Image = ZTGraphicLib.GraphicsObjects.ZTStoredImage.down_arrow;
            this.ztButtonDown.ImageAlign = ZTGraphicLib.Controls.ZTControlText.ContentAlignment.MiddleCenter;
            this.ztButtonDown.ImageFromPathFile = "";
            this.ztButtonDown.ImageNullColor = System.Drawing.Color.White;
            this.ztButtonDown.Location = new System.Drawing.Point(0, 280);
            this.ztButtonDown.Multiline = false;
            this.ztButtonDown.Name = "ztButtonDown";
            this.ztButtonDown.Size = new System.Drawing.Size(519, 72);
            this.ztButtonDown.TabIndex = 1;
            this.ztButtonDown.Text = null;
            this.ztButtonDown.TextAlign = ZTGraphicLib.Controls.ZTControlText.ContentAlignment.MiddleCenter;
            this.ztButtonDown.TextDimension = ZTGraphicLib.GraphicsObjects.FontDimension.XLarge;
            this.ztButtonDown.TextFontName = ZTGraphicLib.Controls.ZTControlText.FontName.OpenSans;
            this.ztButtonDown.TextImageRelation = ZTGraphicLib.Controls.ZTControlText.TextImageRelations.ImageBeforeText;
            this.ztButtonDown.TextImageSeparator = 0;
            this.ztButtonDown.Transparent = true;
            this.ztButtonDown.WrapMode = ZTGraphicLib.Controls.ZTControlText.TextWrapMode.None;
            this.ztButtonDown.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ztButtonDown_MouseDown);
            // 
            // ZTScrollableList
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ztButtonDown);
            this.Controls.Add(this.ztButtonUp);
            this.Name = "ZTScrollableList";
            this.Size = new System.Drawing.Size(519, 352);
            this.ControlAdded += new ZTGraphicLib.Controls.ZTUserControlBase.ControlEventHandler(this.ZTScrollableList_ControlAdded);
            this.ControlRemoved += new ZTGraphicLib.Controls.ZTUserControlBase.ControlEventHandler(this.ZTScrollableList_ControlRemoved);
            this.ResumeLayout(false);

        }


        /// <summary>
        /// Builds the optional header and the item pool; LoadDataInternal calls it only while
        /// listItems is empty.
        /// </summary>
        private void CreateControls()
        {
            if (this.showHeader)
            {
                this.header = new ZTUserControlBase();
                this.header.Name = "ZTScrollableListHeader";
                this.header.Parent = this;
                this.header.Dock = System.Windows.Forms.DockStyle.Top;
                this.header.Transparent = true;
                this.header.BringToFront();

                int columnCounter = 1;
                // columnLabels must be set when ShowHeader is on, since each entry becomes one
                // label in the header.
                foreach (string columnHeader in this.columnLabels)
                {
                    ZTControlText columnLabel = new ZTControlText();
                    columnLabel.Name = string.Format("Column{0}", columnCounter);
                    columnLabel.Text = columnHeader;
                    columnLabel.TextDimension = this.headerFontDimension;
                    columnLabel.TextFontName = this.headerFontName;
                    columnLabel.HexForeColor = this.headerHexForeColor;
                    columnLabel.Parent = this.header;
                    columnLabel.Transparent = true;

                    columnCounter++;
                }
                // WinForms docks from the back of the z-order forward, so each control brought to
                // front stacks below the ones before it, and sending the up button to the back
                // keeps it topmost.
                ztButtonUp.SendToBack();
            }

            if (this.listItemType != null)
            {
                bool maxReached = false;

                //Clear out all controls first before re-adding new list
                foreach (ZTScrollableListItem z in this.listItems)
                {
                    this.Controls.Remove(z);
                }
                this.listItems.Clear();
                // The item and group types need public parameterless constructors; without one,
                // GetConstructor returns null and no items or groups are created.
                ConstructorInfo col = this.listItemType.GetConstructor(new Type[] { });
                ConstructorInfo gcol = null;
                if (this.groupByField != string.Empty)
                {
                    gcol = this.groupItemType.GetConstructor(new Type[] { });
                }

                if (col != null)
                {                    
                    while (!maxReached)
                    {
                        //Doing this loops adds the group control first and then the list item
                        if (this.groupByField != string.Empty && gcol != null)
                        {
                            AddGroupToList(gcol);
                        }
                        AddItemToList(col);
                        // The pool holds as many items as fit in the display area, and at least
                        // one. Example: 208 pixels with 50-pixel items stops at 4 items. Group
                        // headers are created one per item but are not counted here.
                        if (this.listItems.Count + 1 > MaxItemsDisplayed())
                        {
                            maxReached = true;
                        }
                    }
                    ztButtonUp.SendToBack();
                }
            }
        }

        /// <summary>
        /// Creates one hidden header control with the same event wiring as the items. A default
        /// group receives the DefaultGroup* settings only at creation, so later changes to those
        /// settings reach it only through the label text built in LoadDataInternal.
        /// </summary>
        private void AddGroupToList(ConstructorInfo groupConstructor)
        {
            // The type passed as the group type must derive from ZTScrollableListGroup for the
            // casts below to work.
            object group = groupConstructor.Invoke(new object[] { });
            (group as ZTScrollableListGroup).XmlName = this.groupItemType.Name;
            (group as ZTScrollableListGroup).GroupByProperty = this.groupByField;

            if (group is DefaultScrollableListGroup)
            {
                (group as DefaultScrollableListGroup).DefaultGroupContentAlignment = this.defaultGroupContentAlignment;
                (group as DefaultScrollableListGroup).DefaultGroupDateFormat = this.defaultGroupDateFormat;
                (group as DefaultScrollableListGroup).DefaultGroupFieldFormat = this.defaultGroupFieldFormat;
                (group as DefaultScrollableListGroup).DefaultGroupFontDimension = this.defaultGroupFontDimension;
                (group as DefaultScrollableListGroup).DefaultGroupFontName = this.defaultGroupFontName;
            }

            this.groupItems.Add(group as ZTScrollableListGroup);
            (group as ZTScrollableListGroup).Parent = this;
            (group as ZTScrollableListGroup).Dock = System.Windows.Forms.DockStyle.Top;
            (group as ZTScrollableListGroup).Transparent = true;
            (group as ZTScrollableListGroup).Visible = false;
            (group as ZTScrollableListGroup).GroupClicked += new ZTScrollableListGroup.GroupClickEventHandler(ZTScrollableList_GroupClicked);
            (group as ZTScrollableListGroup).Scrolling += new ScrollEventHandler(ZTScrollableList_Scrolling);
            (group as ZTScrollableListGroup).ScrollingEnd += new ScrollEventHandler(ZTScrollableList_ScrollingEnd);
            (group as ZTScrollableListGroup).BringToFront();
            // The header starts hidden; LoadDataInternal shows it only when the grouping label
            // changes.
            this.groupHeight = (group as ZTScrollableListGroup).Height;
        }

        /// <summary>
        /// Creates one item control, docks it below the earlier ones and routes its click and drag
        /// events back to this list.
        /// </summary>
        private void AddItemToList(ConstructorInfo constructor)
        {
            object item = constructor.Invoke(new object[] { });
            (item as ZTScrollableListItem).XmlName = this.listItemType.Name;
            this.listItems.Add(item as ZTScrollableListItem);
            (item as ZTScrollableListItem).Parent = this;
            (item as ZTScrollableListItem).Dock = System.Windows.Forms.DockStyle.Top;
            (item as ZTScrollableListItem).Transparent = true;
            (item as ZTScrollableListItem).ItemClicked += new ZTScrollableListItem.ItemClickEventHandler(ZTScrollableList_ItemClicked);
            (item as ZTScrollableListItem).Scrolling += new ScrollEventHandler(ZTScrollableList_Scrolling);
            (item as ZTScrollableListItem).ScrollingEnd += new ScrollEventHandler(ZTScrollableList_ScrollingEnd);
            (item as ZTScrollableListItem).BringToFront();
            this.itemHeight = (item as ZTScrollableListItem).Height;
        }

        /// <summary>
        /// Loads the data starting at the current display index into the list item controls
        /// and updates the visibility of items, groups and scroll buttons
        /// </summary>
        private void LoadDataInternal(Type _controlType, object[] _data)
        {
            object groupLabel = null;

            this.listItemType = _controlType;
            this.dataList = _data;
            this.visibleItems = 0;
            this.visibleGroups = 0;

            // IsSubclassOf is strict, so ZTScrollableListItem itself is rejected as well as
            // unrelated types.
            if (this.listItemType.IsSubclassOf(typeof(ZTScrollableListItem)))
            {
                //Create controls necessary for layout
                if (listItems.Count == 0)
                {
                    // The pool is built once. A later call with a different item type keeps the
                    // controls of the first type.
                    this.CreateControls();

                    //Reset data for console
                    dataDisplayIndex = 0;
                    dataSelectedIndex = -1;
                }
            }
            else
            {
                throw new Exception("The listItemType must inherit ZTScrollableListItem");
            }
            

            if (_data != null)
            {
                int heightSum = 0;
                int indexCount = 0;
                int invisibleItems = 0;
                // groupLabel starts as null on every run, so the first row that has a label always
                // gets a header.
                foreach (ZTScrollableListItem listItem in this.listItems)
                {
                    indexCount = this.listItems.IndexOf(listItem);
                    //Check to see if the dataDisplayIndex + our counter is still within the bounds of our array
                    if (indexCount + dataDisplayIndex < dataList.Length)
                    {
                        if (groupByField != string.Empty)
                        {
                            //See if we need to create a group
                            object currentGroupLabel = null;
                            
                            PropertyInfo currentGroupLabelProperty = this.dataList[indexCount + this.dataDisplayIndex].GetType().GetProperty(this.groupByField);              
                            if (currentGroupLabelProperty != null)
                            {
                                object value = currentGroupLabelProperty.GetValue(this.dataList[indexCount + this.dataDisplayIndex], null);
                                // A default group gets a formatted label. A DateTime is localized
                                // with the date format. A string is split on '|' into format
                                // arguments, so "Smith|John" with "{1} {0}" gives "John Smith",
                                // and the format must not use more indexes than there are tokens.
                                // Any other value fills {0}. If the property is missing, the label
                                // stays null and no header is shown.
                                if (this.groupItemType == typeof(DefaultScrollableListGroup))
                                {
                                    if (value is DateTime)
                                    {
                                        DateTime valueDateTime = Convert.ToDateTime(value);
                                        currentGroupLabel = CommonUtilities.Localization.Localize.GetLocalizedDateTime(valueDateTime, defaultGroupDateFormat);
                                    }
                                    else if (value is string)
                                    {
                                        string[] tokens = (value as string).Split('|');
                                        currentGroupLabel = string.Format(this.defaultGroupFieldFormat, tokens).Trim();
                                    }
                                    else
                                    {
                                        currentGroupLabel = string.Format(this.defaultGroupFieldFormat, value).Trim();
                                    }                                    
                                }
                                else
                                {
                                    currentGroupLabel = value;
                                }                                
                            }


                            //Check to see if the next group header needs to be displayed based on this current data
                            if (currentGroupLabel != null && !currentGroupLabel.Equals(groupLabel))
                            {
                                //Check to see that we will not surpass our scrolling area on the next addition
                                if ((heightSum + this.groupHeight + this.itemHeight) <= DisplayAreaHeight)
                                {
                                    //Make the group visible
                                    if (!groupItems[indexCount].Visible)
                                        groupItems[indexCount].Visible = true;

                                    groupItems[indexCount].RequestLoadData(this.dataList[indexCount + this.dataDisplayIndex]);
                                    heightSum += this.groupHeight;

                                    groupLabel = currentGroupLabel;
                                    visibleGroups++;
                                }
                                else
                                {
                                    //Make the group invisible
                                    //Do not load data for this group
                                    groupItems[indexCount].Visible = false;
                                    break;
                                }
                            }
                            else
                            {
                                //Make the group invisible
                                //Do not load data for this group
                                groupItems[indexCount].Visible = false;
                            }
                        }

                        //Check to see if the item should be visible or not
                        object invisibleItem = this.dataList[indexCount + this.dataDisplayIndex];                        
                        bool itemSelected = (indexCount + this.dataDisplayIndex == this.dataSelectedIndex) ? true : false;
                        bool itemVisible = true;
                        // Data objects implementing ZTInvisibleListItem with isVisible false still
                        // take a slot but stay hidden. They are counted in invisibleItems, which
                        // shortens the data length used for the arrow images.
                        if (invisibleItem is ZTInvisibleListItem)
                        {
                            itemVisible = (invisibleItem as ZTInvisibleListItem).isVisible;

                            if (!itemVisible)
                                invisibleItems++;
                        }
                        //Check to see that we will not surpass our scrolling area on the next addition
                        listItem.isSelected = itemSelected;
                        if (itemVisible)
                        {
                            // Data is loaded even into a row that will be hidden for lack of room;
                            // only visibility and selection depend on the height check.
                            listItem.RequestLoadData(invisibleItem);   
                            if (heightSum + this.itemHeight <= DisplayAreaHeight)
                            {
                                if (!listItem.Visible)
                                    listItem.Visible = true;

                                heightSum += this.itemHeight;

                                visibleItems++;
                            }
                            else
                            {
                                if (listItem.Visible)
                                    listItem.Visible = false;

                                listItem.isSelected = false;
                            }
                        }
                        else
                        {
                            if (listItem.Visible)
                                listItem.Visible = false;

                            listItem.isSelected = false;
                        }
                    }
                    else
                    {
                        //Clear out the data for the item if it's no longer being displayed
                        if (listItem.Visible)
                            listItem.RequestClearData();
                    }
                }

                //Update buttons
                if ((this.dataList.Length == 0) || (this.dataList.Length - invisibleItems <= MaxItemsDisplayed(this.visibleGroups)))
                {
                    this.ztButtonUp.Image = GraphicsObjects.ZTStoredImage.no_image;
                    this.ztButtonDown.Image = GraphicsObjects.ZTStoredImage.no_image;
                }
                else
                {
                    this.ztButtonUp.Image = GraphicsObjects.ZTStoredImage.up_arrow;
                    this.ztButtonDown.Image = GraphicsObjects.ZTStoredImage.down_arrow;
                }

                // At the top the up arrow is blank. Lower down, both arrows show while rows remain
                // below. The down arrow blanks when the window reaches the end exactly, for
                // example display 5 with 4 visible and 9 items. The images only signal; the button
                // handlers check bounds themselves.
                if (this.dataDisplayIndex == 0)
                {
                    ztButtonUp.Image = GraphicsObjects.ZTStoredImage.no_image;
                }
                else
                {
                    if (this.dataDisplayIndex + this.visibleItems < this.dataList.Length - invisibleItems)
                    {
                        ztButtonUp.Image = GraphicsObjects.ZTStoredImage.up_arrow;
                        ztButtonDown.Image = GraphicsObjects.ZTStoredImage.down_arrow;
                    }
                    else if (this.dataDisplayIndex + this.visibleItems == this.dataList.Length - invisibleItems)
                    {
                        ztButtonDown.Image = GraphicsObjects.ZTStoredImage.no_image;
                    }
                }

                //If grouping is specified, hide items not being displayed
                if (this.groupByField != string.Empty)
                {
                    // indexCount is the slot where the loop broke, or the last slot if it ran to
                    // the end; that slot and every one after it are hidden.
                    for (int j = indexCount; j < this.listItems.Count; j++)
                    {
                        this.listItems[j].Visible = false;
                    }
                }
            }
            else
            {
                // With no data, only the arrows change; the item controls keep whatever they
                // showed.
                ztButtonUp.Image = GraphicsObjects.ZTStoredImage.no_image;
                ztButtonDown.Image = GraphicsObjects.ZTStoredImage.no_image;
            }
        }

        /// <summary>
        /// Rows that fit with no group headers, for example floor(208 / 50) = 4; this sets the page
        /// step and the pool size.
        /// </summary>
        private int MaxItemsDisplayed()
        {
            int maxItems = (int)Math.Floor((double)this.DisplayAreaHeight / (double)this.itemHeight);
            return maxItems;
        }

        /// <summary>
        /// Rows that fit once the visible headers are taken out; only the arrow-image check uses
        /// it.
        /// </summary>
        private int MaxItemsDisplayed(int visibleGroups)
        {
            //The height of the visible groups is removed from the calculation
            int maxItems = (int)Math.Floor((double)(this.DisplayAreaHeight - (visibleGroups * this.groupHeight)) / (double)this.itemHeight);
            return maxItems;
        }

        /// <summary>
        /// Re-raises an item click with the absolute data index. Example: dataDisplayIndex 10 and a
        /// click on slot 2 give 12. Clicks on rows without data are not passed on.
        /// </summary>
        private void ZTScrollableList_ItemClicked(ZTScrollableListItem sender, DataObjectEventArgs e)
        {
            //There must be items first
            if (ItemClicked != null && e.DataObject != null)
            {
                //Translate back the dataDisplayIndex we are currently viewing, plus the index of the square that was clicked
                DataObjectEventArgs de = new DataObjectEventArgs(e.DataObject, dataDisplayIndex + listItems.IndexOf(sender));
                ItemClicked(this, de);
            }
        }

        /// <summary>
        /// Group slots share indexes with item slots, so the index reported is that of the first
        /// data row under the header.
        /// </summary>
        private void ZTScrollableList_GroupClicked(ZTScrollableListGroup sender, DataObjectEventArgs e)
        {
            //There must be items first
            if (GroupClicked != null && e.DataObject != null)
            {
                //Translate back the dataDisplayIndex we are currently viewing, plus the index of the square that was clicked
                DataObjectEventArgs de = new DataObjectEventArgs(e.DataObject, dataDisplayIndex + groupItems.IndexOf(sender));
                GroupClicked(this, de);
            }
        }

        //Bubble up the events from child controls.
        private void ChildControl_MouseDown(object sender, MouseEventArgs e)
        {
            OnMouseDown(e);
        }

        //This specialized function allows children controls to bubble their events to the parent
        private void ZTScrollableList_ControlAdded(object sender, ControlEventArgs e)
        {
            e.Control.MouseDown += new MouseEventHandler(ChildControl_MouseDown);
        }

        //This specialized function allows children controls to bubble their events to the parent
        private void ZTScrollableList_ControlRemoved(object sender, ControlEventArgs e)
        {
            // Unsubscribing with a new delegate works because delegates compare equal when target
            // and method match.
            e.Control.MouseDown -= new MouseEventHandler(ChildControl_MouseDown);
        }

        #endregion

        #region CONTROL EVENTS

        /// <summary>
        /// BY_PAGE moves back a full page only if one exists, so display 2 with a page of 4 stays
        /// at 2. BY_ROW moves back one row. With no data, the press is ignored.
        /// </summary>
        private void ztButtonUp_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.dataList != null)
            {
                switch (scrollType)
                {
                    case ScrollType.BY_PAGE:
                        if (this.dataDisplayIndex >= MaxItemsDisplayed())
                        {
                            this.dataDisplayIndex -= MaxItemsDisplayed();
                        }
                        break;
                    case ScrollType.BY_ROW:
                        if (this.dataDisplayIndex > 0)
                        {
                            this.dataDisplayIndex--;
                        }
                        break;
                    default:
                        break;
                }
                this.LoadDataInternal(this.listItemType, this.dataList);
                this.OnScrollingEnd(new ScrollEventArgs(new Point(0, 0), new Point(0, 0)));
            }
        }

        /// <summary>
        /// BY_PAGE moves forward while the new start is still inside the data, for example 0 to 4
        /// with 6 items showing items 4 and 5. BY_ROW moves only while rows remain after the
        /// visible ones.
        /// </summary>
        private void ztButtonDown_MouseDown(object sender, MouseEventArgs e)
        {
            if (this.dataList != null)
            {
                switch (scrollType)
                {
                    case ScrollType.BY_PAGE:
                        if (this.dataDisplayIndex + MaxItemsDisplayed() < this.dataList.Length)
                        {
                            this.dataDisplayIndex += MaxItemsDisplayed();
                        }
                        break;
                    case ScrollType.BY_ROW:
                        if (this.dataDisplayIndex + this.visibleItems < this.dataList.Length)
                        {
                            this.dataDisplayIndex++;
                        }
                        break;
                    default:
                        break;
                }
                this.LoadDataInternal(this.listItemType, this.dataList);
                this.OnScrollingEnd(new ScrollEventArgs(new Point(0, 0), new Point(0, 0)));
            }
        }

        /// <summary>
        /// Passes a child's end of drag on as this list's ScrollingEnd.
        /// </summary>
        void ZTScrollableList_ScrollingEnd(Control sender, ScrollEventArgs e)
        {
            this.OnScrollingEnd(e);
        }

        void ZTScrollableList_Scrolling(Control sender, ScrollEventArgs e)
        {
            // A drag longer than one item height becomes one button step, and positive DeltaY
            // pages or rows down. With 50-pixel items, a DeltaY of 60 scrolls once and 40 does
            // nothing. Refresh repaints at once, before the drag continues.
            if (Math.Abs(e.DeltaY) > this.itemHeight)
            {
                if (e.DeltaY > 0)
                    ztButtonDown_MouseDown(this, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                else
                    ztButtonUp_MouseDown(this, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
                this.Refresh();
            }
        }

        #endregion


        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
