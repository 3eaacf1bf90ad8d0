/*
 * Static helpers for control hierarchy paths and for parsing sizes and points from text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using ZTGraphicLib.Controls;
using System.Drawing;
using CommonUtilities.ExtensionMethods;

namespace ZTGraphicLib.GraphicsObjects
{
	/// <summary>
	/// Class used to add core functionalities.
	/// </summary>
	public static class Utility
	{
		public static bool IsDesignTime
		{
			// True only inside a designer, never on Windows CE.
			get { return (Environment.OSVersion.Platform != PlatformID.WinCE) && (System.ComponentModel.LicenseManager.UsageMode == System.ComponentModel.LicenseUsageMode.Designtime); }
		}

		public const string PARENT_TREE_SEPARATOR = ".";


		/// <summary>
		/// Returns the chain from the topmost ancestor down to ctrl itself: a button in a panel on
		/// a form gives [form, panel, button].
		/// </summary>
		public static List<Control> GetParentsTree(Control ctrl)
		{
			List<Control> tree = new List<Control>();

			// Recursive cycle to assemble ParentTree object
			for (Control c = ctrl; c.Parent != null; c = c.Parent)
				tree.Insert(0, c.Parent);

			// Add control itself
			tree.Add(ctrl);

			return tree;
		}

		public static string GetParentsTreeToString(Control ctrl)
		{
			List<Control> tree = GetParentsTree(ctrl);

			string treeToString = string.Empty;

			foreach (Control c in tree)
			{
				// IsSubclassOf excludes the exact type, so a plain ZTUserControlBase or ZTControl
				// instance is named by Name rather than XmlName.
				if (c.GetType().IsSubclassOf(typeof(ZTUserControlBase)))
					treeToString += ((ZTUserControlBase)c).XmlName + Utility.PARENT_TREE_SEPARATOR;
				else if (c.GetType().IsSubclassOf(typeof(ZTControl)))
					treeToString += ((ZTControl)c).XmlName + Utility.PARENT_TREE_SEPARATOR;
				else
					treeToString += c.Name + Utility.PARENT_TREE_SEPARATOR;
			}

			// Each entry added a trailing separator, and the one after the last name is dropped,
			// giving for example "form.panel.button".
			return treeToString.RemoveLast(Utility.PARENT_TREE_SEPARATOR.Length);
		}

		public static Size GetSizeFromString(string strSize)
		{
			// Every character except digits and commas is removed, so "{Width=120, Height=40}"
			// yields 120 and 40; the text must contain at least two numbers.
			string[] temp = System.Text.RegularExpressions.Regex.Replace(strSize, @"[^0-9,]+", "").Split(',');
			return new Size(int.Parse(temp[0]), int.Parse(temp[1]));
		}
		public static Point GetPointFromString(string strPoint)
		{
			// Minus signs are kept here, so "{X=-5,Y=10}" yields -5 and 10.
			string[] temp = System.Text.RegularExpressions.Regex.Replace(strPoint, @"[^0-9,-]+", "").Split(',');
			return new Point(int.Parse(temp[0]), int.Parse(temp[1]));
		}
	}

}
