/*
 * xUnit makes a new instance for each test, so each test subscribes its own list, yet the
 * managers, permissions and aggregator are static and keep state between tests.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events.Navigation;
using Common.Infrastructure.Logics;
using Common.Localizer.Helpers;
using Common.MVVM.DataModels;
using Prism.Events;
using Xunit;

namespace Common.Tests
{
	// The logic EditMaskPopupMenu rests on, through the application's one event aggregator.
	public class MaskLogicTests
	{
		private readonly List<NavigationToViewEnum> _shown = new List<NavigationToViewEnum>();

		public MaskLogicTests()
		{
			// Subscribed on the publisher thread, so events land in the list before Publish
			// returns; the subscriber is held weakly, through the list kept by this instance.
			EventContainer.EventInstance.EventAggregator.GetEvent<NavigationToModuleEvent>().Subscribe(_shown.Add, ThreadOption.PublisherThread, false);
		}

		[Fact]
		public void PickingAMaskModeShowsItAndLeavingItShowsItAgainOnDemand()
		{
			MaskModesManager.Instance.NavigateToMode(NavigationToViewEnum.Radial);
			Assert.True(MaskModesManager.Instance.IsMaskMode());

			NavigationManager.Instance.NavigateToModule(NavigationToViewEnum.MainView);
			Assert.False(MaskModesManager.Instance.IsMaskMode());

			MaskModesManager.Instance.NavigateToActualMode();
			Assert.True(MaskModesManager.Instance.IsMaskMode());
			// NavigateToModule leaves the remembered Radial in place, so the list reads Radial,
			// MainView, Radial.
			Assert.Equal(new[] { NavigationToViewEnum.Radial, NavigationToViewEnum.MainView, NavigationToViewEnum.Radial }, _shown.ToArray());
		}

		[Fact]
		public void LuminosityMaskMarksThatLayerOnly()
		{
			MaskModesManager.Instance.SetLuminosityMask(7);

			Assert.Contains(7u, MaskModesManager.Instance.LuminosityMaskLayoutIds);
			Assert.DoesNotContain(8u, MaskModesManager.Instance.LuminosityMaskLayoutIds);
			// Marking a layer publishes no navigation event.
			Assert.Empty(_shown);
		}

		[Fact]
		public void OnlyGrantedPermissionsAreEnabled()
		{
			// Relies on no earlier code in this run having granted RadialMask.
			Assert.False(ApplicationHelper.IsEnabled(PermissionEnum.RadialMask));

			ApplicationHelper.GrantedPermissions = new[] { PermissionEnum.RadialMask };

			Assert.True(ApplicationHelper.IsEnabled(PermissionEnum.RadialMask));
			Assert.False(ApplicationHelper.IsEnabled(PermissionEnum.LuminosityMask));
		}

		[Fact]
		public void TranslateUsesTheUiLanguageAndKeepsTextWithNoEntry()
		{
			var culture = Thread.CurrentThread.CurrentUICulture;
			Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
			try
			{
				Assert.Equal("Luminanzmaske", "Luminosity Mask".Translate());
				Assert.Equal("Layer", "Layer".Translate());
			}
			finally
			{
				// Restored in finally so other tests on this thread keep their UI language.
				Thread.CurrentThread.CurrentUICulture = culture;
			}
		}
	}
}
