/*
 * Remembers the last mask mode picked and shows it through NavigationManager, so it can be shown
 * again; it also records the layers with a luminosity mask.
 */
using System.Collections.Generic;
using Common.Infrastructure.Enums;

namespace Common.Infrastructure.Logics
{
	public class MaskModesManager
	{
		private readonly HashSet<uint> _luminosityMaskLayoutIds = new HashSet<uint>();
		/// <summary>
		/// Brush until a mode is picked, so NavigateToActualMode first shows Brush.
		/// </summary>
		private NavigationToViewEnum _actualMode = NavigationToViewEnum.Brush;

		public static MaskModesManager Instance { get; } = new MaskModesManager();

		// The layers that have a luminosity mask; the image engine that draws it is not part of this code.
		public IReadOnlyCollection<uint> LuminosityMaskLayoutIds => _luminosityMaskLayoutIds;

		public void NavigateToMode(NavigationToViewEnum mode)
		{
			_actualMode = mode;
			NavigateToActualMode();
		}

		public void NavigateToActualMode()
		{
			NavigationManager.Instance.NavigateToModule(_actualMode);
		}

		public bool IsMaskMode()
		{
			var module = NavigationManager.Instance.CurrentModule;
			// Asks NavigationManager, not the remembered mode, so this is false while MainView is
			// shown.
			return module == NavigationToViewEnum.Brush || module == NavigationToViewEnum.Radial || module == NavigationToViewEnum.Gradient;
		}

		public void SetLuminosityMask(uint layoutId)
		{
			_luminosityMaskLayoutIds.Add(layoutId);
		}
	}
}
