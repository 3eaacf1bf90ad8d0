/*
 * Shows and hides the on-screen software input panel through coredll Sip calls, and reports where
 * the panel is. ShowSip picks an input method GUID from the device form factor and the requested
 * SipType, and lets SelectType switch to it only when it differs from the current one. It then
 * reads the SIPINFO block, sets the on flag, writes the block back and raises SIPShowed. HideSip
 * clears the flag through HideSip_Forced and raises SIPHidden. Bounds reads the same block to
 * build a Rectangle, and both events are static and shared by all callers.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using CommonUtilities.ConstantValues;
using CommonUtilities.BSP;

namespace CommonUtilities.OS
{
    internal class Sip
    {
        /// <summary>
        /// Declared as a class rather than a struct, so the marshaller hands the native calls a
        /// reference to one block laid out in the field order below. SipGetInfo fills that block
        /// and SipSetInfo reads it back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class SIPINFO
        {
            public int cbSize;
            public int fdwFlags;
            public RECT rcSipRect;
            public int dwImDataSize;
            public int pvImData;
            public RECT rcVisibleDesktop = new RECT();

            public SIPINFO()
            {
                // cbSize holds the unmanaged size of the whole block, including both embedded
                // RECTs, which tells the native side how much it may read or fill.
                this.cbSize = Marshal.SizeOf(this.GetType());
            }
        }

        /// <summary>
        /// Four ints in left, top, right, bottom order; the order matters because SIPINFO embeds
        /// two of these in its marshalled layout.
        /// </summary>
        private struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        /// <summary>
        /// Values written to fdwFlags and passed to SipShowIM: 0 turns the panel off and 1 turns it
        /// on.
        /// </summary>
        const int SIPF_OFF = 0x0;
        const int SIPF_ON = 0x1;

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool SipGetInfo(SIPINFO pSipInfo);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool SipSetInfo(SIPINFO pSipInfo);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool SipShowIM(int dwFlag);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool SipGetCurrentIM(out Guid id);

        [DllImport("coredll.dll", SetLastError = true)]
        private static extern bool SipSetCurrentIM(out Guid id);

        /// <summary>
        /// Input method ids parsed with new Guid(string). The first two are 32 hex digits without
        /// hyphens and the third uses the hyphenated form; that constructor accepts both. The
        /// alphanumeric id is shared by both form factors, while the numeric ids differ.
        /// </summary>
        const string GUID_SIPALPHANUMERIC = "0813FA2691DB4a0b96B5E3D836ECF567";
        const string GUID_SIPNUMERIC_ZT1 = "318CC043641E40a5B33C401AFF391AA5";
        const string GUID_SIPNUMERIC_ZT2 = "D3832B87-BBB4-409b-9CAB-680D69F0E530";   

        //
        // Summary:
        //     Occurs when SIP is showed on screen.
        public static event EventHandler SIPShowed;

        //
        // Summary:
        //     Occurs when SIP is hided from screen.
        public static event EventHandler SIPHidden;

        //
        // Summary:
        //     Gets a value indicating the bounding rectangle of the on-screen Software Input Panel.
        public static Rectangle Bounds
        {
            get
            {
                SIPINFO si = new SIPINFO();
                Sip.SipGetInfo(si);
                // Width and height come from the edge differences. For example, left 0, top 200,
                // right 240 and bottom 320 give a 240 by 120 rectangle at (0, 200).
                return new Rectangle(si.rcSipRect.left, si.rcSipRect.top, si.rcSipRect.right - si.rcSipRect.left, si.rcSipRect.bottom - si.rcSipRect.top);
            }
        }

        /// <summary>
        /// Reads the current input method and switches only when it differs, so showing the same
        /// type again does not reset the panel. After a switch the panel is turned off, and ShowSip
        /// then turns it back on through SIPINFO.
        /// </summary>
        private static void SelectType(Guid guid)
        {
            Guid currentGuid = new Guid();
            Sip.SipGetCurrentIM(out currentGuid);

            if (guid != currentGuid)
            {
                // The import declares this parameter as out, so the guid is passed by reference
                // for the native call to read.
                Sip.SipSetCurrentIM(out guid);
                Sip.SipShowIM(SIPF_OFF);
            }
        }

        //
        // Summary:
        //     Displays the software input panel. 
        /// <param name="type">Type of software input panel to show.</param>
        public static void ShowSip(SipType type)
        {
            // Only ZT1 and ZT2 are handled; on any other form factor nothing changes and SIPShowed
            // is not raised.
            switch (BspFormFactor.GetFormFactor())
            {
                case CommonUtilities.BSP.FormFactors.ZT1:
                    if (type == SipType.Numeric)
                    {
                        Guid guid = new Guid(Sip.GUID_SIPNUMERIC_ZT1);
                        Sip.SelectType(guid);
                    }
                    else if (type == SipType.Alphanumeric)
                    {
                        Guid guid = new Guid(Sip.GUID_SIPALPHANUMERIC);
                        Sip.SelectType(guid);
                    }

                    // Any type except None shows the panel. A type that matched neither branch
                    // above shows it with whatever input method is already current.
                    if (type != SipType.None)
                    {
                        SIPINFO oSi = new SIPINFO();
                        Sip.SipGetInfo(oSi);
                        // The block is read first so the other fields go back unchanged. fdwFlags
                        // itself is overwritten rather than OR-ed, so any other flag bits that
                        // were read are cleared.
                        oSi.fdwFlags = Sip.SIPF_ON;
                        Sip.SipSetInfo(oSi);

                        // Raised with a null sender because the class and its events are static.
                        if (SIPShowed != null)
                        {
                            //
                            // Fires the proper event.
                            SIPShowed(null, new EventArgs());
                        }
                    }                    
                    break;
                // Same sequence as ZT1; only the numeric input method id differs.
                case CommonUtilities.BSP.FormFactors.ZT2:
                    if (type == SipType.Numeric)
                    {
                        Guid guid = new Guid(Sip.GUID_SIPNUMERIC_ZT2);
                        Sip.SelectType(guid);
                    }
                    else if (type == SipType.Alphanumeric)
                    {
                        Guid guid = new Guid(Sip.GUID_SIPALPHANUMERIC);
                        Sip.SelectType(guid);
                    }
                    if (type != SipType.None)
                    {
                        SIPINFO oSi = new SIPINFO();
                        Sip.SipGetInfo(oSi);
                        oSi.fdwFlags = Sip.SIPF_ON;
                        Sip.SipSetInfo(oSi);

                        if (SIPShowed != null)
                        {
                            //
                            // Fires the proper event.
                            SIPShowed(null, new EventArgs());
                        }
                    }
                    break;
            }
        }

        //
        // Summary:
        //     Hides the software input panel. 
        public static void HideSip_Forced()
        {
            // Reads the block, clears the flag and writes it back, with no form-factor check and
            // no SIPHidden event.
            SIPINFO oSi = new SIPINFO();
            Sip.SipGetInfo(oSi);
            oSi.fdwFlags = Sip.SIPF_OFF;
            Sip.SipSetInfo(oSi);
        }

        public static void HideSip()
        {
            // SIPHidden is raised only on ZT1 and ZT2; other form factors get neither the hide nor
            // the event.
            switch (BspFormFactor.GetFormFactor())
            {
                case CommonUtilities.BSP.FormFactors.ZT1:
                case CommonUtilities.BSP.FormFactors.ZT2:
                    Sip.HideSip_Forced();

                    if (SIPHidden != null)
                    {
                        //
                        // Fires the proper event.
                        SIPHidden(null, new EventArgs());
                    }
                    break;
            }
        }
    }
}
