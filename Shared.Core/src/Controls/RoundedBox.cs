/*
 * Adds a bindable CornerRadius, defaulting to 0.0, to a Xamarin.Forms BoxView; the property
 * wrapper reads and writes it through the bindable-property store.
 */
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    public class RoundedBox : BoxView
    {
        public static readonly BindableProperty CornerRadiusProperty = BindableProperty.Create(
            propertyName: "CornerRadius",
            returnType: typeof(double),
            declaringType: typeof(RoundedBox),
            defaultValue: 0.0);

        public double CornerRadius
        {
            get 
            { 
                // The unboxing cast matches the double returnType and 0.0 default registered
                // above.
                return (double)GetValue(CornerRadiusProperty); 
            }
            set 
            { 
                SetValue(CornerRadiusProperty, value); 
            }
        }
    }
}
