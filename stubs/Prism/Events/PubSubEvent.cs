// Stand-in for Prism's PubSubEvent<TPayload> (Prism is not served here): calls every live subscriber,
// holding it weakly unless asked to keep it alive.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Prism.Events
{
	public class PubSubEvent<TPayload> : EventBase
	{
		private readonly List<Subscription> _subscriptions = new List<Subscription>();

		/// <summary>
		/// Returns nothing here, where Prism returns a SubscriptionToken for Unsubscribe.
		/// </summary>
		public void Subscribe(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
		{
			lock (_subscriptions)
			{
				_subscriptions.Add(new Subscription(action, threadOption, keepSubscriberReferenceAlive));
			}
		}

		public void Publish(TPayload payload)
		{
			Subscription[] subscriptions;
			lock (_subscriptions)
			{
				_subscriptions.RemoveAll(subscription => !subscription.IsAlive);
				subscriptions = _subscriptions.ToArray();
			}

			foreach (var subscription in subscriptions)
			{
				var action = subscription.GetAction();
				if (action == null)
				{
					continue;
				}

				// A UIThread subscriber with no SynchronizationContext runs on the publisher
				// thread here; Prism throws InvalidOperationException when such a subscription is
				// made.
				if (subscription.ThreadOption == ThreadOption.UIThread && SynchronizationContext != null)
				{
					SynchronizationContext.Post(state => action(payload), null);
				}
				else
				{
					action(payload);
				}
			}
		}

		private class Subscription
		{
			private readonly Action<TPayload> _action;
			private readonly WeakReference _target;
			private readonly MethodInfo _method;

			public Subscription(Action<TPayload> action, ThreadOption threadOption, bool keepSubscriberReferenceAlive)
			{
				ThreadOption = threadOption;
				if (keepSubscriberReferenceAlive || action.Target == null)
				{
					_action = action;
				}
				else
				{
					_target = new WeakReference(action.Target);
					_method = action.Method;
				}
			}

			public ThreadOption ThreadOption { get; }

			public bool IsAlive => _action != null || _target.IsAlive;

			public Action<TPayload> GetAction()
			{
				if (_action != null)
				{
					return _action;
				}

				var target = _target.Target;
				return target == null ? null : (Action<TPayload>)Delegate.CreateDelegate(typeof(Action<TPayload>), target, _method);
			}
		}
	}
}
