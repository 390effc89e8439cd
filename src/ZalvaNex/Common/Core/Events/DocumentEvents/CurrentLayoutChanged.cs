/*
 * Event published with an ILayout payload when the selected layout changes.
 */
using Common.Core.Interfaces;
using Prism.Events;

namespace Common.Core.Events.DocumentEvents
{
	public class CurrentLayoutChanged : PubSubEvent<ILayout>
	{
	}
}
