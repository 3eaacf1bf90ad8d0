/*
 * Lists three SipType values, None, Numeric and Alphanumeric, numbered 0 to 2.
 */
namespace CommonUtilities.OS
{
	using System.Windows.Forms;

	public enum SipType
	{
		None				= 0,
		Numeric				= 1,
		Alphanumeric		= 2
	}
}
