/*
 * Holds the module last navigated to and announces each navigation, repeats included, on the
 * shared aggregator.
 */
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events.Navigation;
using Common.MVVM.DataModels;

namespace Common.Infrastructure.Logics
{
	public class NavigationManager
	{
		public static NavigationManager Instance { get; } = new NavigationManager();

		public NavigationToViewEnum CurrentModule { get; private set; }

		public void NavigateToModule(NavigationToViewEnum module)
		{
			// Set before publishing so subscribers read the new module.
			CurrentModule = module;
			EventContainer.EventInstance.EventAggregator.GetEvent<NavigationToModuleEvent>().Publish(module);
		}
	}
}
