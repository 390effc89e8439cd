// Stand-in for Prism's ThreadOption (Prism is not served here).
namespace Prism.Events
{
	/// <summary>
	/// Lacks Prism's BackgroundThread option.
	/// </summary>
	public enum ThreadOption
	{
		PublisherThread,
		UIThread
	}
}
