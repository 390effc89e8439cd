// Stand-in for Prism's EventAggregator (Prism is not served here): one event instance per type,
// dispatching UI-thread subscribers through the SynchronizationContext current when it was made.
using System;
using System.Collections.Generic;
using System.Threading;

namespace Prism.Events
{
	public class EventAggregator : IEventAggregator
	{
		private readonly Dictionary<Type, EventBase> _events = new Dictionary<Type, EventBase>();
		private readonly SynchronizationContext _synchronizationContext = SynchronizationContext.Current;

		public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
		{
			lock (_events)
			{
				EventBase existing;
				if (!_events.TryGetValue(typeof(TEventType), out existing))
				{
					existing = new TEventType { SynchronizationContext = _synchronizationContext };
					_events.Add(typeof(TEventType), existing);
				}

				return (TEventType)existing;
			}
		}
	}
}
