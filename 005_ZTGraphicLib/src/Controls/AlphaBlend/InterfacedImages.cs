/*
 * Keeps a static cache of native IImage objects, one per ZTStoredImage, which
 * UploadInterfacedImages fills from the form factor's images folder. GetAlphaImage(ZTStoredImage)
 * only reads that cache, while GetAlphaImage(string) decodes a file on each call without caching
 * it. AlphaBlendHelper.DrawAlphaImage calls both lookups. Until UploadInterfacedImages has stored
 * an entry, the enum lookup returns null for it.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using CommonUtilities;
using ZTUtilities;
using ZTGraphicLib.GraphicsObjects;

namespace ZTGraphicLib.Controls.AlphaBlend
{
    public class InterfacedImages
    {
        /// <summary>
        /// Cleared and refilled by each UploadInterfacedImages call.
        /// </summary>
        private static Dictionary<ZTStoredImage, AlphaBlendHelper.IImage> _globalImagesInterfaces = new Dictionary<ZTStoredImage, AlphaBlendHelper.IImage>();

        public static AlphaBlendHelper.IImage GetAlphaImage(ZTStoredImage image)
        {
            // No Image
            if(image == ZTStoredImage.no_image)
                return null;

            // A missing key and no_image both give null, so callers cannot tell the two cases
            // apart.
            if(_globalImagesInterfaces.ContainsKey(image))
                return _globalImagesInterfaces[image];

            return null;
        }

        public static AlphaBlendHelper.IImage GetAlphaImage(string imagePath)
        {
            // A new factory is created for every file decoded here.
            AlphaBlendHelper.IImagingFactory factory = AlphaBlendHelper.CreateFactory();
            AlphaBlendHelper.IImage image;
            factory.CreateImageFromFile(imagePath, out image);

            return image;
        }

        public static void UploadInterfacedImages()
        {
            try
            {
                _globalImagesInterfaces.Clear();
                string imagesResPath = Path.Combine(FormFactor.GetFormFactorResourcesPath(), "images");
                // The extension test is case-sensitive, so a file such as "x.PNG" is skipped; a
                // file is kept only if its base name matches a ZTStoredImage member name.
                string[] imagesFilePath = Directory.GetFiles(imagesResPath, "*.*").Where(f => f.EndsWith(".png") || f.EndsWith(".jpg") || f.EndsWith(".gif")).ToArray();

                foreach(string imageFilePath in imagesFilePath)
                {
                    string fileName = Path.GetFileNameWithoutExtension(imageFilePath);
                    // This Bitmap is decoded and disposed unused; it only makes undecodable files
                    // throw before the native load.
                    Image image = new Bitmap(imageFilePath);
                    image.Dispose();
                    Enum zTStoredImage = EnumHelper.GetEnumFromString(typeof(ZTStoredImage), fileName);
                    if(zTStoredImage != null)
                    {
                        AlphaBlendHelper.IImagingFactory factory = AlphaBlendHelper.CreateFactory();
                        AlphaBlendHelper.IImage img;
                        factory.CreateImageFromFile(imageFilePath, out img);

                        // A repeated base name with another extension replaces the image loaded
                        // before it, and the load goes on.
                        _globalImagesInterfaces[(ZTStoredImage)zTStoredImage] = img;
                    }
                }
            }
            catch(Exception ex)
            {
                // An exception from any file ends the loop: entries already stored stay, and later
                // files are not loaded.
                ExceptionManager.ManageClassException(ex, "Error uploading images");
            }
        }
    }
}
