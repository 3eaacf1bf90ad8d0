namespace ZTUtilities.WebServiceHandling
{
	/// <summary>
	/// OK means success; KO_* are refusals before any call; EX_* are exceptions.
	/// </summary>
	public enum StatusValues
	{
		OK,
		WARN,
		KO,
		KO_OFFLINE,
		KO_NO_TARGET,
		EX,
		EX_PROTOCOL,
		EX_UNRECOVERABLE
	}
}
