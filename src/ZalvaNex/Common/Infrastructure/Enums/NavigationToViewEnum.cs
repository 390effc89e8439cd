/*
 * Modules to navigate to; MainView, as value 0, is the default.
 */
namespace Common.Infrastructure.Enums
{
	public enum NavigationToViewEnum
	{
		MainView,
		Brush,
		Gradient,
		Radial
	}
}
