/*
 * Loads per-control layout overrides from Controls.xml and applies them to live controls.
 * LoadXmlControls walks the XML once, turns each element's nesting into a dotted path key, and
 * stores the attributes it finds in a static dictionary. AssignXmlData looks a control up by its
 * tree string, copies only the values that were present, then repeats for every child.
 * LoadXmlControls must run before any AssignXmlData call outside design time.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using CommonUtilities;
using CommonUtilities.ExtensionMethods;
using ZTGraphicLib.Controls;

namespace ZTGraphicLib.GraphicsObjects
{
    /// <summary>
    /// One element's overrides. The has* flags record which values came from the XML, because a
    /// missing attribute and a default such as an empty Size or false look the same.
    /// </summary>
    public class XMLControl
    {
        public XMLControl()
        {

        }

        public Size size;
        public Point location;
        public FontDimension textSize;
        public ZTControlText.ContentAlignment textAlign;
        public Boolean visible;
        public Boolean hasSize = false;
        public Boolean hasLocation = false;
        public Boolean hasTextSize = false;
        public Boolean hasTextAlign = false;
        public Boolean hasVisible = false;
    }

    public class XmlControlsManager
    {
        /// <summary>
        /// Null until LoadXmlControls runs; each load replaces it with a new dictionary.
        /// </summary>
        static Dictionary<string, XMLControl> xmlControls;

        static internal void LoadXmlControls()
        {
            string fileControlsXmlPath = Path.Combine(FormFactor.GetFormFactorResourcesPath(), @"controls\Controls.xml");

            xmlControls = new Dictionary<String, XMLControl>();
            

            // Reader depth of the element last added to currentNode; -1 means none yet.
            int depth = -1;
            string currentNode = string.Empty;
            Control currentControl = null;
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.IgnoreComments = true;
            settings.IgnoreWhitespace = true;
            using (XmlReader reader = XmlReader.Create(fileControlsXmlPath, settings))
            {
                reader.Read();

                if (reader.HasAttributes && reader.MoveToAttribute("Factor"))
                {
                    reader.ReadContentAsString();
                }

                while (reader.Read())
                {

                    // When the reader is back at the same or a shallower level, currentNode is
                    // trimmed with FirstSubstringToLastSeparator and depth lowered, one step per
                    // pass, while a dot remains.
                    while (reader.Depth <= depth && currentNode.Contains("."))
                    {
                        currentNode = currentNode.FirstSubstringToLastSeparator(@".");
                        depth--;
                    }

                    // Elements below level 1 are joined to the parent path with a dot: Label1 at
                    // depth 2 inside FormA at depth 1 gives the key FormA.Label1.
                    if (reader.Depth > 1)
                    {
                        currentNode = currentNode + ".";
                    }
                    // A node whose name equals currentNode, such as the closing tag of the element
                    // just named, resets the path to empty and adds no key.
                    if (currentNode != reader.Name)
                    {
                        currentNode = currentNode + reader.Name;

                        currentControl = new Control();
                        currentControl.Location = new Point();
                        currentControl.Size = new Size();
                        depth = reader.Depth;
                        // Only elements with attributes create an entry; those without still
                        // extend the path for their children.
                        if (reader.HasAttributes)
                        {
                            XMLControl xmlControl = new XMLControl();
                            if (reader.MoveToAttribute("Size"))
                            {
                                xmlControl.size = Utility.GetSizeFromString(reader.ReadContentAsString());
                                xmlControl.hasSize = true;
                            }
                            if (reader.MoveToAttribute("Location"))
                            {
                                xmlControl.location = Utility.GetPointFromString(reader.ReadContentAsString());
                                xmlControl.hasLocation = true;
                            }
                            if (reader.MoveToAttribute("Visible"))
                            {
                                // Convert.ToBoolean accepts True or False in any case; any other
                                // text throws FormatException and stops the load.
                                xmlControl.visible = Convert.ToBoolean(reader.ReadContentAsString());
                                xmlControl.hasVisible = true;
                            }
                            if (reader.MoveToAttribute("TextAlign"))
                            {
                                xmlControl.textAlign = (ZTControlText.ContentAlignment)EnumHelper.GetEnumFromString(typeof(ZTControlText.ContentAlignment), reader.ReadContentAsString());
                                xmlControl.hasTextAlign = true;
                            }
                            if (reader.MoveToAttribute("TextDimension"))
                            {
                                xmlControl.textSize = (FontDimension)EnumHelper.GetEnumFromString(typeof(FontDimension), reader.ReadContentAsString());
                                xmlControl.hasTextSize = true;
                            }

                            // The indexer overwrites, so a repeated path keeps the attributes of
                            // its last occurrence.
                            xmlControls[currentNode] = xmlControl;
                        }
                    }
                    else
                    {
                        currentNode = string.Empty;
                    }
                }
            }
        }

        static internal void AssignXmlData(Control ctrl)
        {
            // At design time nothing is applied, but the children are still visited below.
            if (!Utility.IsDesignTime)
            {
                XMLControl xmlControl = null;
                string controlTree = Utility.GetParentsTreeToString(ctrl);

                if (xmlControls.ContainsKey(controlTree))
                {
                    xmlControl = xmlControls[controlTree];
                }

                if (xmlControl != null)
                {
                    if (xmlControl.hasSize)
                    {
                        ctrl.Size = xmlControl.size;
                    }
                    if (xmlControl.hasLocation)
                    {
                        ctrl.Location = xmlControl.location;
                    }
                    if (xmlControl.hasVisible)
                    {
                        ctrl.Visible = xmlControl.visible;
                    }
                    // TextAlign applies only to ZTControlText; a ZTTextBox takes only
                    // TextDimension, which rebuilds its font.
                    if (ctrl is ZTControlText)
                    {
                        if (xmlControl.hasTextAlign)
                        {
                            (ctrl as ZTControlText).TextAlign = xmlControl.textAlign;
                        }
                        if (xmlControl.hasTextSize)
                        {
                            (ctrl as ZTControlText).TextDimension = xmlControl.textSize;
                        }
                    }
                    else if (ctrl is ZTTextBox)
                    {
                        if (xmlControl.hasTextSize)
                        {
                            (ctrl as ZTTextBox).TextDimension = xmlControl.textSize;
                        }
                    }
                    // Runs after the generic values are set, so a ZTControl sees its final XML
                    // size and location.
                    if (ctrl is ZTControl)
                    {
                        (ctrl as ZTControl).OnAssignXmlData();
                    }

                }
            }

            // Depth-first recursion, so one call on a form reaches every nested control.
            foreach (Control innerCtrl in ctrl.Controls)
            {
                AssignXmlData(innerCtrl);
            }
        }

        
    }
}
