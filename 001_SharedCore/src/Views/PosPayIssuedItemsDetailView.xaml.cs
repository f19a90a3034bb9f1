using CarouselView.FormsPlugin.Abstractions;
using Shared.Core.Controls;
using Shared.Core.Converters;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;

namespace Shared.Core.Views
{
    public partial class PosPayIssuedItemsDetailView : BaseDetailCarouselView<PosPayIssuedItemsDetailViewModel>
    {
        private BaseDetailCarouselView<PosPayIssuedItemsDetailViewModel> vwPosPayIssuedItemsDetailView;
        private CarouselViewControl CarouselView;

        /// <summary>
        /// Runs before the carousel is used: InitializeComponent creates CarouselView and fills
        /// Resources, so SetCarouselView and the "IssuedItemsDataTemplateSelector" lookup depend on
        /// it.
        /// </summary>
        public PosPayIssuedItemsDetailView()
        {
            Title = "Issued Item Detail";
            InitializeComponent();
            SetCarouselView(CarouselView);
            SetDataTemplate((DataTemplateSelector)Resources["IssuedItemsDataTemplateSelector"]);
        }

        /// <summary>
        /// Both item templates must be registered before the selector that references them.
        /// </summary>
        private void InitializeComponent()
        {
            var carousel = new CarouselViewControl();

            INameScope nameScope = NameScope.GetNameScope(this) ?? new NameScope();
            NameScope.SetNameScope(this, nameScope);
            nameScope.RegisterName("vwPosPayIssuedItemsDetailView", this);
            if (StyleId == null)
            {
                StyleId = "vwPosPayIssuedItemsDetailView";
            }
            nameScope.RegisterName("CarouselView", carousel);
            if (carousel.StyleId == null)
            {
                carousel.StyleId = "CarouselView";
            }
            vwPosPayIssuedItemsDetailView = this;
            CarouselView = carousel;

            var resources = new ResourceDictionary();
            Resources = resources;
            resources.Add("PosPayIssuedItemSummaryStatusIconConverter", new PosPayIssuedItemSummaryStatusIconConverter());
            resources.Add("PosPayIssuedItemStatusIconConverter", new PosPayIssuedItemStatusIconConverter());
            resources.Add("PosPayIssuedItemProcessedStatusIconConverter", new PosPayIssuedItemProcessedStatusIconConverter());
            resources.Add("NullCoalesceConverter", new NullCoalesceConverter());
            resources.Add("ValueEqualityConverter", new ValueEqualityConverter());
            resources.Add("ValueInequalityConverter", new ValueInequalityConverter());
            resources.Add("HasValueConverter", new HasValueConverter());
            resources.Add("FirstOrDefaultConverter", new FirstOrDefaultConverter());
            resources.Add("Inverter", ((IMarkupExtension)new InverseBooleanConverter()).ProvideValue(null));
            resources.Add("HasEnumFlagConverter", new HasEnumFlagConverter());
            resources.Add("HasEnumFlagInverseConverter", new HasEnumFlagInverseConverter());
            resources.Add("TruthyAndConditionConverter", new TruthyAndConditionConverter());

            var batchIssuedItemTemplate = new DataTemplate();
            var batchIssuedItemLoader = new bh
            {
                parentValues = new object[] { batchIssuedItemTemplate, resources, this },
                root = this
            };
            ((IDataTemplate)batchIssuedItemTemplate).LoadTemplate = batchIssuedItemLoader.LoadDataTemplate;
            resources.Add("BatchIssuedItemTemplate", batchIssuedItemTemplate);

            var issuedItemTemplate = new DataTemplate();
            var issuedItemLoader = new bj
            {
                parentValues = new object[] { issuedItemTemplate, resources, this },
                root = this
            };
            ((IDataTemplate)issuedItemTemplate).LoadTemplate = issuedItemLoader.LoadDataTemplate;
            resources.Add("IssuedItemTemplate", issuedItemTemplate);

            var issuedItemsDataTemplateSelector = new IssuedItemsDataTemplateSelector();
            issuedItemsDataTemplateSelector.IssuedItemTemplate = issuedItemTemplate;
            issuedItemsDataTemplateSelector.BatchIssuedItemTemplate = batchIssuedItemTemplate;
            resources.Add("IssuedItemsDataTemplateSelector", issuedItemsDataTemplateSelector);

            Resources = resources;
            SetValue(ContentView.ContentProperty, carousel);
        }

        private sealed partial class bh
        {
            internal object[] parentValues;
            internal PosPayIssuedItemsDetailView root;
        }
    }
}
