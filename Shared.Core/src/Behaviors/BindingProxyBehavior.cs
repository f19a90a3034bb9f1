using Xamarin.Forms;

namespace Shared.Core.Behaviors
{
    /// <summary>
    /// Exposes the binding context of the view it is attached to as Data, so elements bound to
    /// another source can still reach the view's own item.
    /// </summary>
    public class BindingProxyBehavior : Behavior<View>
    {
        public static readonly BindableProperty DataProperty = BindableProperty.Create(nameof(Data), typeof(object), typeof(BindingProxyBehavior), null);

        public object Data
        {
            get => GetValue(DataProperty);
            set => SetValue(DataProperty, value);
        }

        protected override void OnAttachedTo(View bindable)
        {
            base.OnAttachedTo(bindable);
            bindable.BindingContextChanged += OnBindingContextChanged;
            Data = bindable.BindingContext;
        }

        protected override void OnDetachingFrom(View bindable)
        {
            bindable.BindingContextChanged -= OnBindingContextChanged;
            base.OnDetachingFrom(bindable);
        }

        void OnBindingContextChanged(object sender, System.EventArgs e)
        {
            Data = ((View)sender).BindingContext;
        }
    }
}
