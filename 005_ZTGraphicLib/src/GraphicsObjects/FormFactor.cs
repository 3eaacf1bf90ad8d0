/*
 * Loads the form factor's resources into static state and serves them by enum key: label font
 * sizes from LabelsFonts.xml, control sizes and locations through XmlControlsManager, and bitmaps
 * from the images folder. At runtime the Upload methods must run before the getters. At design
 * time GetLabelFontSize returns fixed sizes and GetImage reads the embedded resources. Each Upload
 * method catches errors raised in its loading step and reports them through ExceptionManager,
 * keeping whatever was stored before the failure.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Xml;
using CommonUtilities;
using CommonUtilities.BSP;
using BravoNor;
using ZTUtilities;
using ZTUtilities.Logging;

namespace ZTGraphicLib.GraphicsObjects
{
    public static class FormFactor
    {
        public const string RESOURCES_CONTROLS_PATH = "controls";

        public static string GetFormFactorResourcesPath()
        {
            return Path.Combine(CommonUtilities.ConstantValues.Cvd.DIR_DEV_RESOURCES, BspFormFactor.GetResourcesRelativePath());
        }

        #region FontSize

        /// <summary>
        /// Filled by UploadLabelsFontSize with Add and never cleared there.
        /// </summary>
        private static Dictionary<FontDimension, float> _labelFontSize = new Dictionary<FontDimension, float>();

        public static void UploadLabelsFontSize()
        {
            string filePath = Path.Combine(GetFormFactorResourcesPath(), RESOURCES_CONTROLS_PATH, "LabelsFonts.xml");
            XmlTextReader reader = new XmlTextReader(filePath);
            // Whitespace nodes are skipped, and with no resolver no external resources referenced
            // by the file are fetched.
            reader.WhitespaceHandling = WhitespaceHandling.None;
            reader.XmlResolver = null;

            try
            {
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element)
                    {
                        // Only elements whose name matches a FontDimension member count; any other
                        // element, the root included, is passed over.
                        Enum dimension = EnumHelper.GetEnumFromString(typeof(FontDimension), reader.Name);
                        if (dimension != null)
                        {
                            FontDimension fontDim = (FontDimension)dimension;
                            if (reader.MoveToAttribute("FontSize"))
                            {
                                // For example, <Medium FontSize="22"/> stores 22 for Medium. A
                                // repeated element makes Add throw, and a non-numeric value makes
                                // ReadContentAsFloat throw; either one ends the read, and later
                                // elements are skipped.
                                _labelFontSize.Add(fontDim, reader.ReadContentAsFloat());
                            }
                        }
                    }
                }

                LogWriter.WriteLogEntry("Font size uploaded correctly", LogLevel.Debug);
            }
            catch (Exception ex)
            {
                ExceptionManager.ManageClassException(ex, "Error uploading form factor resources");
            }
            finally
            {
                // The reader is closed on success and on error alike.
                reader.Close();
            }
        }

        public static float GetLabelFontSize(FontDimension dim)
        {
            if(Utility.IsDesignTime)
            {
                switch(dim)
                {
                    case FontDimension.XXXXXSmall: return 6f;
                    case FontDimension.XXXXSmall: return 8f;
                    case FontDimension.XXXSmall: return 10f;
                    case FontDimension.XXSmall: return 14f;
                    case FontDimension.XSmall: return 16f;
                    case FontDimension.Small: return 18f;
                    case FontDimension.Medium: return 22f;
                    case FontDimension.Large: return 28f;
                    case FontDimension.XXLarge: return 34f;
                    case FontDimension.XXXLarge: return 84f;
                    // Any member not listed above gets 30 at design time.
                    default: return 30f;
                }
            }

            // Throws KeyNotFoundException if dim was not loaded from the file.
            return _labelFontSize[dim];
        }

        #endregion FontSize

        #region Controls Size and X, Y location

        public static void UploadControlsSizeAndLocations()
        {
            try
            {
                XmlControlsManager.LoadXmlControls();
                LogWriter.WriteLogEntry("Size and locations uploaded correctly", LogLevel.Debug);
            }
            catch (Exception ex)
            {
                ExceptionManager.ManageClassException(ex, "Error uploading form factor resources");
            }
        }

        #endregion Controls Size and X, Y location

        #region Images

        private static Dictionary<ZTStoredImage, Image> _globalImages = new Dictionary<ZTStoredImage, Image>();

        public static void UploadImages()
        {
            try
            {
                _globalImages.Clear();
                string imagesResPath = Path.Combine(GetFormFactorResourcesPath(), "images");
                // The extension match is case-sensitive, so a file such as "x.PNG" is not loaded.
                string[] imagesFilePath = Directory.GetFiles(imagesResPath, "*.*").Where(f => f.EndsWith(".png") || f.EndsWith(".jpg") || f.EndsWith(".gif")).ToArray();

                foreach(string imageFilePath in imagesFilePath)
                {
                    string fileName = Path.GetFileNameWithoutExtension(imageFilePath);
                    Image image = new Bitmap(imageFilePath);
                    // The extension is kept with the image for GetImageFilePath.
                    image.Tag = Path.GetExtension(imageFilePath);
                    // A file whose base name matches no ZTStoredImage member is decoded but not
                    // stored.
                    Enum zTStoredImage = EnumHelper.GetEnumFromString(typeof(ZTStoredImage), fileName);
                    if(zTStoredImage != null)
                    {
                        // Two files with the same name and different extensions, such as "a.png"
                        // and "a.jpg", map to one key; the second replaces the first and the
                        // remaining files still load.
                        _globalImages[(ZTStoredImage)zTStoredImage] = image;
                    }
                }

                LogWriter.WriteLogEntry("Images uploaded correctly", LogLevel.Debug);
            }
            catch(Exception ex)
            {
                // A file that cannot be decoded throws out of the loop, so later files are not
                // loaded and earlier ones stay.
                ExceptionManager.ManageClassException(ex, "Error uploading form factor resources");
            }
        }

        /// <summary>
        /// Restituisce l'immagine stored associata al valore passato
        /// </summary>
        /// <param name="image">valore per identificazione immagine stored</param>
        /// <returns>immagine stored</returns>
        public static Image GetImage(ZTStoredImage image)
        {
            // No Image
            if(image == ZTStoredImage.no_image)
                return null;

            // At runtime a loaded file takes precedence over an embedded resource with the same
            // name; on a cache miss, and at design time, the resource is used.
            if(Utility.IsDesignTime == false && _globalImages.ContainsKey(image))
                return _globalImages[image];

            // ResourceManager.GetObject returns null when no resource has that name, so the result
            // is null as well.
            return (Image)Properties.Resources.ResourceManager.GetObject(image.ToString());
        }

        public static string GetImageFilePath(ZTStoredImage image)
        {
            // No Image
            if(image == ZTStoredImage.no_image)
                return string.Empty;

            // The path is built with the extension of the file the image was loaded from.
            if(Utility.IsDesignTime == false && _globalImages.ContainsKey(image))
                return Path.Combine(GetFormFactorResourcesPath(), "images") + @"\" + image.ToString() + _globalImages[image].Tag;

            return string.Empty;
        }

        #endregion Images
    }
}
