/*
 * Extends the date picker with bindable font size and horizontal text alignment. Each is
 * registered as a static BindableProperty owned by this type and exposed through a property
 * wrapper that reads and writes the bindable value store.
 */
using Xamarin.Forms;

namespace Shared.Core.Controls
{
    public class BorderlessDatePicker : DatePicker
    {
        /// <summary>
        /// Defaults to 15 and binds two-way unless a binding says otherwise, so a bound source also
        /// receives values set on the control.
        /// </summary>
        public static readonly BindableProperty FontSizeProperty =
        BindableProperty.Create("FontSize",
                                typeof(double),
                                typeof(BorderlessDatePicker),
                                15d,
                                BindingMode.TwoWay);

        public double FontSize
        {
            get { return (double)GetValue(FontSizeProperty); }
            set { SetValue(FontSizeProperty, value); }
        }

        /// <summary>
        /// default(TextAlignment) is Start, the enum's zero value.
        /// </summary>
        public static readonly BindableProperty HorizontalTextAlignmentProperty =
            BindableProperty.Create("HorizontalTextAlignment",
                typeof(TextAlignment),
                typeof(BorderlessDatePicker),
                default(TextAlignment),
                BindingMode.TwoWay);

        public TextAlignment HorizontalTextAlignment
        {
            get { return (TextAlignment)GetValue(HorizontalTextAlignmentProperty); }
            set { SetValue(HorizontalTextAlignmentProperty, value); }
        }
    }
}
