/*
 * Declares a single parameterless Translate method for implementing windows to provide.
 */
namespace CommonUtilities.Localization
{
	public interface ILocalizableWindow
	{
		void Translate();
	}
}
