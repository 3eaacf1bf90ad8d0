/*
 * Derives device identity strings from the MAC address that the native UxCore library reports, and
 * records which screen form factor the device has. BspId fetches the MAC once, keeps its bytes in
 * a static field and slices them into an address, a unique id and a default terminal name.
 * BspFormFactor needs UploadFormFactor to run first. That method matches the primary screen size
 * against FormFactors.xml and stores the result, which GetFormFactor, GetResourcesRelativePath and
 * BspId.GetTerminalModel later read.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using CommonUtilities.ExtensionMethods;

namespace CommonUtilities.BSP
{
    class BspId
    {
        [System.Runtime.InteropServices.DllImport("UxCore.dll", EntryPoint = "GetMACAddress", SetLastError = true)]
        static extern bool GetMACAddressUxCore(out int macHigh, out int macLow);

        //stored for the first call
        static byte[] uxCoreMacAddress;

        public static String GetMacAddress()
        {
            return GetUxCoreMacAddress(0, 6, ":");
        }

        public static String GetUniqueId()
        {
            return GetUxCoreMacAddress(3, 5, ":");
        }

        public static String GetDefaultTerminalName()
        {
            return "ZT" + GetUxCoreMacAddress(3, 3, String.Empty);
        }

        public static String GetTerminalModel()
        {
            return BspFormFactor.GetFormFactor().ToString();
        }

        /// <summary>
        /// Slices the cached 8 bytes and joins each byte's ToHex text with the separator. With
        /// bytes b0..b7, GetMacAddress (0, 6) joins b0..b5, GetUniqueId (3, 5) joins b3..b7, and
        /// GetDefaultTerminalName (3, 3) appends b3..b5 to "ZT" with nothing between them. The
        /// native call runs only while the cache is null, so every later call reuses the first
        /// result.
        /// </summary>
        static String GetUxCoreMacAddress(int startIndex, int length, String separator)
        {
            if (uxCoreMacAddress == null)
            {
                int macHigh;
                int macLow;

                GetMACAddressUxCore(out macHigh, out macLow);

                byte[] macHighInBytes = BitConverter.GetBytes(macHigh);
                byte[] macLowInBytes = BitConverter.GetBytes(macLow);

                // Eight bytes: the four of macHigh followed by the four of macLow, each in the
                // machine's byte order as BitConverter.GetBytes gives it.
                uxCoreMacAddress = macHighInBytes.Concat(macLowInBytes).ToArray();
            }

            return String.Join(separator, uxCoreMacAddress.Skip(startIndex).Take(length).Select(b => b.ToHex()).ToArray());
        }

        
    }

    public static class BspFormFactor
    {
        static FormFactors _formFactor;

        static Size GetScreenSize()
        {
            int screenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            int screenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

            return new Size(screenWidth, screenHeight);
        }

        /// <summary>
        /// Until this runs, _formFactor keeps the enum's default value. The first factor element
        /// whose width and height equal the primary screen's size sets the form factor from its
        /// relativepath attribute. A missing attribute leaves width or height at 0 or the path
        /// empty.
        /// </summary>
        public static void UploadFormFactor()
        {
            int screenWidth = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
            int screenHeight = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;

            String formFactorFile = Path.Combine(ConstantValues.Cvd.DIR_DEV_RESOURCES, "FormFactors.xml");
            XmlTextReader metadataFileReader = new XmlTextReader(formFactorFile);

            try
            {    
                // reads all of the white space without using the normalization property
                metadataFileReader.WhitespaceHandling = WhitespaceHandling.None;

                while (metadataFileReader.Read())
                {
                    if (metadataFileReader.NodeType == XmlNodeType.Element && metadataFileReader.Name == "factor")
                    {
                        int width = 0;
                        int height = 0;
                        String relativePath = String.Empty;

                        if (metadataFileReader.MoveToAttribute("width"))
                        {
                            width = metadataFileReader.ReadContentAsInt();
                        }

                        if (metadataFileReader.MoveToAttribute("height"))
                        {
                            height = metadataFileReader.ReadContentAsInt();
                        }

                        if (metadataFileReader.MoveToAttribute("relativepath"))
                        {
                            relativePath = metadataFileReader.ReadContentAsString();
                        }

                        // Returning here still runs the finally block, so the reader is closed on
                        // a match as well.
                        if (screenWidth == width && screenHeight == height)
                        {
                            _formFactor = (FormFactors)EnumHelper.GetEnumFromString(typeof(FormFactors), relativePath);
                            return;
                        }
                    }
                }

                // Reached when no factor element matched the screen size.
                _formFactor = FormFactors.Unknown;
            }
            catch (Exception ex)
            {
                // Set before rethrowing, so a failed load never leaves an earlier result in place.
                _formFactor = FormFactors.Unknown;
                throw ex;
            }
            finally
            {
                metadataFileReader.Close();
            }
        }

        public static FormFactors GetFormFactor()
        {
            return _formFactor;
        }

        public static String GetResourcesRelativePath()
        {
            // Unknown, whether from no match or from a failed load, means no resource folder;
            // otherwise the enum name itself is the relative path.
            if (_formFactor == FormFactors.Unknown)
            {
                throw new Exception("Unknown form factor. Resources not available");
            }
            else
            {
                return _formFactor.ToString();
            }
        }
    }
}
