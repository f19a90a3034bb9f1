/*
 * Root page that nests the layout manager inside _content inside _container and covers the
 * device's safe-area insets with four coloured strips. The constructor hides the navigation bar,
 * lets the layout manager trigger ReloadSafeArea through a command, and renders once. Each reload
 * runs on the main thread. It attaches SafeAreaEffect once, adds each strip once, and sizes the
 * strips from the window safe offsets and display metrics. It then raises them above the content.
 * The bottom strip uses NegativeColor while the session is authenticated and SafeAreaColor
 * otherwise.
 */
using System;
using System.Linq;
using Shared.Core.Interfaces;
using Shared.Core.Effects;
using Xamarin.Forms;

namespace Shared.Core.Views.Common
{
	public class BaseMainLayout : ContentPage, IMainLayout
	{
		private readonly ILayoutManager _layoutManager;
		private readonly IDeviceHelper _deviceHelper;
		private readonly ISession _session;
		private readonly AbsoluteLayout _content = new AbsoluteLayout();
		private readonly AbsoluteLayout _container = new AbsoluteLayout();
		private readonly AbsoluteLayout _leftSafeArea = new AbsoluteLayout();
		private readonly AbsoluteLayout _topSafeArea = new AbsoluteLayout();
		private readonly AbsoluteLayout _rightSafeArea = new AbsoluteLayout();
		private readonly AbsoluteLayout _bottomSafeArea = new AbsoluteLayout();
		private readonly SafeAreaEffect _safeAreaEffect = new SafeAreaEffect();


		public BaseMainLayout(ISession session, ILayoutManager layoutManager, IDeviceHelper deviceHelper)
		{
			_layoutManager = layoutManager;
			_deviceHelper = deviceHelper;
			_session = session;
			NavigationPage.SetHasNavigationBar(this, false);
			// Lets the layout manager ask for the safe areas to be recomputed, for example after
			// the insets change.
			_layoutManager.ReloadSafeAreaCommand = new Command(ReloadSafeArea);
			Render();

		}

		private void Render()
		{
			// The layout manager must itself be an AbsoluteLayout. Otherwise the as cast gives
			// null and the next line throws NullReferenceException.
			var messageHost = _layoutManager as AbsoluteLayout;
			messageHost.BackgroundColor = (Color)App.GetResourceValue("BackgroundColor");
			_container.Children.Add(_content);
			// XProportional with SizeProportional makes (0,0,1,1) fill the full width and height,
			// while Y stays an absolute 0.
			AbsoluteLayout.SetLayoutBounds(_content, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(_content,
				AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
			_content.Children.Add(messageHost);
			AbsoluteLayout.SetLayoutBounds(messageHost, new Rectangle(0, 0, 1, 1));
			AbsoluteLayout.SetLayoutFlags(messageHost,
				AbsoluteLayoutFlags.XProportional | AbsoluteLayoutFlags.SizeProportional);
			Content = _container;
			BackgroundColor = (Color)App.GetResourceValue("BackgroundColor");
			_content.BackgroundColor = (Color)App.GetResourceValue("BackgroundColor");
			ReloadSafeArea();
		}

		/// <summary>
		/// For a horizontal strip, WidthProportional turns width 1 into full width and keeps the
		/// height absolute. For a vertical strip, HeightProportional does the same with the height.
		/// For example, a top offset of 44 gives a full-width strip 44 high.
		/// </summary>
		private View SetSafeArea(AbsoluteLayout layout, Rectangle bounds, bool isHorizontal = true,
			bool isBottom = false)
		{
			var backgroundSafeArea = (isBottom && _session.IsAuthenticated) ? "NegativeColor" : "SafeAreaColor";
			layout.BackgroundColor = (Color)App.GetResourceValue(backgroundSafeArea);
			layout.HorizontalOptions = LayoutOptions.FillAndExpand;
			AbsoluteLayout.SetLayoutBounds(layout, bounds);
			AbsoluteLayout.SetLayoutFlags(layout,
				isHorizontal ? AbsoluteLayoutFlags.WidthProportional : AbsoluteLayoutFlags.HeightProportional);
			return layout;
		}

		public void ReloadSafeArea()
		{
			// Queues the work on the main thread and returns at once, so it can be called from any
			// thread.
			Device.BeginInvokeOnMainThread(InternalReloadSafeArea);
		}

		private void InternalReloadSafeArea()
		{
			if (!_content.Effects.Contains(_safeAreaEffect))
			{
				_content.Effects.Add(_safeAreaEffect);
			}

			// Removing and re-adding the effects detaches and reattaches their platform handlers,
			// so they apply again around the strip changes.
			ReloadEffects();
			var safeOffset = _deviceHelper.GetWindowSafeOffsets();
			var screen = _deviceHelper.GetDisplayMetrics();
			// Each strip is added only on the first reload; later reloads only resize it and raise
			// it again.
			if (!_container.Children.Contains(_leftSafeArea))
			{
				_container.Children.Add(_leftSafeArea);
			}

			// RaiseChild moves the strip to the top of _container, so it draws above _content.
			_container.RaiseChild(SetSafeArea(_leftSafeArea, new Rectangle(0, 0, safeOffset.Left, 1), false));
			
			if (!_container.Children.Contains(_topSafeArea))
			{
				_container.Children.Add(_topSafeArea);
			}

			_container.RaiseChild(SetSafeArea(_topSafeArea, new Rectangle(0, 0, 1, safeOffset.Top)));
			
			if (!_container.Children.Contains(_rightSafeArea))
			{
				_container.Children.Add(_rightSafeArea);
			}

			// X is absolute, so it is measured from the right edge. With a width of 812 and a
			// right offset of 44, the strip starts at 768 and is 44 wide.
			_container.RaiseChild(SetSafeArea(_rightSafeArea, new Rectangle(screen.Width - safeOffset.Right, 0, safeOffset.Right, 1), false));
			
			if (!_container.Children.Contains(_bottomSafeArea))
			{
				_container.Children.Add(_bottomSafeArea);
			}
			// The bottom strip starts where the bottom inset begins. With a height of 812 and a
			// bottom offset of 34, it starts at 778 and spans the full width.
			_container.RaiseChild(SetSafeArea(_bottomSafeArea, new Rectangle(0, screen.Height - safeOffset.Bottom, 1, safeOffset.Bottom), true, true));
			ReloadEffects();
		}

		protected void ReloadEffects()
		{
			// Copying to a list first is needed because Clear empties the collection that is then
			// re-filled from the copy.
			var currentEffects = _content.Effects.ToList();
			_content.Effects.Clear();
			foreach (var effect in currentEffects)
			{
				_content.Effects.Add(effect);
			}
		}
	}
}
