using CarouselView.FormsPlugin.Abstractions;
using Shared.Core.Converters;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class PosPayDecisionItemsDetailView : BaseDetailCarouselView<PosPayDecisionItemsDetailViewModel>
    {
        private CarouselViewControl CarouselView;

        public PosPayDecisionItemsDetailView()
        {
            CanRotate = false;
            Title = "Decision Item Detail";

            InitializeComponent();
            // InitializeComponent creates and assigns CarouselView, so the base class must be
            // handed it only afterwards; calling SetCarouselView earlier would pass null.
            SetCarouselView(CarouselView);
        }

        /// <summary>
        /// Builds the view in code and registers the carousel under "CarouselView" so name-based
        /// lookups resolve it.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();
            CarouselView = new CarouselViewControl();

            var nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("CarouselView", CarouselView);
            if (CarouselView.StyleId == null)
            {
                CarouselView.StyleId = "CarouselView";
            }

            Resources = resources;
            resources.Add("NullCoalesceConverter", new NullCoalesceConverter());
            resources.Add("ListIndexConverter", new ListIndexConverter());
            resources.Add("TruthyAndConditionConverter", new TruthyAndConditionConverter());
            resources.Add("ConcatConverter", ((IMarkupExtension)new ConcatConverter()).ProvideValue(null));
            resources.Add("HasEnumFlagConverter", new HasEnumFlagConverter());
            resources.Add("HasValueConverter", new HasValueConverter());
            resources.Add("ValueEqualityConverter", new ValueEqualityConverter());
            resources.Add("ValueInequalityConverter", new ValueInequalityConverter());
            resources.Add("FirstOrDefaultConverter", new FirstOrDefaultConverter());
            resources.Add("PosPayDecisionItemStatusIconConverter", new PosPayDecisionItemStatusIconConverter());
            resources.Add("Inverter", ((IMarkupExtension)new InverseBooleanConverter()).ProvideValue(null));

            var verticalTemplate = new DataTemplate();
            var verticalLoader = new VerticalTemplateLoader
            {
                parentValues = new object[] { verticalTemplate, resources, this },
                root = this
            };
            ((IDataTemplate)verticalTemplate).LoadTemplate = verticalLoader.LoadDataTemplate;
            resources.Add("VerticalTemplate", verticalTemplate);

            var horizontalTemplate = new DataTemplate();
            var horizontalLoader = new HorizontalTemplateLoader
            {
                parentValues = new object[] { horizontalTemplate, resources, this },
                root = this
            };
            ((IDataTemplate)horizontalTemplate).LoadTemplate = horizontalLoader.LoadDataTemplate;
            resources.Add("HorizontalTemplate", horizontalTemplate);

            Padding = new Thickness(0, 20, 0, 15);
            Content = CarouselView;
        }

        private sealed partial class VerticalTemplateLoader
        {
            internal object[] parentValues;
            internal PosPayDecisionItemsDetailView root;
        }
    }
}
