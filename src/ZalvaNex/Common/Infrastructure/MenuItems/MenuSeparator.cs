/*
 * A menu item with no data, marking a divider between entries.
 */
using Common.MVVM.DataModels.Abstract;

namespace Common.Infrastructure.MenuItems
{
	public class MenuSeparator : ICommonMenuItem
	{
	}
}
