using Xamarin.Forms;

namespace Shared.Core.Views
{
    public static class ViewBindingExtensions
    {
        /// <summary>
        /// Binds the property to the path on the element's binding context and returns the element,
        /// so a view can be built and bound in one initializer expression.
        /// </summary>
        public static TView Bind<TView>(this TView view, BindableProperty property, string path, IValueConverter converter = null, string stringFormat = null) where TView : BindableObject
        {
            view.SetBinding(property, new Binding(path, converter: converter, stringFormat: stringFormat));
            return view;
        }
    }
}
