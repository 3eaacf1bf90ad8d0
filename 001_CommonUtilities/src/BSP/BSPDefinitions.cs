namespace CommonUtilities.BSP
{
	/// <summary>
	/// Indicates the tag technology (RF protocol)
	/// </summary>
	public enum READER_TECHNOLOGY
	{
		/// <summary>
		/// Values are explicit and not contiguous, with 2 left undefined, so keep each number when
		/// adding entries.
		/// </summary>
		RDR_TECH_UNKNOWN		= 0,
		RDR_TECH_CLOCK_DATA		= 1,
		RDR_TECH_SERIAL_TTL		= 3
	}

	/// <summary>
	/// Indicates the BSP reader ID
	/// </summary>
	public enum READER_ID
	{
		RDR_ID_UNKNOWN			= 0,
		RDR_ID_READER1			= 1,
		RDR_ID_READER2			= 2,
		RDR_ID_READER3			= 3,
		RDR_ID_BIO_IDENTIFY		= 6,
		RDR_ID_RS232			= 9
	}

	/// <summary>
	/// Decoding applied to raw reader data; RDR_DECODE_OFF returns the data as read
	/// </summary>
	public enum READER_DECODE_TYPE
	{
		RDR_DECODE_OFF = 0,
		RDR_DECODE_CASTELSILCA_BADGE = 5,
		RDR_DECODE_ABB_BADGE = 6
	}

	/// <summary>
	/// Indicates the reader serial protocol
	/// </summary>
	public enum READER_SERIAL_PROTOCOL
	{
		READER_PROTOCOL_ASCII = 0,
		READER_PROTOCOL_CUSTOM = 3
	}

	/// <summary>
	/// La definición de la familia de producto viene del bootloader
	/// </summary>
	public enum FormFactors
	{
		/// <summary>
		/// These numbers must match the product family code the bootloader reports. Unknown is 0.
		/// </summary>
		Unknown = 0,
		ZT1 = 1,
		ZT2 = 2,
		ZTMS = 3,
		CT55 = 4,
		formTabletPortrait = 5,
	}
}//Fin del namespace BSP
