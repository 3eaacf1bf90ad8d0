/*
 * Declares COM interop types for a native imaging API and draws images through it onto a Graphics
 * device. These types are a factory, image, bitmap and stream interfaces, and the structs and
 * enums they pass. CreateFactory instantiates the COM class behind IImagingFactory, and
 * InterfacedImages uses that factory to turn files into IImage objects. The DrawAlphaImage
 * overloads draw such an IImage on the device context borrowed from the Graphics with GetHdc. For
 * a stored image missing from the InterfacedImages cache, the first overload instead draws the
 * FormFactor bitmap with GDI+.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using ZTGraphicLib.GraphicsObjects;

namespace ZTGraphicLib.Controls.AlphaBlend
{
    /// <summary>
    /// Helper class used to center alpha blend/transparent images on a
    /// graphics device
    /// </summary>
    public class AlphaBlendHelper
    {
        /// <summary>
        /// Sequential layout marshals fields in declaration order, so their order and types must
        /// match the native structure byte for byte; the four GuidPart uints take the first 16
        /// bytes, before pixelFormat.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct ImageInfo
        {
            public uint GuidPart1, GuidPart2, GuidPart3, GuidPart4;
            public PixelFormatID pixelFormat;
            public uint Width;
            public uint Height;
            public uint TileWidth;
            public uint TileHeight;
            public double Xdpi;
            public double Ydpi;
            public uint Flags;
        }

        /// <summary>
        /// Each format packs an index in bits 0-7, the bits per pixel in bits 8-15 and capability
        /// flags above them; for example PixelFormat32bppARGB = 10 | 0x2000 | 0x40000 | 0x20000 |
        /// 0x200000 = 0x26200A.
        /// </summary>
        public enum PixelFormatID
        {
            PixelFormatIndexed = 0x10000, // Indexes into a palette
            PixelFormatGDI = 0x20000, // Is a GDI-supported format
            PixelFormatAlpha = 0x40000, // Has an alpha component
            PixelFormatPAlpha = 0x80000, // Pre-multiplied alpha
            PixelFormatExtended = 0x100000, // Extended color 16 bits/channel
            PixelFormatCanonical = 0x200000,
            /// <summary>
            /// Undefined and DontCare share the value 0, so a switch over this enum can list only
            /// one of them.
            /// </summary>
            PixelFormatUndefined = 0,
            PixelFormatDontCare = 0,
            PixelFormat1bppIndexed = (1 | (1 << 8) | PixelFormatIndexed | PixelFormatGDI),
            PixelFormat4bppIndexed = (2 | (4 << 8) | PixelFormatIndexed | PixelFormatGDI),
            PixelFormat8bppIndexed = (3 | (8 << 8) | PixelFormatIndexed | PixelFormatGDI),
            PixelFormat16bppRGB555 = (5 | (16 << 8) | PixelFormatGDI),
            PixelFormat16bppRGB565 = (6 | (16 << 8) | PixelFormatGDI),
            PixelFormat16bppARGB1555 = (7 | (16 << 8) | PixelFormatAlpha | PixelFormatGDI),
            PixelFormat24bppRGB = (8 | (24 << 8) | PixelFormatGDI),
            PixelFormat32bppRGB = (9 | (32 << 8) | PixelFormatGDI),
            PixelFormat32bppARGB = (10 | (32 << 8) | PixelFormatAlpha | PixelFormatGDI | PixelFormatCanonical),
            PixelFormat32bppPARGB = (11 | (32 << 8) | PixelFormatAlpha | PixelFormatPAlpha | PixelFormatGDI),
            PixelFormat48bppRGB = (12 | (48 << 8) | PixelFormatExtended),
            PixelFormat64bppARGB = (13 | (64 << 8) | PixelFormatAlpha | PixelFormatCanonical | PixelFormatExtended),
            PixelFormat64bppPARGB = (14 | (64 << 8) | PixelFormatAlpha | PixelFormatPAlpha | PixelFormatExtended),
            /// <summary>
            /// One above the highest index used (14), with no size or flag bits.
            /// </summary>
            PixelFormatMax = 15
        }

        /// <summary>
        /// Filled by LockBits: Scan0 points at the first locked row and Stride is the byte step
        /// from one row to the next.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct BitmapData
        {
            public uint Width;
            public uint Height;
            public int Stride;
            public PixelFormatID PixelFormat;
            public IntPtr Scan0;
            public IntPtr Reserved;
        }

        /// <summary>
        /// For IUnknown-based interfaces the runtime maps methods to vtable slots by declaration
        /// order, so members must keep the native order and none may be removed or moved.
        /// PreserveSig hands back the HRESULT as a uint instead of throwing, so 0 means success and
        /// the caller has to check it.
        /// </summary>
        [ComVisible(true),
        ComImport,
        Guid("327ABDAA-072B-11D3-9D7B-0000F81EF32E"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IBitmapImage
        {
            [PreserveSig]
            uint GetSize(out Size size);

            [PreserveSig]
            uint GetPixelFormatID(out PixelFormatID pixelFormat);

            [PreserveSig]
            uint LockBits(ref Rectangle rect, UInt32 flags, PixelFormatID pixelFormat, out BitmapData lockedBitmapData);

            [PreserveSig]
            uint UnlockBits(ref BitmapData lockedBitmapData);
            [PreserveSig]
            uint GetPalette();

            [PreserveSig]
            uint SetPalette();
        }

        /// <summary>
        /// These methods lack PreserveSig, so a failing HRESULT is raised as a COMException rather
        /// than returned.
        /// </summary>
        [ComVisible(true),
        ComImport,
        Guid("0000000c-0000-0000-C000-000000000046"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IStream
        {
            //
            // For Read method, the pv is actually an out parameter.
            // Need to use UnmangedType.LPArray here, since marshalling a byte[] as an [out] yields
            // invalid IL.
            //
            void Read(
            [Out, MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
                Byte[] pv,
              int cb,
              IntPtr pcbRead);

            void Write(
            [MarshalAs(UnmanagedType.LPArray, SizeParamIndex = 1)]
                Byte[] pv,
                int cb,
                IntPtr pcbWritten);

            void Seek(
                [In]
                long dlibMove,
                int dwOrigin,
                IntPtr plibNewPosition);

            void SetSize(long libNewSize);

            void CopyTo(
                IStream pstm,
                long cb,
                IntPtr pcbRead,
                IntPtr pcbWritten);

            void Commit(int grfCommitFlags);

            void Revert();

            void LockRegion(
                long libOffset,
                long cb,
                int dwLockType);

            void UnlockRegion(
                long libOffset,
                long cb,
                int dwLockType);

            void Stat();

            void Clone(out IStream ppstm);
        }

        [ComVisible(true),
        ComImport,
        Guid("327ABDA9-072B-11D3-9D7B-0000F81EF32E"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IImage
        {
            [PreserveSig]
            uint GetPhysicalDimension(out Size size);

            [PreserveSig]
            uint GetImageInfo(out ImageInfo info);

            [PreserveSig]
            uint SetImageFlags(UInt32 flags);

            /// <summary>
            /// dstRect marshals as four ints read as left, top, right, bottom, so Width and Height
            /// must hold the right and bottom edges; srcRect is a raw pointer and IntPtr.Zero
            /// passes null.
            /// </summary>
            [PreserveSig]
            uint Draw(IntPtr hdc, ref Rectangle dstRect, IntPtr srcRect);

            [PreserveSig]
            uint PushIntoSink();

            [PreserveSig]
            uint GetThumbnail(UInt32 thumbWidth, UInt32 thumbHeight, out IImage thumbImage);
        }

        /// <summary>
        /// After Default = 0 the members take implicit values 1 to 4, so Bicubic = 4; the hint is
        /// passed to CreateBitmapFromImage.
        /// </summary>
        public enum InterpolationHint
        {
            InterpolationHintDefault = 0,
            InterpolationHintNearestNeighbor,
            InterpolationHintBilinear,
            InterpolationHintAveraging,
            InterpolationHintBicubic
        }

        public enum BufferDisposalFlag
        {
            BufferDisposalFlagNone = 0,
            BufferDisposalFlagGlobalFree = 1,
            BufferDisposalFlagCoTaskMemFree = 2,
            BufferDisposalFlagUnmapView = 3
        }

        /// <summary>
        /// Interface-typed out parameters come back as runtime-callable wrappers; when a call
        /// returns a nonzero status, its out value should not be relied on.
        /// </summary>
        [ComVisible(true),
        ComImport,
        Guid("327ABDA7-072B-11D3-9D7B-0000F81EF32E"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
        public interface IImagingFactory
        {
            [PreserveSig]
            uint CreateImageFromStream(
                [In]
                IStream stream,
                [Out]
                out IImage image);

            [PreserveSig]
            uint CreateImageFromFile(
                [In]
                string filename,
                [Out]
                out IImage image);

            /// <summary>
            /// size is passed on its own because LPArray marshals the array as a bare pointer with
            /// no length.
            /// </summary>
            [PreserveSig]
            uint CreateImageFromBuffer(
                [In, MarshalAs(UnmanagedType.LPArray)]
                Byte[] buffer,
                uint size,
                BufferDisposalFlag disposalFlag,
                [Out]
                out IImage image);

            [PreserveSig]
            uint CreateNewBitmap(
                uint width,
                uint height,
                PixelFormatID pixelFormat,
                [Out]
                out IBitmapImage bitmap);

            [PreserveSig]
            uint CreateBitmapFromImage(
                [In]
                IImage image,
                uint width,
                uint height,
                PixelFormatID pixelFormat,
                InterpolationHint hints,
                [Out]
                out IBitmapImage bitmap);

            [PreserveSig]
            uint CreateBitmapFromBuffer(
                BitmapData bitmapData,
                [Out]
                out IBitmapImage bitmap);

            [PreserveSig]
            uint CreateImageDecoder();

            [PreserveSig]
            uint CreateImageEncoderToStream();

            [PreserveSig]
            uint CreateImageEncoderToFile();

            [PreserveSig]
            uint GetInstalledDecoders();

            [PreserveSig]
            uint GetInstalledEncoders();

            [PreserveSig]
            uint InstallImageCodec();

            [PreserveSig]
            uint UninstallImageCodec();
        }

        /// <summary>
        /// GetTypeFromCLSID builds a COM type from the class id, and Activator.CreateInstance
        /// creates a new instance on every call; if that class is not registered, CreateInstance
        /// throws.
        /// </summary>
        public static IImagingFactory CreateFactory()
        {
            Type factorytype = Type.GetTypeFromCLSID(new Guid("327ABDA8-072B-11D3-9D7B-0000F81EF32E"));
            // The cast queries the COM object for IImagingFactory and throws InvalidCastException
            // if it does not support it.
            return (IImagingFactory)Activator.CreateInstance(factorytype);
        }

        public static void DrawAlphaImage(Graphics gfx, ZTStoredImage img, Rectangle imgRect)
        {
            // Returns null for no_image or an image UploadInterfacedImages did not load (its
            // native imaging exists only on Windows CE): GDI+ then draws the loaded image, alpha
            // included, and nothing for no_image or an image with no file or resource. imgRect
            // holds right and bottom in Width and Height, as the native RECT does.
            IImage image = InterfacedImages.GetAlphaImage(img);
            if (image == null)
            {
                Image loaded = FormFactor.GetImage(img);
                if (loaded != null)
                    gfx.DrawImage(loaded, imgRect.X, imgRect.Y, imgRect.Width - imgRect.X, imgRect.Height - imgRect.Y);
                return;
            }
            // While the HDC is held, other drawing calls on gfx fail, so only the native Draw runs
            // between GetHdc and ReleaseHdc.
            IntPtr hdc = gfx.GetHdc();
            Rectangle r = imgRect;
            image.Draw(hdc, ref r, IntPtr.Zero);
            gfx.ReleaseHdc(hdc);
        }

        public static void DrawAlphaImage(Graphics gfx, string imagePath, Rectangle imgRect)
        {
            // The HDC is taken before the file is decoded, so the whole decode below runs while
            // gfx is locked.
            IntPtr hdc = gfx.GetHdc();
            Rectangle r = imgRect;
            // The file is decoded again on every call; a missing or unreadable file leaves image
            // null, and nothing is drawn.
            IImage image = InterfacedImages.GetAlphaImage(imagePath);
            if (image != null)
                image.Draw(hdc, ref r, IntPtr.Zero);
            gfx.ReleaseHdc(hdc);
        }
    }
}
