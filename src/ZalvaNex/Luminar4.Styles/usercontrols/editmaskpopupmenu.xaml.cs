/*
 * Drives a mask toggle button with a dropdown menu for one layout, keeping the toggle state, the
 * popup and the app-wide mask navigation in step. A change to IsBrushButtonChecked runs
 * UpdateState, which opens the menu, re-enters the current mask mode, or returns to the main view.
 * Navigation and layout-change events from the event aggregator go the other way, through
 * UpdateStateOnNavigation, which recomputes whether this layout is the active mask target and sets
 * the toggle to match. The shared _changeBrushButtonCheckedByNavigation flag tells UpdateState
 * which of the two paths caused a toggle change, so syncing from navigation never starts a new
 * navigation.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Prism.Commands;
using Prism.Events;
using Common.Core.Events.DocumentEvents;
using Common.Core.Interfaces;
using Common.Infrastructure.Enums;
using Common.Infrastructure.Events.Navigation;
using Common.Infrastructure.Logics;
using Common.Infrastructure.MenuItems;
using Common.MVVM.DataModels;
using Common.MVVM.DataModels.Abstract;
using Common.Localizer.Helpers;

namespace Luminar4.Styles.UserControls
{
	public partial class EditMaskPopupMenu
	{
		/// <summary>
		/// Captured before Init runs, because Init subscribes through it.
		/// </summary>
		private readonly IEventAggregator _eventAggregator;
		/// <summary>
		/// Set only when UpdateStateOnNavigation is about to change IsBrushButtonChecked, and
		/// cleared by the UpdateState call that this change triggers.
		/// </summary>
		private bool _changeBrushButtonCheckedByNavigation;
		/// <summary>
		/// The last layout reported by CurrentLayoutChanged. It stays null until the first event,
		/// and while it is null UpdateStateOnNavigation treats this control as not selected.
		/// </summary>
		private ILayout _selectedLayout;

		public static readonly DependencyProperty ChangeSelectCommandProperty = DependencyProperty.Register("ChangeSelectCommand", typeof(DelegateCommand<object>), typeof(EditMaskPopupMenu));
		public static readonly DependencyProperty IsBrushButtonEnableProperty = DependencyProperty.Register("IsBrushButtonEnable", typeof(bool), typeof(EditMaskPopupMenu), new PropertyMetadata(true));
		public static readonly DependencyProperty IsButtonVisibleProperty = DependencyProperty.Register("IsButtonVisible", typeof(bool), typeof(EditMaskPopupMenu), new PropertyMetadata(true));
		/// <summary>
		/// Identifies the layout this control belongs to; each change re-runs
		/// UpdateStateOnNavigation against the selected layout.
		/// </summary>
		public static readonly DependencyProperty IdLayoutProperty = DependencyProperty.Register("IdLayout", typeof(uint), typeof(EditMaskPopupMenu), new PropertyMetadata(0u, OnLayoutIdChanged));
		public static readonly DependencyProperty IsModeSelectedProperty = DependencyProperty.Register("IsModeSelected", typeof(bool), typeof(EditMaskPopupMenu), new PropertyMetadata(false));
		/// <summary>
		/// The default collection is a single instance shared by every control that has not
		/// assigned its own; InitPopupMenuList replaces it with a freshly built list.
		/// </summary>
		public static readonly DependencyProperty PopupMenuListProperty = DependencyProperty.Register("PopupMenuList", typeof(ObservableCollection<ICommonMenuItem>), typeof(EditMaskPopupMenu), new PropertyMetadata(new ObservableCollection<ICommonMenuItem>()));
		/// <summary>
		/// Closing the popup resets the toggle to IsModeSelected. Dismissing the menu without a
		/// choice therefore unchecks the button, unless this layout is already the active mask
		/// target.
		/// </summary>
		public static readonly DependencyProperty IsPopupOpenProperty = DependencyProperty.Register("IsPopupOpen", typeof(bool), typeof(EditMaskPopupMenu), new PropertyMetadata(false, OnIsPopupOpenChanged));
		/// <summary>
		/// Registered privately but exposed through a public CLR property; its default is false,
		/// and every change goes through UpdateState.
		/// </summary>
		private static readonly DependencyProperty IsBrushButtonCheckedProperty = DependencyProperty.Register("IsBrushButtonChecked", typeof (bool), typeof (EditMaskPopupMenu), new PropertyMetadata(OnIsBrushButtonCheckedChanged));

		public EditMaskPopupMenu()
		{
			_eventAggregator = EventContainer.EventInstance.EventAggregator;

			// InitializeComponent must run before the name-scope call, because it creates
			// contextMenu.
			InitializeComponent();
			Init();

			// A context menu sits outside the control's visual tree. Sharing the control's name
			// scope lets ElementName bindings inside the menu find this control's named elements.
			NameScope.SetNameScope(contextMenu, NameScope.GetNameScope(this));
		}

		public DelegateCommand<object> ChangeSelectCommand
		{
			get { return (DelegateCommand<object>)GetValue(ChangeSelectCommandProperty); }
			set { SetValue(ChangeSelectCommandProperty, value); }
		}

		public bool IsModeSelected
		{
			get { return (bool)GetValue(IsModeSelectedProperty); }
			set { SetValue(IsModeSelectedProperty, value); }
		}

		public uint IdLayout
		{
			get { return (uint)GetValue(IdLayoutProperty); }
			set { SetValue(IdLayoutProperty, value); }
		}

		public bool IsButtonVisible
		{
			get { return (bool)GetValue(IsButtonVisibleProperty); }
			set { SetValue(IsButtonVisibleProperty, value); }
		}

		public bool IsBrushButtonEnable
		{
			get { return (bool)GetValue(IsBrushButtonEnableProperty); }
			set { SetValue(IsBrushButtonEnableProperty, value); }
		}

		public bool IsPopupOpen
		{
			get { return (bool)GetValue(IsPopupOpenProperty); }
			set { SetValue(IsPopupOpenProperty, value); }
		}

		public bool IsBrushButtonChecked
		{
			get { return (bool) GetValue(IsBrushButtonCheckedProperty); }
			set { SetValue(IsBrushButtonCheckedProperty, value); }
		}

		public ObservableCollection<ICommonMenuItem> PopupMenuList
		{
			get { return (ObservableCollection<ICommonMenuItem>)GetValue(PopupMenuListProperty); }
			set { SetValue(PopupMenuListProperty, value); }
		}

		private static void OnLayoutIdChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var control = sender as EditMaskPopupMenu;
			control?.UpdateStateOnNavigation();
		}

		private static void OnIsPopupOpenChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var control = sender as EditMaskPopupMenu;
			// Reacts only to closing; opening the popup is left to UpdateState.
			if (control != null && !control.IsPopupOpen)
			{
				control.SetIsBrushButtonChecked(control.IsModeSelected);
			}
		}

		private static void OnIsBrushButtonCheckedChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
		{
			var control = sender as EditMaskPopupMenu;
			control?.UpdateState();
		}

		/// <summary>
		/// Decides what a toggle change means. For example, checking the button while
		/// MaskModesManager is already in mask mode selects this layout and re-enters the current
		/// mode. Checking it outside mask mode opens the menu so that a mode can be chosen.
		/// </summary>
		private void UpdateState()
		{
			// A change made by UpdateStateOnNavigation only closes the popup; running the branches
			// below would navigate again in response to a navigation.
			if (_changeBrushButtonCheckedByNavigation)
			{
				_changeBrushButtonCheckedByNavigation = false;
				SetIsPopupOpen(false);
				return;
			}

			if (!IsBrushButtonChecked)
			{
				SetIsPopupOpen(false);

				// Unchecking navigates back to the main view only when this layout is the active
				// mask target; otherwise it just closes the menu.
				if (IsModeSelected && IsMaskMode())
				{
					NavigationManager.Instance.NavigateToModule(NavigationToViewEnum.MainView);
				}
			}
			else
			{
				if (IsMaskMode())
				{
					ChangeSelect(DataContext);
				}
				else
				{
					SetIsPopupOpen(true);
				}
			}
		}

		/// <summary>
		/// Like the two setters below, this writes only on a real change, so no change callback
		/// fires for an unchanged value.
		/// </summary>
		private void SetIsPopupOpen(bool isPopupOpen)
		{
			if (IsPopupOpen != isPopupOpen)
			{
				SetValue(IsPopupOpenProperty, isPopupOpen);
			}
		}

		private void SetIsModeSelected(bool isModeSelected)
		{
			if (IsModeSelected != isModeSelected)
			{
				SetValue(IsModeSelectedProperty, isModeSelected);
			}
		}

		private void SetIsBrushButtonChecked(bool isChecked)
		{
			if (IsBrushButtonChecked != isChecked)
			{
				SetValue(IsBrushButtonCheckedProperty, isChecked);
			}
		}

		/// <summary>
		/// Recomputes selection from shared state after a navigation, a layout change or an
		/// IdLayout change.
		/// </summary>
		private void UpdateStateOnNavigation()
		{
			// True only when a layout is selected, its ID equals IdLayout and the app is in mask
			// mode; when _selectedLayout is null, the lifted comparison is false.
			var brushOrMaskModeSelected = _selectedLayout?.ID == IdLayout && IsMaskMode();

			// Example: IdLayout is 3, the selected layout's ID is 3, mask mode is on and the
			// button is unchecked. The flag is set and the button becomes checked. UpdateState
			// then sees the flag, clears it and only closes the popup.
			if (IsBrushButtonChecked != brushOrMaskModeSelected)
			{
				_changeBrushButtonCheckedByNavigation = true;
			}

			SetIsModeSelected(brushOrMaskModeSelected);
			SetIsBrushButtonChecked(brushOrMaskModeSelected);

			// Entering the selected state closes the menu, even when the toggle value did not
			// change.
			if (brushOrMaskModeSelected)
			{
				SetIsPopupOpen(false);
			}
		}

		private void Init()
		{
			// Both handlers run on the UI thread, where the dependency property writes they cause
			// must happen. The final false makes Prism hold a weak reference, so the aggregator
			// does not keep this control alive.
			_eventAggregator.GetEvent<NavigationToModuleEvent>().Subscribe(OnNavigationToModuleEvent, ThreadOption.UIThread, false);
			_eventAggregator.GetEvent<CurrentLayoutChanged>().Subscribe(OnCurrentLayoutChanged, ThreadOption.UIThread, false);
		}

		/// <summary>
		/// Rebuilds the menu each time it runs. It assigns a new list instead of appending, so
		/// running it again does not duplicate items.
		/// </summary>
		private void OnLoaded(object sender, RoutedEventArgs e)
		{
			InitPopupMenuList();
		}

		private void OnNavigationToModuleEvent(NavigationToViewEnum mode)
		{
			UpdateStateOnNavigation();
		}

		private void OnCurrentLayoutChanged(ILayout layout)
		{
			// Repeated reports of the same layout instance are ignored, so only an actual change
			// triggers a resync.
			if (!ReferenceEquals(_selectedLayout, layout))
			{
				_selectedLayout = layout;
				UpdateStateOnNavigation();
			}
		}

		private void InitPopupMenuList()
		{
			PopupMenuList = new ObservableCollection<ICommonMenuItem>();
            // Brush is always offered. The radial, gradient and luminosity entries each depend on
            // their own permission, and the separator is added only together with the luminosity
            // entry.
            PopupMenuList.Add(new MenuSelectableItem
            {
                Name = "Brush".Translate(),
                Command = new DelegateCommand<object>(Brush),
                ImageWidth = 15,
                ImageHeight = 13,
                Image = new BitmapImage(new Uri("pack://application:,,,/Common.UserControls;component/Resources/brush@2x.png", UriKind.Absolute)),
            });
			
			if (ApplicationHelper.IsEnabled(PermissionEnum.RadialMask))
            {
				PopupMenuList.Add(new MenuSelectableItem
				{
					Name = "Radial Mask".Translate(),
					Command = new DelegateCommand<object>(Radial),
					ImageWidth = 15,
					ImageHeight = 15,
					Image = new BitmapImage(new Uri("pack://application:,,,/Common.UserControls;component/Resources/radial@2x.png", UriKind.Absolute)),
				});
			}
			
			if (ApplicationHelper.IsEnabled(PermissionEnum.GradientMask))
            {
				PopupMenuList.Add(new MenuSelectableItem
				{
					Name = "Gradient Mask".Translate(),
					Command = new DelegateCommand<object>(Gradient),
					ImageWidth = 15,
					ImageHeight = 13,
					Image = new BitmapImage(new Uri("pack://application:,,,/Common.UserControls;component/Resources/gradient@2x.png", UriKind.Absolute)),
				});
			}

			if (ApplicationHelper.IsEnabled(PermissionEnum.LuminosityMask))
            {
				PopupMenuList.Add(new MenuSeparator());

				PopupMenuList.Add(new MenuSelectableItem
				{
					Name = "Luminosity Mask".Translate(),
					Command = new DelegateCommand<object>(Luminosity),
					ImageWidth = 15,
					ImageHeight = 15,
					Image = new BitmapImage(new Uri("pack://application:,,,/Common.Styles;component/Resources/luminosity@2x.png", UriKind.Absolute)),
				});
			}
		}

		/// <summary>
		/// Each menu command first runs ChangeSelectCommand with the DataContext, ignoring its own
		/// parameter, and then switches mode.
		/// </summary>
		private void Brush(object parameter)
		{
			ChangeSelectCommand?.Execute(DataContext);
			MaskModesManager.Instance.NavigateToMode(NavigationToViewEnum.Brush);
		}
		private void Gradient(object parameter)
		{
			ChangeSelectCommand?.Execute(DataContext);
			MaskModesManager.Instance.NavigateToMode(NavigationToViewEnum.Gradient);
		}

		private void Radial(object parameter)
		{
			ChangeSelectCommand?.Execute(DataContext);
			MaskModesManager.Instance.NavigateToMode(NavigationToViewEnum.Radial);
		}

		/// <summary>
		/// Unlike the other entries, this one applies a luminosity mask to this control's layout by
		/// IdLayout instead of navigating to a mode.
		/// </summary>
		private void Luminosity(object parameter)
		{
			ChangeSelectCommand?.Execute(DataContext);
			MaskModesManager.Instance.SetLuminosityMask(IdLayout);
		}

		/// <summary>
		/// Used when the button is checked while in mask mode; it re-enters whichever mode
		/// MaskModesManager reports as current.
		/// </summary>
		private void ChangeSelect(object parameter)
		{
			ChangeSelectCommand?.Execute(DataContext);
			MaskModesManager.Instance.NavigateToActualMode();
		}

		private static bool IsMaskMode()
		{
			return MaskModesManager.Instance.IsMaskMode();
		}
	}
}
