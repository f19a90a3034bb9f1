/*
 * Builds a horizontal notification banner with an icon, a message and a close glyph, colored by a
 * style string. Tapping the banner or calling StartRemoveTimer leads to Close, which fades the
 * banner, removes it from the given parent layout and hides that layout once it has no children
 * left. The _isActive flag makes the closing steps run at most once.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Shared.Core.Themes.Font;

namespace Shared.Core.Views
{
    public class ToastNotificationView : StackLayout
    {
        /// <summary>
        /// Layout that Close removes this banner from; when null, Close only marks the banner
        /// inactive.
        /// </summary>
        StackLayout _parentLayout;
        /// <summary>
        /// Stays true until the first Close call, so later taps or timers do nothing.
        /// </summary>
        bool _isActive = true;

        public ToastNotificationView(StackLayout parentLayout, string style, string message)
        {
            Orientation = StackOrientation.Horizontal;
            HorizontalOptions = LayoutOptions.Fill;
            VerticalOptions = LayoutOptions.Start;
            Spacing = 5;

            _parentLayout = parentLayout;
            var bgColor = (Color)Application.Current.Resources["UrgentColor"];

            var icon = IconFont.CircleAlert;
            var iconColor = (Color)Application.Current.Resources["LightNeutralColor"];

            // Matching ignores case; a null or unrecognized style keeps the urgent color and icon
            // set above.
            switch(style?.ToLower())
            {
                case "urgent":
                    bgColor = (Color)Application.Current.Resources["UrgentColor"];
                    icon = IconFont.CircleAlert;
                    break;
                case "warn":
                    bgColor = (Color)Application.Current.Resources["WarningColor"];
                    icon = char.ConvertFromUtf32(0xE90F);
                    break;
                case "info":
                    bgColor = (Color)Application.Current.Resources["SuccessColor"];
                    icon = char.ConvertFromUtf32(0xE928);
                    break;
            }

            var iconStyle = App.GetStyle("IconFontLabel");
            BackgroundColor = bgColor;
            var iconLabel = new Label
            {
                Text = icon,
                FontSize = 22,
                TextColor = iconColor,
                Opacity = 1,
                HorizontalOptions = LayoutOptions.Start,
                Style = iconStyle,
                MinimumWidthRequest = 35,
                WidthRequest = 35,
                VerticalOptions = LayoutOptions.Center
            };

            var textLabel = new Label
            {
                Text = message,
                FontSize = 16,
                TextColor = iconColor,
                Opacity = 1,
                HorizontalOptions = LayoutOptions.StartAndExpand,
                VerticalOptions = LayoutOptions.Center
            };

            var closeLabel = new Label
            {
                Text = IconFont.Close,
                FontSize = 18,
                TextColor = iconColor,
                Opacity = 1,
                HorizontalOptions = LayoutOptions.End,
                Style = iconStyle,
                MinimumWidthRequest = 35,
                WidthRequest = 35,
                VerticalOptions = LayoutOptions.Center
            };

            Children.Add(iconLabel);
            Children.Add(textLabel);
            Children.Add(closeLabel);

            // The recognizer is on the whole banner, so a tap anywhere, not just on the close
            // glyph, closes it.
            var tapGesture = new TapGestureRecognizer();
            tapGesture.Tapped += (s, e) =>
            {
                Close();
            };

            GestureRecognizers.Add(tapGesture);
        }

        /// <summary>
        /// Because this is async void, callers cannot await it; if a tap closes the banner during
        /// the delay, the later Close call returns at once.
        /// </summary>
        public async void StartRemoveTimer(int delayMS)
        {
            if (!_isActive) return;
            await Task.Delay(delayMS);
            Close();
        }

        public async void Close()
        {
            if (!_isActive) return;
            // The flag is cleared before any await, so a second call during the fade returns
            // early.
            _isActive = false;

            if (_parentLayout == null)
                return;

            // Removal waits at most about 250 ms, so the banner may leave the layout before its
            // 300 ms fade ends.
            await Task.WhenAny(this.FadeTo(0, 300), Task.Delay(250));
            _parentLayout.Children.Remove(this);
            // Hiding the emptied parent stops it from taking up space.
            if(_parentLayout.Children.Count == 0)
            {
                _parentLayout.IsVisible = false;
            }
        }
    }
}
