using System.Collections.Generic;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    /// <summary>
    /// One filter toggle of a search filter bar: the value it toggles (an enum value, an
    /// EnumToggleValueGlyphModel or an id), whether it is shown, and triggers for its icon view.
    /// </summary>
    public class SearchToggle : BindableObject
    {
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.Create(nameof(IsEnabled), typeof(bool), typeof(SearchToggle), true);

        public object Toggle { get; set; }

        public bool IsEnabled
        {
            get => (bool)GetValue(IsEnabledProperty);
            set => SetValue(IsEnabledProperty, value);
        }

        public IList<TriggerBase> Triggers { get; } = new List<TriggerBase>();
    }
}
