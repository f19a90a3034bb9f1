using Xamarin.Forms;

namespace Shared.Core.Controls
{
    /// <summary>
    /// Shades every other row of a list view: rows at odd positions get the light neutral colour.
    /// </summary>
    public class AlternatingRowsBehavior : Behavior<ListView>
    {
        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.ItemAppearing += OnItemAppearing;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            bindable.ItemAppearing -= OnItemAppearing;
            base.OnDetachingFrom(bindable);
        }

        void OnItemAppearing(object sender, ItemVisibilityEventArgs e)
        {
            var listView = (ListView)sender;
            // Grouped lists number their rows per group, so only flat lists are shaded.
            if (listView.IsGroupingEnabled || e.ItemIndex < 0)
                return;

            if (listView.TemplatedItems[e.ItemIndex] is ViewCell cell && cell.View != null)
            {
                cell.View.BackgroundColor = e.ItemIndex % 2 == 1
                    ? App.GetResourceValue("LightNeutralColor", Color.Transparent)
                    : Color.Transparent;
            }
        }
    }
}
