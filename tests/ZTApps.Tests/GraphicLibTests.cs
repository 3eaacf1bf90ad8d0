/*
 * Tests the kiosk control library on a live form by building each control in a fresh window and
 * driving it, then asserting on what it shows, selects or reports. Most tests call the controls'
 * protected event handlers through reflection, while one test sends real pointer events through
 * the X server. Every test gets its form from NewWindow, which sets the ZT2 form factor and loads
 * the screen resources once per process. Tests that switch to CT55 write their own resource files,
 * then delete them and reload ZT2 in finally, since later tests never reload.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using CommonUtilities.BSP;
using ZTGraphicLib.BaseControls.Containers;
using ZTGraphicLib.BaseControls.Controls;
using ZTGraphicLib.BaseControls.Controls.ZTComboBox;
using ZTGraphicLib.Controls;
using ZTGraphicLib.Controls.AlphaBlend;
using ZTGraphicLib.GraphicsObjects;
using Xunit;

namespace ZTApps.Tests
{
    /// <summary>
    /// The kiosk controls on a real form under Xvfb, driven through their own events, with the
    /// ZT2 screen resources the program ships.
    /// </summary>
    public class GraphicLibTests
    {
        /// <summary>
        /// Static, so labels, sizes and images are loaded once for all tests in the process, and a
        /// test that changes them has to restore them itself.
        /// </summary>
        static bool _loaded;

        // The test display is not 480x800, so the screen's form factor is set as UploadFormFactor
        // sets it there.
        static void SetFormFactor(FormFactors factor)
        {
            // Writes the private static field directly, because the form factor is otherwise
            // chosen from the display; if the field is renamed, GetField returns null and the
            // SetValue call throws.
            typeof(BspFormFactor).GetField("_formFactor", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, factor);
        }

        /// <summary>
        /// Builds a form holding one window that fills it, and hands the form to the caller, who
        /// shows it and must dispose it. ZT2 is set on every call, because a test that switched to
        /// CT55 may have run before, while the three uploads run only on the first call.
        /// </summary>
        static ZTWindowBase NewWindow(out ZTFormBase form)
        {
            TestEnvironment.Init();
            SetFormFactor(FormFactors.ZT2);
            if (!_loaded)
            {
                FormFactor.UploadLabelsFontSize();
                FormFactor.UploadControlsSizeAndLocations();
                FormFactor.UploadImages();
                _loaded = true;
            }
            form = new ZTFormBase();
            ZTWindowBase window = new ZTWindowBase();
            window.Name = "window";
            window.Dock = DockStyle.Fill;
            form.Controls.Add(window);
            return window;
        }

        /// <summary>
        /// Pumps the pending messages once, so the form's handles, layout and first paint happen
        /// before the test goes on.
        /// </summary>
        static void Show(Form form)
        {
            form.Show();
            Application.DoEvents();
        }

        /// <summary>
        /// Calls a protected On* handler of Control by name, matching the parameter on the exact
        /// runtime type of e (MouseEventArgs, KeyPressEventArgs, PaintEventArgs or plain
        /// EventArgs). Invoke dispatches virtually, so any override in the control runs as if the
        /// event had really arrived.
        /// </summary>
        static void Raise(Control control, string method, EventArgs e)
        {
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { e.GetType() }, null).Invoke(control, new object[] { e });
        }

        static void Press(Control control)
        {
            // A left-button down and up at (5, 5) in the control's own coordinates, with no real
            // input, so only that control's handlers see them.
            Raise(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            Raise(control, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
        }

        [DllImport("libX11.so.6")]
        static extern IntPtr XOpenDisplay(string name);
        [DllImport("libX11.so.6")]
        static extern int XFlush(IntPtr display);
        [DllImport("libXtst.so.6")]
        static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, ulong delay);
        [DllImport("libXtst.so.6")]
        static extern int XTestFakeButtonEvent(IntPtr display, uint button, int isPress, ulong delay);
        /// <summary>
        /// Opened on the first Tap and then kept for the rest of the process.
        /// </summary>
        static IntPtr _display;

        /// <summary>
        /// A press and release at a point of the control made by the X server (XTEST), as a finger
        /// on the screen makes them, each followed by the events it brings.
        /// </summary>
        static void Tap(Control control, Point point)
        {
            // XOpenDisplay(null) connects to the display named by the DISPLAY variable, which is
            // the test's Xvfb server.
            if (_display == IntPtr.Zero)
                _display = XOpenDisplay(null);
            // XTest takes screen coordinates, so the point is converted first; screen -1 means the
            // current screen.
            Point screen = control.PointToScreen(point);
            XTestFakeMotionEvent(_display, -1, screen.X, screen.Y, 0);
            foreach (int press in new[] { 1, 0 })
            {
                // Button 1 is the left button; press is 1 for down and then 0 for up.
                XTestFakeButtonEvent(_display, 1, press, 0);
                XFlush(_display);
                // Pumps messages for 300 ms after each button event, so the toolkit receives it
                // and reacts (opening or closing a popup, for example) before the next event is
                // sent.
                for (DateTime end = DateTime.Now.AddMilliseconds(300); DateTime.Now < end; Thread.Sleep(10))
                    Application.DoEvents();
            }
        }

        static T Child<T>(Control parent, string name) where T : Control
        {
            // Looks only at direct children; Single throws if the name matches none or more than
            // one, which fails the test at the lookup itself.
            return parent.Controls.OfType<T>().Single(c => c.Name == name);
        }

        /// <summary>
        /// The rows on show from the top: a group by its label, an item by the object a press on
        /// it reports through ItemClicked.
        /// </summary>
        static List<string> Rows(ZTScrollableList list)
        {
            // Items are read by pressing them, because their shown text is not what identifies
            // them; the handler captures the data object the press reports.
            object clicked = null;
            ZTScrollableList.ItemClickEventHandler handler = (sender, e) => clicked = e.DataObject;
            list.ItemClicked += handler;
            List<string> rows = new List<string>();
            // Only visible children are in the page on show, and sorting by Top gives
            // top-to-bottom order.
            foreach (Control row in list.Controls.OfType<ZTUserControlBase>().Where(c => c.Visible).OrderBy(c => c.Top))
            {
                if (row is ZTScrollableListGroup)
                {
                    // A group row is recorded as its one text label in brackets, so groups and
                    // items can be told apart in the expected arrays.
                    rows.Add("[" + row.Controls.OfType<ZTControlText>().Single().Text + "]");
                    continue;
                }
                // Reset before each press, so a row whose press reports nothing is left out rather
                // than repeating the previous item.
                clicked = null;
                Press(row);
                if (clicked != null)
                    rows.Add((string)clicked);
            }
            // Removed so later presses in the test are not captured by this handler.
            list.ItemClicked -= handler;
            return rows;
        }

        [Fact]
        public void ListPagesByRowAndByPageAndGroupsItsItems()
        {
            ZTFormBase form;
            ZTWindowBase window = NewWindow(out form);
            // Buttons 72 high and items 95: three items to a page
            ZTScrollableList list = new ZTScrollableList();
            // 72 * 2 + 95 * 3 = 429: the up and down buttons plus exactly three item rows.
            list.Size = new Size(400, 72 * 2 + 95 * 3);
            window.Controls.Add(list);
            // Groups 107 high: "2" with two items, then "3" with one, fill 499 of 500
            ZTScrollableList grouped = new ZTScrollableList();
            grouped.GroupByField = "Length";
            grouped.DefaultGroupFieldFormat = "{0} letters";
            // 107 + 95 + 95 + 107 + 95 = 499, which fits in 500; a third group label (107) plus
            // its item (95) would go past it.
            grouped.Bounds = new Rectangle(0, 0, 400, 72 * 2 + 500);
            ZTFormBase groupForm = new ZTFormBase();
            groupForm.Controls.Add(grouped);
            try
            {
                Show(form);
                // Seven items at three to a page give the pages a-c, d-f and g.
                list.LoadData(typeof(ZTCustomComboBoxItem), new object[] { "a", "b", "c", "d", "e", "f", "g" });
                Control down = Child<ZTControlText>(list, "ztButtonDown"), up = Child<ZTControlText>(list, "ztButtonUp");
                Assert.Equal(new[] { "a", "b", "c" }, Rows(list));
                Press(down);
                Assert.Equal(new[] { "d", "e", "f" }, Rows(list));
                Press(down);
                Assert.Equal(new[] { "g" }, Rows(list));
                // No whole page below, none above the first: both stay
                Press(down);
                Assert.Equal(new[] { "g" }, Rows(list));
                Press(up);
                Press(up);
                Press(up);
                Assert.Equal(new[] { "a", "b", "c" }, Rows(list));

                // From the first page, one row down shows b, c, d instead of a whole new page.
                list.ScrollMode = ZTScrollableList.ScrollType.BY_ROW;
                Press(down);
                Assert.Equal(new[] { "b", "c", "d" }, Rows(list));
                // A header asked for after the first load is not built; the list still scrolls
                list.ColumnLabels = new[] { "Name" };
                list.ShowHeader = true;
                Press(down);
                Assert.Equal(new[] { "c", "d", "e" }, Rows(list));

                Show(groupForm);
                grouped.LoadData(typeof(ZTCustomComboBoxItem), new object[] { "aa", "bb", "ccc", "dddd" });
                // The group label comes from the Length field through "{0} letters", so "aa" is in
                // "2 letters".
                Assert.Equal(new[] { "[2 letters]", "aa", "bb", "[3 letters]", "ccc" }, Rows(grouped));
                // Grouped lists go by row, and the top row brings its group's label along
                Press(Child<ZTControlText>(grouped, "ztButtonDown"));
                // With bb on top, its group label is drawn above it: 107 + 95 + 107 + 95 = 404,
                // and the "4 letters" group would need 202 more, past the 500 available.
                Assert.Equal(new[] { "[2 letters]", "bb", "[3 letters]", "ccc" }, Rows(grouped));
                Press(Child<ZTControlText>(grouped, "ztButtonDown"));
                // With ccc on top: 107 + 95 + 107 + 95 = 404 again, and dddd's group now comes
                // into view.
                Assert.Equal(new[] { "[3 letters]", "ccc", "[4 letters]", "dddd" }, Rows(grouped));
            }
            finally
            {
                form.Dispose();
                groupForm.Dispose();
            }
        }

        [Fact]
        public void ListGroupsShowTheValueAloneWithoutAFormat()
        {
            ZTFormBase form;
            ZTWindowBase window = NewWindow(out form);
            ZTScrollableList grouped = new ZTScrollableList();
            grouped.GroupByField = "Length";
            grouped.Bounds = new Rectangle(0, 0, 400, 72 * 2 + 500);
            window.Controls.Add(grouped);
            // A group control used on its own, outside any list, to check the label it builds from
            // a loaded object.
            DefaultScrollableListGroup group = new DefaultScrollableListGroup();
            group.GroupByProperty = "Length";
            window.Controls.Add(group);
            try
            {
                Show(form);
                grouped.LoadData(typeof(ZTCustomComboBoxItem), new object[] { "aa", "bb", "ccc" });
                Assert.Equal(new[] { "[2]", "aa", "bb", "[3]", "ccc" }, Rows(grouped));
                // The label is dddd's Length, 4, shown without any format text.
                group.RequestLoadData("dddd");
                Assert.Equal("4", group.Controls.OfType<ZTControlText>().Single().Text);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void ComboPopupSelectionSetsSelectedItem()
        {
            ZTFormBase form;
            ZTWindowBase window = NewWindow(out form);
            ZTCustomComboBox combo = new ZTCustomComboBox();
            // Shown text comes from the item's Length, so "yy" should show as "2".
            combo.DisplayMember = "Length";
            combo.Items = new List<object> { "x", "yy", "zzz" };
            combo.Location = new Point(0, 300);
            window.Controls.Add(combo);
            int changes = 0;
            combo.SelectionChanged += (sender, e) => changes++;
            try
            {
                Show(form);
                // A click on the arrow image opens the popup, which is added to the window itself
                // rather than to the combo.
                Raise(Child<ZTControl>(combo, "controlImage"), "OnClick", EventArgs.Empty);
                ZTCustomComboBoxPopup popup = Child<ZTCustomComboBoxPopup>(window, "ZTCustomComboBoxPopup");
                // The popup opens directly under the combo, aligned with its left edge.
                Assert.Equal(new Point(combo.Left, combo.Bottom), popup.Location);
                ZTScrollableList items = popup.ztComboBoxListItems;
                // The second item is one row down
                Press(Child<ZTControlText>(items, "ztButtonDown"));
                Press(items.Controls.OfType<ZTCustomComboBoxItem>().Where(c => c.Visible).OrderBy(c => c.Top).First());

                Assert.Equal("yy", combo.SelectedItem);
                Assert.Equal("2", combo.SelectedText);
                // One selection raises SelectionChanged exactly once, and the popup removes itself
                // from the window.
                Assert.Equal(1, changes);
                Assert.False(window.Controls.Contains(popup));

                // A press outside the open popup, here on the combo above it, is passed on by
                // SendMessage and closes it
                string uiLog = Path.Combine(Environment.GetEnvironmentVariable("ZT_STUB_DIR") ?? "/tmp/ztapps-stubs", "ui.log");
                // The log may already hold lines from earlier tests, so its length is noted here
                // and only the text written after it is checked.
                long recorded = File.Exists(uiLog) ? new FileInfo(uiLog).Length : 0;
                Raise(Child<ZTControl>(combo, "controlImage"), "OnClick", EventArgs.Empty);
                popup = Child<ZTCustomComboBoxPopup>(window, "ZTCustomComboBoxPopup");
                // The press is given in the popup's coordinates; the popup starts at combo.Bottom,
                // so y = combo.Top + 10 - popup.Top is negative and lands inside the combo, above
                // the popup.
                int y = combo.Top + 10 - popup.Top;
                Raise(popup, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, y, 0));
                Assert.False(window.Controls.Contains(popup));
                Assert.Equal("yy", combo.SelectedItem);
                string ui = File.ReadAllText(uiLog).Substring((int)recorded);
                // 0x201 is WM_LBUTTONDOWN; lparam packs x in the low 16 bits and y in the high 16
                // bits, so x = 5 and the negative y give (y << 16) + 5.
                Assert.Contains("msg=0x201 wparam=0 lparam=" + ((y << 16) + 5), ui);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void ComboShowsAnItemWithoutDisplayTextAsEmpty()
        {
            ZTFormBase form;
            ZTWindowBase window = NewWindow(out form);
            ZTCustomComboBox combo = new ZTCustomComboBox();
            combo.DisplayMember = "Item2";
            // The first tuple has a null Item2, so it has no display text.
            combo.Items = new List<object> { Tuple.Create("a", (string)null), Tuple.Create("b", "B") };
            window.Controls.Add(combo);
            try
            {
                Show(form);
                Raise(Child<ZTControl>(combo, "controlImage"), "OnClick", EventArgs.Empty);
                ZTCustomComboBoxPopup popup = Child<ZTCustomComboBoxPopup>(window, "ZTCustomComboBoxPopup");
                Press(popup.ztComboBoxListItems.Controls.OfType<ZTCustomComboBoxItem>().Where(c => c.Visible).OrderBy(c => c.Top).First());

                // The tuple instance itself becomes SelectedItem, and its null display text is
                // shown as an empty string.
                Assert.Equal(combo.Items[0], combo.SelectedItem);
                Assert.Equal("", combo.SelectedText);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void ComboPopupTakesARealPressOnARowOrOutside()
        {
            ZTFormBase form;
            ZTWindowBase window = NewWindow(out form);
            ZTCustomComboBox combo = new ZTCustomComboBox();
            combo.Items = new List<object> { "x", "yy" };
            combo.Location = new Point(0, 300);
            window.Controls.Add(combo);
            try
            {
                Show(form);
                ZTControl arrow = Child<ZTControl>(combo, "controlImage");
                // Real taps go through the whole input path (X server, toolkit and the popup's own
                // message handling), which the Raise calls above skip.
                Tap(arrow, new Point(arrow.Width / 2, arrow.Height / 2));
                ZTCustomComboBoxPopup popup = Child<ZTCustomComboBoxPopup>(window, "ZTCustomComboBoxPopup");
                Control row = popup.ztComboBoxListItems.Controls.OfType<ZTCustomComboBoxItem>().Where(c => c.Visible).OrderBy(c => c.Top).First();
                // The first visible row is "x", the first item, since no scrolling was done.
                Tap(row, new Point(row.Width / 2, row.Height / 2));

                Assert.Equal("x", combo.SelectedItem);
                Assert.False(window.Controls.Contains(popup));

                Tap(arrow, new Point(arrow.Width / 2, arrow.Height / 2));
                popup = Child<ZTCustomComboBoxPopup>(window, "ZTCustomComboBoxPopup");
                // The window's bottom right corner holds no control
                Tap(window, new Point(window.Width - 5, window.Height - 5));

                Assert.False(window.Controls.Contains(popup));
                Assert.Equal("x", combo.SelectedItem);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Theory]
        [InlineData(true, 23, "up", 0)]
        [InlineData(true, 0, "down", 23)]
        [InlineData(false, 23, "up", 23)]
        [InlineData(false, 0, "down", 0)]
        public void UpDownWrapsOrClampsAtItsBounds(bool restartOnLimit, int start, string button, int expected)
        {
            ZTFormBase form;
            ZTWindowBase window = NewWindow(out form);
            ZTNumericUpDown upDown = new ZTNumericUpDown();
            upDown.MaxValue = 23;
            upDown.RestartOnLimit = restartOnLimit;
            window.Controls.Add(upDown);
            try
            {
                Show(form);
                upDown.Value = start;
                Raise(Child<ZTControlText>(upDown, button), "OnClick", EventArgs.Empty);

                Assert.Equal(expected, upDown.Value);
                // The value box shows two digits, so 0 appears as "00".
                Assert.Equal(expected.ToString("00"), Child<ZTValidationTextBox>(upDown, "lblValue").Text);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Theory]
        [InlineData("99", 22)]
        [InlineData("15", 15)]
        public void UpDownShowsTheKeptValueWhenTypingEnds(string typed, int kept)
        {
            ZTFormBase form;
            ZTWindowBase window = NewWindow(out form);
            ZTNumericUpDown upDown = new ZTNumericUpDown();
            upDown.MaxValue = 23;
            window.Controls.Add(upDown);
            try
            {
                Show(form);
                upDown.Value = 22;
                ZTValidationTextBox box = Child<ZTValidationTextBox>(upDown, "lblValue");
                // Focus is gained and lost around the typing, in the same order the box gets them
                // when a user edits it.
                Raise(box, "OnGotFocus", EventArgs.Empty);
                box.Text = typed;
                Raise(box, "OnLostFocus", EventArgs.Empty);

                Assert.Equal(kept, upDown.Value);
                // Once typing ends, the box is rewritten with the value actually kept, in two
                // digits.
                Assert.Equal(kept.ToString("00"), box.Text);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Theory]
        [InlineData("up", "Mon")]
        [InlineData("down", "Tue")]
        public void StringsUpDownStepsFromTheValueSet(string button, string expected)
        {
            ZTFormBase form;
            ZTWindowBase window = NewWindow(out form);
            ZTStringsUpDown upDown = new ZTStringsUpDown();
            upDown.ScrollableValues = new[] { "Mon", "Tue", "Wed" };
            window.Controls.Add(upDown);
            try
            {
                Show(form);
                upDown.Value = "Wed";
                Raise(Child<ZTControlText>(upDown, button), "OnClick", EventArgs.Empty);

                Assert.Equal(expected, upDown.Value);
                Assert.Equal(expected, Child<ZTControlText>(upDown, "lblValue").Text);

                // A shorter list: the arrows step from the value's place in it
                upDown.Value = "Wed";
                // With Wed at index 1 of the two values, up wraps to index 0 and down steps to
                // index 0, so both buttons give Tue.
                upDown.ScrollableValues = new[] { "Tue", "Wed" };
                Raise(Child<ZTControlText>(upDown, button), "OnClick", EventArgs.Empty);
                Assert.Equal("Tue", upDown.Value);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Theory]
        [InlineData("^[0-9]*$", "12", '3', true)]
        [InlineData("^[0-9]*$", "12", 'a', false)]
        [InlineData("[1,31]", "3", '1', true)]
        [InlineData("[1,31]", "3", '2', false)]
        [InlineData("[1,31]", "", '0', false)]
        public void ValidationTextBoxAcceptsAndRefusesByRegexOrRange(string rule, string text, char key, bool accepted)
        {
            ZTFormBase form;
            ZTWindowBase window = NewWindow(out form);
            ZTValidationTextBox box = new ZTValidationTextBox();
            box.ValidationRegularExpression = rule;
            // Checks each key as it is typed rather than only when the box is left.
            box.UseRegexAsMask = true;
            window.Controls.Add(box);
            try
            {
                Show(form);
                box.Text = text;
                // The caret goes at the end, so the key is appended to the text.
                box.SelectionStart = text.Length;
                KeyPressEventArgs press = new KeyPressEventArgs(key);
                Raise(box, "OnKeyPress", press);

                // A key that is refused is marked Handled, so it never reaches the text.
                Assert.Equal(accepted, !press.Handled);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Theory]
        [InlineData("^[0-9]*$", "1a", true)]
        [InlineData("[1,31]", "40", true)]
        [InlineData("[1,31]", "x", true)]
        [InlineData("[1,31]", "12", false)]
        public void ValidationTextBoxMarksAnInvalidTextWhenLeft(string rule, string text, bool marked)
        {
            ZTFormBase form;
            ZTWindowBase window = NewWindow(out form);
            ZTValidationTextBox box = new ZTValidationTextBox();
            box.ValidationRegularExpression = rule;
            window.Controls.Add(box);
            try
            {
                Show(form);
                // The back color is read before any check, so it serves as the color for valid
                // text.
                string valid = box.HexBackColor;
                box.Text = text;
                Raise(box, "OnLostFocus", EventArgs.Empty);

                Assert.Equal(marked ? box.HexNotValidatedColor : valid, box.HexBackColor);
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void ControlsPaintWithoutTheirImage()
        {
            ZTFormBase form;
            ZTWindowBase window = NewWindow(out form);
            // No image is set on the animation, so its paint has nothing to draw from.
            AnimateCtrl animation = new AnimateCtrl();
            animation.Size = new Size(40, 40);
            window.Controls.Add(animation);
            try
            {
                Show(form);
                using (Bitmap bitmap = new Bitmap(40, 40))
                using (Graphics g = Graphics.FromImage(bitmap))
                {
                    // The test passes if this paint and the drawing of the no_image resource throw
                    // nothing.
                    Raise(animation, "OnPaint", new PaintEventArgs(g, new Rectangle(0, 0, 40, 40)));
                    AlphaBlendHelper.DrawAlphaImage(g, ZTStoredImage.no_image, new Rectangle(0, 0, 40, 40));
                    // The device context is let go, so the graphics still draws
                    g.FillRectangle(Brushes.Red, 0, 0, 40, 40);
                }
            }
            finally
            {
                form.Dispose();
            }
        }

        [Fact]
        public void ImageFilePathKeepsTheLoadedFilesExtension()
        {
            TestEnvironment.Init();
            // CT55 gets a resource folder made here, holding a single JPEG, so the file that is
            // found can only be the one just written.
            SetFormFactor(FormFactors.CT55);
            string folder = Path.Combine(FormFactor.GetFormFactorResourcesPath(), "images");
            Directory.CreateDirectory(folder);
            using (Bitmap bitmap = new Bitmap(8, 8))
                bitmap.Save(Path.Combine(folder, "up_arrow.jpg"), System.Drawing.Imaging.ImageFormat.Jpeg);
            try
            {
                FormFactor.UploadImages();
                // The path must end in the extension of the file actually loaded, .jpg here, and
                // point to a file on disk.
                string path = FormFactor.GetImageFilePath(ZTStoredImage.up_arrow);

                Assert.EndsWith("up_arrow.jpg", path);
                Assert.True(File.Exists(path));
            }
            finally
            {
                // Deletes the folder above images, then goes back to ZT2 and reloads its images,
                // because later tests see _loaded set and never reload them.
                Directory.Delete(Path.GetDirectoryName(folder), true);
                SetFormFactor(FormFactors.ZT2);
                FormFactor.UploadImages();
            }
        }

        [Fact]
        public void LayoutFromControlsXmlSetsSizeAndLocation()
        {
            ZTFormBase form;
            ZTWindowBase window = NewWindow(out form);
            // The XML finds controls by form type, then window name, then control name, so the
            // window is renamed to match its element.
            window.Name = "layoutWindow";
            ZTControlText label = new ZTControlText();
            label.Name = "label";
            label.Text = "7";
            // These starting bounds are all replaced by the values in the file.
            label.Bounds = new Rectangle(1, 1, 30, 30);
            ZTTextBox box = new ZTTextBox();
            box.Name = "box";
            window.Controls.Add(label);
            window.Controls.Add(box);

            // A screen of its own: the CT55 folder of Resources, written here
            SetFormFactor(FormFactors.CT55);
            string folder = Path.Combine(FormFactor.GetFormFactorResourcesPath(), FormFactor.RESOURCES_CONTROLS_PATH);
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "Controls.xml"),
                "<Controls Factor=\"CT55\">\n  <ZTFormBase>\n    <layoutWindow>\n"
                + "      <label Size=\"200, 40\" Location=\"10, 20\" TextAlign=\"TopLeft\" />\n"
                + "      <box Location=\"10, 70\" Visible=\"false\" />\n"
                + "    </layoutWindow>\n  </ZTFormBase>\n</Controls>\n");
            try
            {
                // Loaded after the controls exist but before the form is shown; the asserts then
                // see the values from the file.
                FormFactor.UploadControlsSizeAndLocations();
                Show(form);

                // Size and Location from the file combine into the bounds 10, 20, 200, 40.
                Assert.Equal(new Rectangle(10, 20, 200, 40), label.Bounds);
                Assert.Equal(ZTControlText.ContentAlignment.TopLeft, label.TextAlign);
                Assert.Equal(new Point(10, 70), box.Location);
                Assert.False(box.Visible);
            }
            finally
            {
                form.Dispose();
                // Removes the CT55 files, then restores ZT2 and reloads its layout, since later
                // tests do not reload it.
                Directory.Delete(Path.GetDirectoryName(folder), true);
                SetFormFactor(FormFactors.ZT2);
                FormFactor.UploadControlsSizeAndLocations();
            }
        }
    }
}
