/*
 * Builds one window of ZTGraphicLib controls inside a ZTFormBase and runs it until it closes. The
 * main program's LoadSettings and LoadLanguageAndScreen run first, so the database, settings,
 * language dictionary and screen resources exist before any control is created. Each visible text
 * goes through Text, under the one section SECTION. After the window closes, the log writer thread
 * is stopped.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BravoNor;
using CommonUtilities.BSP;
using CommonUtilities.Localization;
using ZTGraphicLib.BaseControls.Containers;
using ZTGraphicLib.BaseControls.Controls;
using ZTGraphicLib.BaseControls.Controls.ZTComboBox;
using ZTGraphicLib.Controls;
using ZTGraphicLib.GraphicsObjects;
using ZTUtilities.Logging;

namespace ZTGraphicLibExample
{
    /// <summary>
    /// One kiosk window made of the ZTGraphicLib controls. Sizes and places come from the screen's
    /// Resources/ZT2/controls/Controls.xml, texts from Languages/ENG.txt.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Section for every string of this window, used by Text and by the title label's
        /// StringSection.
        /// </summary>
        const string SECTION = "GraphicLibExample";

        [STAThread]
        static void Main()
        {
            // Settings, language and the resources of this screen, as the program's start loads them
            ZTApps.Program.LoadSettings();
            // Must follow LoadSettings, since the language it sets is read from the configuration.
            ZTApps.Program.LoadLanguageAndScreen();

            ZTFormBase form = new ZTFormBase();
            ZTWindowBase window = new ZTWindowBase();
            window.Name = "ExampleWindow";
            window.HexBackColor = "#FF-FF-FF";
            window.Dock = DockStyle.Fill;
            form.Controls.Add(window);

            ZTLocalizedLabel title = new ZTLocalizedLabel();
            title.Name = "title";
            title.StringSection = SECTION;
            title.StringKey = "Title";
            title.TextDimension = FontDimension.Medium;
            title.Transparent = true;
            window.Controls.Add(title);
            title.Text = "Kiosk controls";

            ZTBreadcrumbsPanel breadcrumbs = new ZTBreadcrumbsPanel();
            breadcrumbs.Name = "breadcrumbs";
            window.Controls.Add(breadcrumbs);
            breadcrumbs.ShowBreadcrumbs(2, 5);

            ZTCustomComboBox combo = new ZTCustomComboBox();
            combo.Name = "combo";
            combo.Items = new List<object> { Text("Entry", "Entry"), Text("Exit", "Exit"), Text("Break", "Break") };
            window.Controls.Add(combo);
            // The selection is taken from Items itself, so it is one of the combo's own entries.
            combo.SelectedItem = combo.Items[0];

            // Names grouped by their Length, shown as "{0} letters"
            ZTScrollableList list = new ZTScrollableList();
            list.Name = "list";
            list.GroupByField = "Length";
            list.DefaultGroupFieldFormat = Text("Group", "{0} letters");
            window.Controls.Add(list);
            // With these eight names the Length groups are 3 (Ada, Bob, Eve), 4 (Anna, Carl, Dora)
            // and 5 (Bruno, Elena), shown as "3 letters" and so on.
            list.LoadData(typeof(ZTCustomComboBoxItem), new object[] { "Ada", "Bob", "Eve", "Anna", "Carl", "Dora", "Bruno", "Elena" });

            ZTNumericUpDown hours = new ZTNumericUpDown();
            hours.Name = "hours";
            hours.MaxValue = 23;
            window.Controls.Add(hours);
            // Set after MaxValue, so 8 lies within the range that ends at 23.
            hours.Value = 8;

            ZTTextBox badge = new ZTTextBox();
            badge.Name = "badge";
            badge.Text = Text("Badge", "Badge number");
            window.Controls.Add(badge);

            ZTDateTimePicker date = new ZTDateTimePicker();
            date.Name = "date";
            date.Format = DateTimePickerFormat.Short;
            window.Controls.Add(date);

            ZTCheckBoxList days = new ZTCheckBoxList();
            days.Name = "days";
            days.Items = new List<object> { Text("Monday", "Monday"), Text("Tuesday", "Tuesday"), Text("Wednesday", "Wednesday") };
            window.Controls.Add(days);
            // The initial selection is the list's own first entry, Monday.
            days.SelectedItems = new List<object> { days.Items[0] };

            Application.Run(form);
            // The log's writer thread keeps the process alive until stopped, as at the program's end
            LogWriter.StopLogThread();
        }

        /// <summary>
        /// Looks up key under SECTION, handing text to the lookup with it; for example,
        /// Text("Group", "{0} letters") supplies the group format filled with each Length.
        /// </summary>
        static string Text(string key, string text)
        {
            return Localize.GetStringLocalized(SECTION, key, text);
        }
    }
}
