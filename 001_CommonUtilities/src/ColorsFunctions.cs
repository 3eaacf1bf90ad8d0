/*
 * Converts between Color and hex RGB text in two forms, each with an optional leading '#': six
 * plain hex digits, or three two-digit parts separated by '-', ',' or ';'.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace CommonUtilities
{
    static class ColorsFunctions
    {
        public static Color GetColorFromRGB(String hexRGB)
        {
  			if (hexRGB.StartsWith("#"))
  				hexRGB = hexRGB.Remove(0, 1);

            if (hexRGB.Length != 6 && hexRGB.Length != 8)
                throw new FormatException("Color is not in a correct format");

            String R, G, B;
            // Eight characters means separated parts, the form GetRGBFromColor writes: "#FF-00-80"
            // loses its '#', splits into FF, 00 and 80, and gives (255, 0, 128).
            if (hexRGB.Length == 8)
            {
                string[] splitRGB = hexRGB.Split('-', ',', ';');
                R = splitRGB[0];
                G = splitRGB[1];
                B = splitRGB[2];
            }
            else
            {
                R = hexRGB.Substring(0, 2);
                G = hexRGB.Substring(2, 2);
                B = hexRGB.Substring(4, 2);
            }

            int r = int.Parse(R, NumberStyles.HexNumber);
            int g = int.Parse(G, NumberStyles.HexNumber);
            int b = int.Parse(B, NumberStyles.HexNumber);
            return Color.FromArgb(r, g, b);
        }

        public static String GetRGBFromColor(Color color)
        {
            Byte[] RGB = new Byte[3] { color.R, color.G, color.B };
            // BitConverter.ToString joins the bytes with dashes, so red 255, green 0, blue 128
            // becomes "#FF-00-80".
            return BitConverter.ToString(RGB).Insert(0, "#");
        }
    }
}
