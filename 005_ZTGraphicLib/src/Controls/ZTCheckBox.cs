using System;
using System.Windows.Forms;
using System.ComponentModel;
using ZTGraphicLib.GraphicsObjects;

namespace ZTGraphicLib.Controls
{
	/// <summary>
	/// Checkbox whose settings are loaded from configuration when it is placed in a parent.
	/// </summary>
	public class ZTCheckBox : CheckBox
	{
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
			this.components = new System.ComponentModel.Container();

		}

		#endregion

		public ZTCheckBox()
		{
			InitializeComponent();

		}

		protected override void OnParentChanged(EventArgs e)
		{
			// Settings are applied before base raises ParentChanged, and again on each later
			// parent change.
			XmlControlsManager.AssignXmlData(this);

			base.OnParentChanged(e);
		}
	}
}
