/*
 * Shows a list of strings in a popup and reports which one the user clicks. The constructor stores
 * the list, the Load handler hands it to the designer-created scrollable list as
 * ZTCustomComboBoxItem rows, and each click that carries a data object raises ItemSelected with
 * that object and its row index.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using ZTGraphicLib.Controls;

namespace ZTGraphicLib.BaseControls.Controls.ZTComboBox
{
    public partial class ZTCustomComboBoxPopup : ZTUserControlBase
    {
        public delegate void ItemSelectedEventHandler(object selectedItem, int index);
        public event ItemSelectedEventHandler ItemSelected;

        private List<string> _itemsList = null;

        public ZTCustomComboBoxPopup(List<string> itemsList)
        {
            InitializeComponent();
            _itemsList = itemsList;
        }

        private void ZTCustomComboBoxPopup_Load(object sender, EventArgs e)
        {
            this.ztComboBoxListItems.LoadData(typeof(ZTCustomComboBoxItem), _itemsList.ToArray());
        }

        private void ztComboBoxListItems_ItemClicked(ZTScrollableList sender, DataObjectEventArgs e)
        {
            if(e.DataObject != null)
            {
                ItemSelected?.Invoke(e.DataObject, e.Index);
            }
        }

        private void ztComboBoxListItems_ScrollingEnd(Control sender, ZTGraphicLib.Controls.ScrollEventArgs e)
        {
            // Sets mouse capture on the popup when a scroll ends, so mouse input after the scroll
            // is routed to this control.
            this.Capture = true;
        }
    }
}
