/*
 * A list group header that remembers one data object and reports it when clicked. RequestLoadData
 * and RequestClearData raise OnLoadData and OnClearData, whose handlers set or clear dataObject.
 * DefaultScrollableListGroup also handles OnLoadData to fill its label from the object's
 * GroupByProperty. Presses on direct child controls are forwarded to this control's own MouseDown,
 * which raises GroupClicked with the stored object.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Reflection;
using ZTGraphicLib.GraphicsObjects;
using CommonUtilities;
using CommonUtilities.Localization;

namespace ZTGraphicLib.Controls
{
	public class ZTScrollableListGroup : ZTUserControlBase
	{
		public event GroupClickEventHandler GroupClicked;

		public delegate void GroupClickEventHandler(ZTScrollableListGroup sender, DataObjectEventArgs e);

		public event LoadDataEventHandler OnLoadData;
		public event EventHandler OnClearData;

		public delegate void LoadDataEventHandler(ZTScrollableListGroup sender, DataObjectEventArgs e);

		protected object dataObject = null;

		string groupByProperty;
		public string GroupByProperty
		{
			get { return groupByProperty; }
			set { groupByProperty = value; }
		}

		public ZTScrollableListGroup()
		{
			InitializeComponent();

			// Subscribed in the constructor, so this handler runs before any added later,
			// including the derived class's, and dataObject is already set when they run.
			this.OnLoadData += new ZTScrollableListGroup.LoadDataEventHandler(ZTScrollableListGroup_OnLoadData);

			this.OnClearData += new EventHandler(ZTScrollableListGroup_OnClearData);

			this.MouseDown += new MouseEventHandler(ZTScrollableListGroup_MouseDown);

			this.AllowScrolling = true;
		}

		private void ZTScrollableListGroup_MouseDown(object sender, MouseEventArgs e)
		{
			if (GroupClicked != null)
			{
				// Carries the object stored by the last load, or null after a clear or before any
				// load.
				DataObjectEventArgs myEvent = new DataObjectEventArgs(this.dataObject, 0);
				GroupClicked(this, myEvent);
			}
		}

		void ZTScrollableListGroup_OnClearData(object sender, EventArgs e)
		{
			this.dataObject = null;
		}

		void ZTScrollableListGroup_OnLoadData(ZTScrollableListGroup sender, DataObjectEventArgs e)
		{
			this.dataObject = e.DataObject;
		}

		public void RequestLoadData(object data)
		{
			if (this.OnLoadData != null)
				this.OnLoadData(this, new DataObjectEventArgs(data,0));
		}

		public void RequestClearData()
		{
			if (this.OnClearData != null)
				this.OnClearData(this, new EventArgs());

		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
		}

		private void ZTScrollableListGroup_ControlAdded(object sender, ControlEventArgs e)
		{
			// Wired in InitializeComponent, so every control added afterwards, including a
			// subclass's own children, has its presses forwarded. Only direct children are hooked.
			e.Control.MouseDown += new MouseEventHandler(Control_MouseDown);

		}

		void Control_MouseDown(object sender, MouseEventArgs e)
		{
			// Translates the child's client point into this control's coordinates and always
			// reports a single left click: a press at (10,20) in a child placed at (3,3) becomes
			// (13,23).
			MouseEventArgs fakeClick = new MouseEventArgs(MouseButtons.Left,
				1,
				e.X + (sender as Control).Left,
				e.Y + (sender as Control).Top,
				0);

			this.OnMouseDown(fakeClick);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// ZTScrollableListGroup
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Name = "ZTScrollableListGroup";
			this.ControlAdded += new ControlEventHandler(ZTScrollableListGroup_ControlAdded);
			this.ResumeLayout(false);

		}

		#endregion



	}


	public class DefaultScrollableListGroup : ZTScrollableListGroup
	{
		private ZTControlText groupLabel;

		string defaultGroupFieldFormat;
		public string DefaultGroupFieldFormat
		{
			get { return defaultGroupFieldFormat; }
			set { 
				// An empty string falls back to "{0}"; null is stored as given.
				if(value!=string.Empty)
				    defaultGroupFieldFormat = value; 
				else
					defaultGroupFieldFormat = "{0}";
			}
		}


		FontDimension defaultGroupFontDimension;
		public FontDimension DefaultGroupFontDimension
		{
			get { return defaultGroupFontDimension; }
			set { defaultGroupFontDimension = value; }
		}

		ZTControlText.FontName defaultGroupFontName;
		public ZTControlText.FontName DefaultGroupFontName
		{
			get { return defaultGroupFontName; }
			set { defaultGroupFontName = value; }
		}

		ZTControlText.ContentAlignment defaultGroupContentAlignment;
		public ZTControlText.ContentAlignment DefaultGroupContentAlignment
		{
			get { return defaultGroupContentAlignment; }
			set { defaultGroupContentAlignment = value; }
		}

		DateTimeFormat defaultGroupDateFormat;
		public DateTimeFormat DefaultGroupDateFormat
		{
			get { return defaultGroupDateFormat; }
			set { defaultGroupDateFormat = value; }
		}

		public DefaultScrollableListGroup()
		{
			InitializeComponent();

			this.defaultGroupFieldFormat = "{0}";
			this.defaultGroupFontDimension = FontDimension.Medium;
			this.defaultGroupFontName = ZTControlText.FontName.OpenSansLight;
			this.defaultGroupContentAlignment = ZTControlText.ContentAlignment.MiddleRight;
		}

		void DefaultScrollableListGroup_OnLoadData(ZTScrollableListGroup sender, DataObjectEventArgs e)
		{
			// Styling is reapplied on every load, and the fore colour is read from configuration
			// each time.
			this.groupLabel.HexForeColor = BravoNor.Configuration.GetValue(BravoNor.SectionDef.Home,BravoNor.ParamDef.C_SL_GROUP_FG_COLOR);
            this.groupLabel.TextDimension = this.defaultGroupFontDimension;
            this.groupLabel.TextFontName = this.defaultGroupFontName;
			this.groupLabel.TextAlign = this.defaultGroupContentAlignment;
           

			// GroupByProperty must name a public property of the loaded object. If no such
			// property exists, only the styling changes and the label keeps its previous text.
			PropertyInfo info = e.DataObject.GetType().GetProperty(this.GroupByProperty);

			if (info != null)
			{
				object dataValueObj = info.GetValue(e.DataObject, null);

				if (dataValueObj is DateTime)
				{
					DateTime dataValueDT = Convert.ToDateTime(dataValueObj);
					
					this.groupLabel.Text = Localize.GetLocalizedDateTime(dataValueDT, this.defaultGroupDateFormat);
				}
                else if (dataValueObj is string)
				{
                    // A string is split on '|' and the pieces fill the format's placeholders in
                    // order, since a string array passes as the object array: "Rome|12" with "{0}
                    // ({1})" gives "Rome (12)".
                    string[] multiValue = (dataValueObj as string).Split('|');

                    this.groupLabel.Text = string.Format(this.DefaultGroupFieldFormat, multiValue).Trim();
				}
				else
				{
					// Any other value, including null, fills {0} alone; a null value formats as
					// empty text.
					this.groupLabel.Text = string.Format(this.DefaultGroupFieldFormat, dataValueObj).Trim();
				}


			}
		}


		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupLabel = new ZTControlText();
			this.SuspendLayout();
			// 
			// groupLabel
			// 
			this.groupLabel.AllowScrolling = false;
			this.groupLabel.AutosizeHeightToText = false;
			this.groupLabel.AutoSizeToImage = false;
			this.groupLabel.AutosizeWidthToText = false;
			this.groupLabel.BorderThickness = new int[4];
			this.groupLabel.DisplayStyle = ZTControlText.DisplayStyles.Text;
			this.groupLabel.HexBackColor = "#C0-C0-C0";
			this.groupLabel.HexBorderColor = "#A0-A0-A0";
			this.groupLabel.HexDisabledColor = "#A9-A9-A9";
			this.groupLabel.HexForeColor = "#54-54-54";
			this.groupLabel.Image = ZTGraphicLib.GraphicsObjects.ZTStoredImage.no_image;
			this.groupLabel.ImageAlign = ZTControlText.ContentAlignment.MiddleLeft;
			this.groupLabel.ImageFromPathFile = "";
			this.groupLabel.ImageNullColor = System.Drawing.Color.White;
			this.groupLabel.Location = new System.Drawing.Point(3, 3);
			this.groupLabel.Multiline = false;
			this.groupLabel.Name = "groupLabel";
			this.groupLabel.Size = new System.Drawing.Size(671, 87);
			this.groupLabel.TabIndex = 0;
			this.groupLabel.Text = "ztControlText1";
			this.groupLabel.TextAlign = ZTControlText.ContentAlignment.MiddleCenter;
			this.groupLabel.TextDimension = ZTGraphicLib.GraphicsObjects.FontDimension.XLarge;
			this.groupLabel.TextFontName = ZTControlText.FontName.OpenSans;
			this.groupLabel.TextImageRelation = ZTControlText.TextImageRelations.ImageBeforeText;
			this.groupLabel.TextImageSeparator = 0;
			this.groupLabel.Transparent = true;
			this.groupLabel.WrapMode = ZTControlText.TextWrapMode.None;
			// 
			// DefaultScrollableListGroup
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.Controls.Add(this.groupLabel);
			this.Name = "DefaultScrollableListGroup";
			this.Size = new System.Drawing.Size(677, 107);
			this.OnLoadData += new LoadDataEventHandler(DefaultScrollableListGroup_OnLoadData);
			this.ResumeLayout(false);

		}

		#endregion
	}
}
