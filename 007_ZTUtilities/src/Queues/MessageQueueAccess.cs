/*
 * Distinguishes read access from write access for message queues.
 */
namespace ZTUtilities.Queues
{
	public enum MessageQueueAccess
	{
		Read,
		Write
	};
}
