namespace ZTUtilities
{
	/// <summary>
	/// Implements possible keepalive connection status values.
	/// </summary>
	public enum ConnectionStatus
	{
		/// <summary>
		/// The values are stated explicitly, so their numbers are part of the contract.
		/// </summary>
		Unknown = 0,
		Online = 1,
		Offline = 2,
		NotRegistered = 3,
		Maintenance = 4
	}
}
