/*
 * One shared event aggregator for the application, built on first use; Lazy's default mode builds
 * it only once.
 */
using System;
using Prism.Events;

namespace Common.MVVM.DataModels
{
	public class EventContainer
	{
		private readonly Lazy<IEventAggregator> _eventAggregator = new Lazy<IEventAggregator>(() => new EventAggregator());

		public static EventContainer EventInstance { get; } = new EventContainer();

		public IEventAggregator EventAggregator => _eventAggregator.Value;
	}
}
