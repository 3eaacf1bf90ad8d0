namespace CommonUtilities.SmartCard
{
	public enum ISO7816_EF_TYPE
	{
		/// <summary>
		/// UNKNOWN is 0, the default for an unset file type.
		/// </summary>
		UNKNOWN = 0,
		TRANSPARENT = 1,
		LINEAR_FIXED = 2
	}

	/// <summary>
	/// ISO 7816-4 instruction bytes
	/// </summary>
	public enum ISO7816_COMMAND : byte
	{
		SELECT = 0xA4,
		GET_CHALLENGE = 0x84,
		EXTERNAL_AUTHENTICATE = 0x82,
		READ_BINARY = 0xB0,
		UPDATE_BINARY = 0xD6,
		READ_RECORD = 0xB2,
		UPDATE_RECORD = 0xDC
	}

	/// <summary>
	/// ISO 7816-4 tags of the FCP template returned by SELECT
	/// </summary>
	public enum ISO7816_TAG : byte
	{
		FILE_CHARACTERISTICS = 0x62,
		FILE_DESCRIPTOR = 0x80,
		FILE_DESCRIPTION = 0x82,
		FILE_ID = 0x83
	}

	public interface IVeltalixWSSerializableData
	{
		void WSDeserialize(string dataDetail);
		string WSSerialize();
	}

	public interface IVeltalixCardSerializableData
	{
		bool CardDeserialize(byte[] data);
	}
}
