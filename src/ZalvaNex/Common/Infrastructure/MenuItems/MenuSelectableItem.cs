/*
 * A menu entry with a label, a command to run and an image drawn at the given size.
 */
using System.Windows.Input;
using System.Windows.Media;
using Common.MVVM.DataModels.Abstract;

namespace Common.Infrastructure.MenuItems
{
	public class MenuSelectableItem : ICommonMenuItem
	{
		public string Name { get; set; }

		public ICommand Command { get; set; }

		public double ImageWidth { get; set; }

		public double ImageHeight { get; set; }

		public ImageSource Image { get; set; }
	}
}
