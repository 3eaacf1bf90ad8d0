/*
 * Numbers APDU exchange outcomes from 0 to 8, with OK as zero and communication errors next.
 */
namespace CommonUtilities.SmartCard
{
	using System.Windows.Forms;

	public enum APDU_RESULT
	{
		//OK 0x00
		OK = 0x00,
		
		COM_TIMEOUT = 0x01,
		COM_ERROR = 0x02,
		CARD_NOT_PRESENT = 0x03,

		APDU_WARNING = 0x04, 
		APDU_EXEC_ERROR = 0x05,
		APDU_CHECK_ERROR = 0x06, 
		APDU_UNKNOWN = 0x07, 

		RESPONSE_FAILURE = 0x08,
	}
}
