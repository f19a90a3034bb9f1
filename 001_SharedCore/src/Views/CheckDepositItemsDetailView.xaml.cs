using CarouselView.FormsPlugin.Abstractions;
using Shared.Core.Converters;
using Shared.Core.ViewModels;
using Shared.Core.Views.DataTemplates;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CheckDepositItemsDetailView : BaseDetailCarouselView<CheckDepositItemsDetailViewModel>
    {
        private CarouselViewControl CarouselView;

        public CheckDepositItemsDetailView()
        {
            this.Title = "Deposit Detail";

            InitializeComponent();

            // InitializeComponent must run first because it creates CarouselView; calling
            // SetCarouselView earlier would pass null.
            SetCarouselView(CarouselView);
        }

        /// <summary>
        /// Registers the converters and "VerticalTemplate" before Content is set, so bindings
        /// inside the carousel can resolve them.
        /// </summary>
        private void InitializeComponent()
        {
            CarouselView = new CarouselViewControl();

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("vwCheckDepositItemsDetailView", this);
            if (StyleId == null)
            {
                StyleId = "vwCheckDepositItemsDetailView";
            }
            nameScope.RegisterName("CarouselView", CarouselView);
            if (CarouselView.StyleId == null)
            {
                CarouselView.StyleId = "CarouselView";
            }

            var resources = new ResourceDictionary();
            Resources = resources;
            resources.Add("NullCoalesceConverter", new NullCoalesceConverter());
            resources.Add("ListIndexConverter", new ListIndexConverter());
            resources.Add("HasValueConverter", new HasValueConverter());
            resources.Add("TruthyAndConditionConverter", new TruthyAndConditionConverter());
            resources.Add("TruthyOrConditionConverter", new TruthyOrConditionConverter());
            resources.Add("FirstOrDefaultConverter", new FirstOrDefaultConverter());
            resources.Add("ConcatConverter", ((IMarkupExtension)new ConcatConverter()).ProvideValue(null));
            resources.Add("CheckDepositStatusIconConverter", new CheckDepositStatusIconConverter());
            resources.Add("Inverter", ((IMarkupExtension)new InverseBooleanConverter()).ProvideValue(null));
            resources.Add("HasEnumFlagConverter", new HasEnumFlagConverter());
            resources.Add("HasEnumFlagInverseConverter", new HasEnumFlagInverseConverter());
            resources.Add("ValueEqualityConverter", new ValueEqualityConverter());
            resources.Add("BooleanToColorConverter", new BooleanToColorConverter());

            var verticalTemplate = new DataTemplate();
            var verticalTemplateLoader = new VerticalTemplateLoader
            {
                parentValues = new object[] { verticalTemplate, resources, this },
                root = this
            };
            ((IDataTemplate)verticalTemplate).LoadTemplate = verticalTemplateLoader.LoadDataTemplate;
            resources.Add("VerticalTemplate", verticalTemplate);

            Padding = new Thickness(0, 20, 0, 15);
            Resources = resources;
            Content = CarouselView;
        }

        private sealed partial class VerticalTemplateLoader
        {
            /// <summary>
            /// Holds the template, the resource dictionary and this view, in that order.
            /// </summary>
            internal object[] parentValues;
            internal CheckDepositItemsDetailView root;
        }
    }
}
