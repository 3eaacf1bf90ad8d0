/*
 * Lists beep kinds as uint codes, where SimpleBeep sets every bit (0xFFFFFFFF) and OK is zero.
 */
namespace CommonUtilities.OS
{
	using System.Media;

    internal enum BeepType : uint
    {
        SimpleBeep = 0xFFFFFFFF,
        OK = 0x00000000,
        Question = 0x00000020,
        Exclamation = 0x00000030,
        Asterisk = 0x00000040,
        DOS1 = 0x00000100,
        DOS2 = 0x00000200,
        HandScannerKeyDown = 0x00000300
    }
}
