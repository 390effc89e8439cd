// Stand-in for Prism's EventBase (Prism is not served here).
using System.Threading;

namespace Prism.Events
{
	public abstract class EventBase
	{
		public SynchronizationContext SynchronizationContext { get; set; }
	}
}
