/*
 * Starts the example as the host application would: it grants permissions first, then builds the
 * menu and shows it as the whole content of a new 300 by 200 window.
 */
using System.Windows;
using Common.Core.Events.DocumentEvents;
using Common.Core.Interfaces;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Logics;
using Common.MVVM.DataModels;
using Luminar4.Styles.UserControls;
using Prism.Commands;

namespace Luminar4.Styles.Example
{
	// Does the host's part: grants the mask features, selects its one layer and shows the control.
	public partial class App
	{
		private void OnStartup(object sender, StartupEventArgs e)
		{
			ApplicationHelper.GrantedPermissions = new[] { PermissionEnum.RadialMask, PermissionEnum.GradientMask, PermissionEnum.LuminosityMask };

			var layout = new Layout();
			// The menu's command ignores its argument and always publishes this same layout
			// through the shared aggregator.
			var menu = new EditMaskPopupMenu
			{
				IdLayout = layout.ID,
				ChangeSelectCommand = new DelegateCommand<object>(dataContext => EventContainer.EventInstance.EventAggregator.GetEvent<CurrentLayoutChanged>().Publish(layout)),
			};

			new Window { Title = "Luminar4.Styles", Width = 300, Height = 200, Content = menu }.Show();
		}

		private class Layout : ILayout
		{
			public uint ID => 1;
		}
	}
}
