/*
 * Declares the handler signature for dial status changes, which passes the sender, a
 * RasConnectionStatus and a RasResult, together with that status enum.
 */
namespace CommonUtilities.RAS
{
	#region Using Directives

	using System.Windows.Forms;
	using Microsoft.Win32;

	#endregion

	public delegate void DialConnectionStatusChangedEventHandler(
        object sender, RasConnectionStatus status, RasResult result);

	public enum RasConnectionStatus : int
	{
		OpenPort = 0,
		PortOpened = 1,
		ConnectDevice = 2,
		DeviceConnected = 3,
		AllDevicesConnected = 4,
		Authenticate = 5,
		AuthNotify = 6,
		AuthRetry = 7,
		AuthCallback = 8,
		AuthChangePassword = 9,
		AuthProject = 10,
		AuthLinkSpeed = 11,
		AuthAck = 12,
		ReAuthenticate = 13,
		Authenticated = 14,
		PrepareForCallback = 15,
		WaitForModemReset = 16,
		WaitForCallback = 17,
		Projected = 18,
		/// <summary>
		/// Values from 4096 sit apart from the sequential steps 0 to 18, and Connected and
		/// Disconnected begin at 8192.
		/// </summary>
		Interactive = 4096, 
		RetryAuthentication = 4097,
		CallbackSetByCaller = 4098,
		PasswordExpired = 4099,
		Connected = 8192, 
		Disconnected = 8193 
	}
}
