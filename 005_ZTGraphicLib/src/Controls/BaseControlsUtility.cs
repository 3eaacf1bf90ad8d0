/*
 * Static helpers that move WinForms controls to centre them within the primary screen, within
 * another control, or as a horizontal row inside a parent. The screen and parent variants delegate
 * to the two between-points methods, which change only one coordinate and keep the other.
 */
using System.Windows.Forms;
using System.Drawing;

namespace ZTGraphicLib.Controls
{
	public class BaseControlsUtility
	{
		/// <summary>
		/// Read once when the class is first used, so later resolution changes are not seen.
		/// </summary>
		private static Rectangle screenBounds = Screen.PrimaryScreen.Bounds;

		public static Point SumPoints(Point p1, Point p2) {
			return new Point(p1.X + p2.X, p1.Y + p2.Y);
		}

		public static void BringControlVerticallyBetweenPoints(Control ctrl, int highestPoint, int lowestPoint) {

			// Example: highestPoint 0, lowestPoint 320 and a height of 100 give (320 - 0 - 100) /
			// 2 = 110; integer division drops an odd remainder.
			int hy = (lowestPoint - highestPoint - ctrl.Height) / 2;

			ctrl.Location = new Point(ctrl.Location.X, hy);
		}

		public static void BringControlHorizontallyBetweenPoints(Control ctrl, int leftPoint, int rightPoint) {

			int hy = (rightPoint - leftPoint - ctrl.Width) / 2;

			ctrl.Location = new Point(hy, ctrl.Location.Y);

		}

		public static void BringControlHorizontallyToScreenCenter(Control ctrlToCenter) {
			BaseControlsUtility.BringControlHorizontallyBetweenPoints(ctrlToCenter, 0, screenBounds.Width);
		}
		public static void BringControlVerticallyToScreenCenter(Control ctrlToCenter) {
			BaseControlsUtility.BringControlVerticallyBetweenPoints(ctrlToCenter, 0, screenBounds.Height);
		}
		public static void BringControlToScreenCenter(Control ctrlToCenter) {
			BaseControlsUtility.BringControlHorizontallyToScreenCenter(ctrlToCenter);
			BaseControlsUtility.BringControlVerticallyToScreenCenter(ctrlToCenter);
		}

		public static void BringControlVerticallyToCenterOfOtherControl(Control ctrlToCenter, Control parentControl) {
			BaseControlsUtility.BringControlVerticallyBetweenPoints(ctrlToCenter, 0, parentControl.Height);
		}

		public static void BringControlHorizontallyToCenterOfOtherControl(Control ctrlToCenter, Control parentControl) {
			BaseControlsUtility.BringControlHorizontallyBetweenPoints(ctrlToCenter, 0, parentControl.Width);
		}


		/// <summary>
		/// Places the controls left to right in the order passed, spaceOffset pixels apart, and
		/// centres the whole row in the parent's width, keeping each control's Y. Example: width
		/// 300, two 80-wide controls and offset 20 give a total of 180, so the controls go to x =
		/// 60 and x = 160.
		/// </summary>
		public static void BringControlsSetHorizontallyToCenter(Control parent, int spaceOffset, params Control[] controlsToCenter) {

			int x0 = 0, totalSpace = 0;

			// Find total space to put controls together
			foreach (Control ctrl in controlsToCenter) {
				totalSpace += ctrl.Width + spaceOffset;
			}
			totalSpace -= spaceOffset;

			// Calculate Center
			x0 = (parent.Width - totalSpace) / 2;

			for (int i = 0; i < controlsToCenter.Length; i++) {
				controlsToCenter[i].Location = new Point(x0, controlsToCenter[i].Location.Y);
				x0 += controlsToCenter[i].Width + spaceOffset;

			}

		}
	}
}
