/*
 * Shows one CheckBox per entry of Items, stacked top to bottom, and reports which entries are
 * ticked. Assigning Items rebuilds every box. SelectedItems maps between boxes and entries by
 * position, so _items and _checkBoxes must stay index-aligned. Changing the list returned by Items
 * in place adds or removes no boxes until Items is assigned again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZTGraphicLib.GraphicsObjects;

namespace ZTGraphicLib.Controls
{
	public class ZTCheckBoxList : ZTUserControlBase
	{
		
		private IContainer components = null;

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
			// ZTCheckBoxList
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "ZTCheckBoxList";
			this.ResumeLayout(false);
		}

		#region Private fields

		private List<object> _items;
		private List<CheckBox> _checkBoxes;
		
		#endregion

		#region Public properties

		/// <summary>
		/// List of available items to be represented by checkboxes
		/// </summary>
		public List<object> Items {
			get { return this._items; }
			set {
				this._items = value;
				CreateCheckBoxes();
			}
		}
		/// <summary>
		/// List of selected items
		/// </summary>
		public List<object> SelectedItems {
			get { return GetSelectedItems(); }
			set { SetSelectedItems(value); }
		}

		#endregion

		public ZTCheckBoxList() {

			InitializeComponent();


			this._items = new List<object>();
			this._checkBoxes = new List<CheckBox>();
		}


		
		#region Private Methods

		/// <summary>
		/// Starts from an empty control with zero height and adds each box's height, so the control
		/// ends exactly as tall as its boxes. Each box is made half again as tall as its default
		/// height. A null Items leaves the control empty.
		/// </summary>
		private void CreateCheckBoxes() {
			this.Controls.Clear();
			this._checkBoxes.Clear();
			this.Height = 0;

			if (this._items != null) {
				foreach (var item in this._items) {
					CheckBox checkBox = new CheckBox();

					checkBox.Text = item.ToString();
					checkBox.Dock = DockStyle.Top;
					checkBox.Font = new Font(this.Font.Name, FormFactor.GetLabelFontSize(FontDimension.XXXSmall) , FontStyle.Regular);
					checkBox.ForeColor = this.ForeColor;
					checkBox.Height += checkBox.Height/2;
					
					this._checkBoxes.Add(checkBox);
					this.Controls.Add(checkBox);
					this.Height += checkBox.Height;
					// Docked controls are laid out from the back of the z-order, so bringing each
					// new box to the front places it below the earlier ones and keeps item order.
					checkBox.BringToFront();
				}
			}

		}

		private List<object> GetSelectedItems() {
			List<object> selectedItems = new List<object>();

			foreach (var item in this._checkBoxes) {
				if (item.Checked) {
					selectedItems.Add(this._items[this._checkBoxes.IndexOf(item)]);
				}
			}

			return selectedItems;
		}

		private void SetSelectedItems(List<object> selectedItems) {
			//First, clear all
			this.ClearSelection();

			if (selectedItems != null) {
				// Equal entries resolve to the first matching index. The count check skips entries
				// that have no box, such as ones added to the list after it was assigned.
				foreach (var item in this._items) {
					//if selected items contain item and checkboxes count is more than this._items
					//then sets the corresponding checkbox
					if (selectedItems.Contains(item) && this._checkBoxes.Count > this._items.IndexOf(item)) {
						this._checkBoxes[this._items.IndexOf(item)].Checked = true;
					}
				}
			}
		}

		private void ClearSelection() {
			foreach (CheckBox item in this._checkBoxes) {
				item.Checked = false;
			}
		}
		
		#endregion

        protected override void OnParentChanged(EventArgs e)
        {
            XmlControlsManager.AssignXmlData(this);

            base.OnParentChanged(e);
        }
	}
}
