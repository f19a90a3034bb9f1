/*
 * A XAML markup extension that returns the element with the given x:Name from the object being
 * loaded, found through the root object provider. It returns null when there is no root object,
 * the root is not an Element, or no element has that name.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Shared.Core.MarkupExtensions
{
    /// <summary>
    /// Makes ElementName the content property, so the name can be given without naming the
    /// property.
    /// </summary>
    [ContentProperty(nameof(ElementName))]
    public class ElementSource : IMarkupExtension
    {
        public string ElementName { get; set; }

        public object ProvideValue(IServiceProvider serviceProvider)
        {
            if (!(serviceProvider.GetService(typeof(IRootObjectProvider)) is IRootObjectProvider rootObjectProvider))
            {
                return null;
            }

            if (!(rootObjectProvider.RootObject is Element root))
            {
                return null;
            }

            return root.FindByName<Element>(ElementName);
        }
    }
}
