/*
 * Shows a one-line selector whose text part and arrow part both open and close a drop-down list of
 * the items' display strings. Opening builds a fresh popup, places it just below this control on
 * the nearest ZTWindowBase ancestor and gives it mouse capture; closing removes and disposes it. A
 * pick in the popup arrives as an index into Items, which becomes the selection, refreshes the
 * shown text and raises SelectionChanged. While the popup holds capture, a press outside it is
 * forwarded as a left-button-down message to the control under the pointer, and the popup closes.
 */
using System;
using System.Collections.Generic;
using ZTGraphicLib.Controls;
using System.Windows.Forms;
using ZTGraphicLib.GraphicsObjects;
using System.Drawing;
using ZTGraphicLib.BaseControls.Containers;
using System.Runtime.CompilerServices;
using System.Reflection;
namespace ZTGraphicLib.BaseControls.Controls.ZTComboBox
{
    public class ZTCustomComboBox:ZTUserControlBase
    {
        public delegate void SelectionEventHandler(Control sender, EventArgs e);
        /// <summary>
        /// Raised after every selection change, from the SelectedItem setter or from a pick in the
        /// popup, with this control as sender.
        /// </summary>
        public event SelectionEventHandler SelectionChanged;

        /// <summary>
        /// Recreated on each opening and disposed on each closing; it is a child of parentForm only
        /// while isPopupVisible is true.
        /// </summary>
        ZTCustomComboBoxPopup popupList = null;

        ZTWindowBase parentForm = null;
        /// <summary>
        /// Built up by GetParentForm in the ancestor window's client coordinates before being
        /// handed to the popup.
        /// </summary>
        Point popupListLocation;
        bool isPopupVisible;

        #region Priority Properties
        private List<Object> _itemsList;
        private Object _selectedItem;
        private int _maxDropDownItems;

        private ZTStoredImage _controlImage;
        private string _displayMember;
        private string _valueMember;

        /// <summary>
        /// The popup lists one string per entry in this order, and a pick is mapped back by index,
        /// so the list should not change while the popup is open.
        /// </summary>
        public List<Object> Items
        {
            get { return _itemsList; }
            set { _itemsList = value; }
        }

        public int MaxDropDownItems
        {
            get { return _maxDropDownItems; }
            set { _maxDropDownItems = value; }
        }
        public Object SelectedItem
        {
            // A value not found by Contains, or any value set at design time, is ignored with no
            // error; an accepted value raises SelectionChanged even when it equals the current
            // one.
            set 
            {
                if (!Utility.IsDesignTime)
                    if (_itemsList != null)
                        if (_itemsList.Contains(value))
                        {
                            this._selectedItem = value;
                            OnSelectionChanged();
                        }

            }
            get
            {
                return _selectedItem;
            }
        }
        public object SelectedValue
        {
            get
            {
                return GetSelectedValue();
            }
        }
        public string SelectedText
        {
            get
            {
                return GetSelectedText();
            }
        }

        #endregion

        public ZTStoredImage ControlImage
        {
            get { return this.controlImage.Image; }
            // Setting the image that is already shown does nothing, so Refresh runs only on a real
            // change.
            set 
            {
                if (this.controlImage.Image != value)
                {
                    _controlImage = value;
                    this.controlImage.Image = _controlImage;
                    Refresh();
                }
            }
        }

        /// <summary>
        /// Empty means each item's ToString is shown; otherwise a property of this name is read
        /// from each item by reflection.
        /// </summary>
        public string DisplayMember
        {
            get { return _displayMember; }
            set { _displayMember = value; }
        }

        /// <summary>
        /// Empty means SelectedValue returns the item itself; otherwise a property of this name is
        /// read by reflection.
        /// </summary>
        public string ValueMember
        {
            get { return _valueMember; }
            set { _valueMember = value; }
        }


        /// <summary>
        /// Items starts empty and both member names start empty, so items show and return
        /// themselves until configured.
        /// </summary>
        public ZTCustomComboBox()
        {
            InitializeComponent();
            isPopupVisible = false;
            this.controlText.Text = "";
            _displayMember = string.Empty;
            _valueMember = string.Empty;
            _itemsList = new List<Object>();
        }

        protected void OnSelectionChanged()
        {
            // The text is updated before the handlers run, so they read the new text.
            this.controlText.Text = SelectedText;
            if (SelectionChanged != null)
                SelectionChanged(this, new EventArgs());
        }


        /// <summary>
        /// Unlike GetText, a property whose value is null yields null here, and an item without the
        /// named property returns the item itself. Example: ValueMember "Id" on an item whose Id is
        /// 7 gives 7.
        /// </summary>
        private Object GetSelectedValue()
        {
            if (_selectedItem != null)
            {
                if (_valueMember != string.Empty)
                {
                    PropertyInfo prop = _selectedItem.GetType().GetProperty(_valueMember);
                    if (prop != null)
                        return prop.GetValue(_selectedItem, null);
                    else
                        return _selectedItem;
                }
                else
                    return _selectedItem;
            }
            else
                return null;
        }

        private string GetSelectedText()
        {
           return GetText(_selectedItem);
        }

        private string GetText(Object _item)
        {
            if (_item != null)
            {
                // A property value of null reads as empty text; a missing property falls back to
                // the item's own ToString.
                if (_displayMember != string.Empty)
                {
                    PropertyInfo prop = _item.GetType().GetProperty(_displayMember);
                    if (prop != null)
                        return Convert.ToString(prop.GetValue(_item, null));
                    else
                        return _item.ToString();
                }
                else
                    return _item.ToString();
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Walks up the parent chain, adding each control's Location until a parent is a
        /// ZTWindowBase, so the sum is this control's position in that window's client area; the
        /// window's own location is not added. Example: the combo at (10,20) in a panel at (100,50)
        /// on the window gives (110,70). Returns null if no ancestor is a ZTWindowBase, and the
        /// popup is then not shown.
        /// </summary>
        private ZTWindowBase GetParentForm(Control ctrl)
        {
            if (ctrl.Parent != null)
            {
                this.popupListLocation.X += ctrl.Location.X;
                this.popupListLocation.Y += ctrl.Location.Y;

                if (ctrl.Parent is ZTWindowBase)
                {
                    return ctrl.Parent as ZTWindowBase;

                }
                else
                    return GetParentForm(ctrl.Parent);
            }
            else
                return null;
        }

        private void ShowPopup()
        {
            if (!Utility.IsDesignTime)
            {
                // The location is reset first because GetParentForm adds onto it. Adding Height
                // then puts the popup right under the control: with the designer height of 92,
                // (110,70) becomes (110,162).
                this.popupListLocation = new Point(0, 0);
                parentForm = GetParentForm(this);
                this.popupListLocation.Y += this.Height;
            }


            popupList = new ZTCustomComboBoxPopup(GetItemsList());
            popupList.Name = "ZTCustomComboBoxPopup";
            popupList.Location = popupListLocation;
            popupList.MouseDown += new MouseEventHandler(popupList_MouseDown);
            popupList.ItemSelected += new ZTCustomComboBoxPopup.ItemSelectedEventHandler(popupList_ItemSelected);

            // Without a ZTWindowBase ancestor the popup is created but never parented, and
            // isPopupVisible stays false.
            if (parentForm != null)
            {
                popupList.Parent = parentForm;
                popupList.BringToFront();
                // Mouse capture sends clicks outside the popup to popup_MouseDown, which is how an
                // outside click closes it. The pressed part lets go of its own capture first, as
                // under Mono the end of its click would otherwise release the popup's too.
                controlText.Capture = controlImage.Capture = false;
                popupList.Capture = true;
                isPopupVisible = true;
            }
        }
        /// <summary>
        /// Expects parentForm to be set, which holds whenever the popup was actually shown.
        /// </summary>
        private void HidePopup()
        {
            isPopupVisible = false;
            popupList.Capture = false;
            parentForm.Controls.Remove(popupList);
            popupList.Dispose();
        }

        /// <summary>
        /// Builds the strings in the same order as Items, which lets popupList_ItemSelected map an
        /// index back to its item.
        /// </summary>
        private List<string> GetItemsList()
        {
            List<string> ret = new List<string>();
            foreach (Object obj in _itemsList)
            {
                ret.Add(GetText(obj));
            }
            return ret;
        }
        /// <summary>
        /// Both the text part and the arrow part are wired here, so a click on either toggles the
        /// popup; this control's own Click is raised afterwards.
        /// </summary>
        private void controlImage_Click(object sender, EventArgs e)
        {
            if (!isPopupVisible)
                ShowPopup();
            else
                HidePopup();
            OnClick(e);
        }

        /// <summary>
        /// The passed item is ignored and the index selects from Items directly; setting
        /// _selectedItem here bypasses the checks in the SelectedItem setter.
        /// </summary>
        void popupList_ItemSelected(Object selectedItem, int index)
        {
            _selectedItem = _itemsList[index];
            this.controlText.Text = this.SelectedText;
            OnSelectionChanged();
            HidePopup();
        }

        void popupList_MouseDown(object sender, MouseEventArgs e)
        {
            // With capture held, e is in the popup's coordinates, so a point left of or above it,
            // or beyond its width or height, is outside it.
            if ((e.X < 0) || (e.X > popupList.Width) ||
               (e.Y < 0) || (e.Y > popupList.Height))
            {
                //click in parent, need to transfer the events!!
                Control controlAtPoint = FindControlAtPoint(parentForm, new Point(e.X + popupList.Left, e.Y + popupList.Top));
                // The lookup point was shifted by the popup's Left and Top into the window's
                // coordinates; the popup closes whether or not a control is found there.
                if (controlAtPoint != null)
                {
                    // lParam packs Y into the high 16 bits and X into the low ones: X=30 and Y=5
                    // give 5*65536+30 = 327710.
                    SendMessage(controlAtPoint.Handle, WM_LBUTTONDOWN, 0, (e.Y << 16) + e.X);
                }
                HidePopup();
            }
            else
            {
                // Capture is released first so that the item under the pointer handles the
                // forwarded press and its click, not the popup.
                popupList.Capture = false;
                //click on PopupList, need to Transfer to another Sender for ControlImage functionality --> not possible to TRANSFER to same Sender
                Control controlAtPoint = FindControlAtPoint(popupList, new Point(e.X, e.Y));
                if (controlAtPoint != null)
                {
                    SendMessage(controlAtPoint.Handle, WM_LBUTTONDOWN, 0, (e.Y << 16) + e.X);
                }
            }
        }

        /// <summary>
        /// Searches depth first: takes the first visible child in Controls order whose Bounds hold
        /// the point, then searches inside it with the point shifted into that child's coordinates,
        /// and returns the deepest hit. Returns null when no child holds the point, so the
        /// container itself is never returned.
        /// </summary>
        public static Control FindControlAtPoint(Control container, Point pos)
        {
            Control child;
            foreach (Control c in container.Controls)
            {
                if (c.Visible)
                {
                    if (c.Bounds.Contains(pos))
                    {
                        child = FindControlAtPoint(c, new Point(pos.X - c.Left, pos.Y - c.Top));
                        if (child == null) return c;
                        else return child;
                    }
                }
            }
            return null;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components;
        private ZTGraphicLib.Controls.ZTControlText controlText;
        /// <summary>
        /// controlText fills the control and controlImage is docked to the right; both Click events
        /// go to controlImage_Click.
        /// </summary>
        private ZTGraphicLib.Controls.ZTControl controlImage;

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
            this.controlText = new ZTGraphicLib.Controls.ZTControlText();
            this.controlImage = new ZTGraphicLib.Controls.ZTControl();
            this.SuspendLayout();
            // controlText
            this.controlText.AllowScrolling = false;
            this.controlText.AutosizeHeightToText = false;
            this.controlText.AutoSizeToImage = false;
            this.controlText.AutosizeWidthToText = false;
            this.controlText.BorderThickness = new int[] {
        1,
        0,
        1,
        1};
            this.controlText.DisplayStyle = ZTGraphicLib.Controls.ZTControlText.DisplayStyles.Text;
            this.controlText.Dock = System.Windows.Forms.DockStyle.Fill;
            this.controlText.HexBackColor = "#00-00-00";
            this.controlText.HexBorderColor = "#A0-A0-A0";
            this.controlText.HexDisabledColor = "#C0-C0-C0";
            this.controlText.HexForeColor = "#00-00-00";
            this.controlText.Image = ZTGraphicLib.GraphicsObjects.ZTStoredImage.no_image;
            this.controlText.ImageAlign = ZTGraphicLib.Controls.ZTControlText.ContentAlignment.MiddleLeft;
            this.controlText.ImageFromPathFile = "";
            this.controlText.ImageNullColor = System.Drawing.Color.White;
            this.controlText.Location = new System.Drawing.Point(0, 0);
            this.controlText.Multiline = false;
            this.controlText.Name = "controlText";
            this.controlText.Size = new System.Drawing.Size(305, 92);
            this.controlText.TabIndex = 3;
            this.controlText.Text = null;
            this.controlText.TextAlign = ZTGraphicLib.Controls.ZTControlText.ContentAlignment.MiddleLeft;
            this.controlText.TextDimension = ZTGraphicLib.GraphicsObjects.FontDimension.Medium;
            this.controlText.TextFontName = ZTGraphicLib.Controls.ZTControlText.FontName.OpenSansLight;
            this.controlText.TextImageRelation = ZTGraphicLib.Controls.ZTControlText.TextImageRelations.ImageBeforeText;
            this.controlText.TextImageSeparator = 0;
            this.controlText.Transparent = true;
            this.controlText.WrapMode = ZTGraphicLib.Controls.ZTControlText.TextWrapMode.None;
            this.controlText.Click += new System.EventHandler(this.controlImage_Click);
            // controlImage
            this.controlImage.AllowScrolling = false;
            this.controlImage.AutoSizeToImage = false;
            this.controlImage.BorderThickness = new int[] {
        1,
        1,
        1,
        0};
            this.controlImage.Dock = System.Windows.Forms.DockStyle.Right;
            this.controlImage.HexBackColor = "#00-00-00";
            this.controlImage.HexBorderColor = "#A0-A0-A0";
            this.controlImage.HexDisabledColor = "#C0-C0-C0";
            this.controlImage.Image = ZTGraphicLib.GraphicsObjects.ZTStoredImage.down_arrow;
            this.controlImage.ImageFromPathFile = "";
            this.controlImage.ImageNullColor = System.Drawing.Color.White;
            this.controlImage.Location = new System.Drawing.Point(305, 0);
            this.controlImage.Name = "controlImage";
            this.controlImage.Size = new System.Drawing.Size(50, 92);
            this.controlImage.TabIndex = 4;
            this.controlImage.Transparent = true;
            this.controlImage.Click += new System.EventHandler(this.controlImage_Click);
            // ZTCustomComboBox
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.controlText);
            this.Controls.Add(this.controlImage);
            this.HexBackColor = "#D0-E0-C0";
            this.Name = "ZTCustomComboBox";
            this.Size = new System.Drawing.Size(355, 92);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
