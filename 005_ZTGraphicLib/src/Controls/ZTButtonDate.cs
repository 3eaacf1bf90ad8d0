using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace ZTGraphicLib.Controls
{
	/// <summary>
	/// Calendar day button that draws a selection fill and a strike-through for out-of-range days
	/// on top of the base text control.
	/// </summary>
	public class ZTButtonDate : ZTControlText
	{
		#region Properties

		private DateTime _day;
		/// <summary>
		/// The day represented by this control
		/// </summary>
		public DateTime Day {
			get { return this._day; }
			set {
				// Only the day of the month is shown, so 14 March and 14 April both display "14".
				this._day = value;
				this.Text = _day.Day.ToString();
			}
		}

		private bool _isSelected;
		/// <summary>
		/// Indicates if the day displayed by this control is selected.
		/// </summary>
		public bool IsSelected {
			get { return _isSelected; }
			set {
				// Repaints only on a real change; rePaint is set before Refresh, which paints
				// synchronously.
				if (_isSelected != value) {
					rePaint = true;
					_isSelected = value;
					this.Refresh();
				}
			}
		}

		private bool _isOutOfRange;
		/// <summary>
		/// Indicates if the day displayed by this control is out of the calendar range
		/// </summary>
		public bool IsOutOfCalendarRange {
			get { return _isOutOfRange; }
			set {
				// Same change-only repaint rule as IsSelected.
				if (_isOutOfRange != value) {
					rePaint = true;
					_isOutOfRange = value;
					this.Refresh();
				}
			}
		}

		private Color _selectedBackColor;
		/// <summary>
		/// Color to use to back the day control whenever the day is selected.
		/// </summary>
		public string HexSelectedBackColor {
			get { return CommonUtilities.ColorsFunctions.GetRGBFromColor(_selectedBackColor); }
			set { _selectedBackColor = CommonUtilities.ColorsFunctions.GetColorFromRGB(value); }
		}

		private Color _selectedForeColor;
		/// <summary>
		/// Color to use to write the day value whenever the day is selected.
		/// </summary>
		public string HexSelectedForeColor {
			get { return CommonUtilities.ColorsFunctions.GetRGBFromColor(_selectedForeColor); }
			set { _selectedForeColor = CommonUtilities.ColorsFunctions.GetColorFromRGB(value); }
		}
		#endregion

		public ZTButtonDate() {

			InitializeComponent();
		}

		protected override void FillBackgroundSecondaryBuffer(Graphics gfxOffBuffer) {
			base.FillBackgroundSecondaryBuffer(gfxOffBuffer);

			// The fill is inset by 4 pixels on every side, leaving a frame of the base background;
			// a 40x30 button gets a 32x22 fill.
			if (_isSelected) {
				using (SolidBrush brush = new SolidBrush(_selectedBackColor))
					gfxOffBuffer.FillRectangle(brush, new Rectangle(4, 4, this.Width - 8, this.Height - 8));
			}
		}

		protected override void FillStringSecondaryBuffer(Graphics gfxOffBuffer) {
			// ForeColor is swapped to the selected colour only for this draw and restored after,
			// so the strike-through and the base text both use it.
			Color fColor = ForeColor;

			if (_isSelected) ForeColor = _selectedForeColor;

			// Strike-through across the vertical middle, 4 pixels in from each side.
			if (_isOutOfRange) gfxOffBuffer.DrawLine(new Pen(ForeColor), 4, this.Height / 2, Width - 4, this.Height / 2);


			base.FillStringSecondaryBuffer(gfxOffBuffer);

			ForeColor = fColor;
		}

		#region Component Designer generated code

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}


		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}

		#endregion

	}
}
