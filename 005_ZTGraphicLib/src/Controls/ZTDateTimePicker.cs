using System;
using System.Windows.Forms;
using System.ComponentModel;
using ZTGraphicLib.GraphicsObjects;

namespace ZTGraphicLib.Controls
{
	/// <summary>
	/// Date picker that loads its settings from configuration and shows an on-screen keyboard while
	/// focused.
	/// </summary>
	public class ZTDateTimePicker : DateTimePicker
	{
		#region Properties

		private CommonUtilities.OS.SipType _autoDeployKeyboardType = CommonUtilities.OS.SipType.None;
		/// <summary>
		/// Indica quale keyboard valorizzare allo start dell'applicativo.<para/>
		///  - None: non si valorizza alcuna SIP, nel momento del focus sul controllo.<para/>
		///  - Input: Estesa e numerica.<para/>
		///  - Number: Solo Numerica.<para/>
		///  - Text: Solo Estesa.<para/>
		///  - Keypad: Solo Numerica.<para/>
		/// </summary>
		public CommonUtilities.OS.SipType AutoDeployKeyboardType
		{
			get { return _autoDeployKeyboardType; }
			set { _autoDeployKeyboardType = value; }
		}

		#endregion

		public ZTDateTimePicker()
		{
			InitializeComponent();

		}

		protected override void OnParentChanged(EventArgs e)
		{
			// Runs on every parent change, including removal, and before base so ParentChanged
			// handlers see the loaded settings.
			XmlControlsManager.AssignXmlData(this);

			base.OnParentChanged(e);
		}


		protected override void OnGotFocus(EventArgs e)
		{
			// The keyboard type comes from AutoDeployKeyboardType; with None nothing is meant to
			// show.
			CommonUtilities.OS.Sip.ShowSip(this._autoDeployKeyboardType);

			base.OnGotFocus(e);
		}


		protected override void OnLostFocus(EventArgs e)
		{
			// Hides whatever keyboard is up, whichever type was shown.
			CommonUtilities.OS.Sip.HideSip();

			base.OnLostFocus(e);
		}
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
	}
}
