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
