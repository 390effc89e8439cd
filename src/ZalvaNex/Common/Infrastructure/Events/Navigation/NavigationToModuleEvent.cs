/*
 * Event published with the module NavigationManager has just navigated to.
 */
using Common.Infrastructure.Enums;
using Prism.Events;

namespace Common.Infrastructure.Events.Navigation
{
	public class NavigationToModuleEvent : PubSubEvent<NavigationToViewEnum>
	{
	}
}
