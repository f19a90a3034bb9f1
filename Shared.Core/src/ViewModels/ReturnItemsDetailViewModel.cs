/*
 * Detail carousel for return items over the shared searchable base, fed by the return items
 * service, with a two-way bindable InitialData value that is null by default.
 */
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
    public class ReturnItemsDetailViewModel : BaseDetailSearchableCarouselViewModel<ReturnItem, ReturnItemFilter>
    {
        private readonly IReturnItemsService _returnItemsService;

        public static readonly BindableProperty InitialDataProperty = BindableProperty.Create(nameof(InitialData), typeof(ReturnItemsInitialData), typeof(ReturnItemsDetailViewModel), defaultValue: null, defaultBindingMode: BindingMode.TwoWay);
        public ReturnItemsInitialData InitialData
        {
            get { return (ReturnItemsInitialData)GetValue(InitialDataProperty); }
            set { SetValue(InitialDataProperty, value); }
        }

        /// <summary>
        /// The same service goes to the base class and is also kept in a field.
        /// </summary>
        public ReturnItemsDetailViewModel(IReturnItemsService returnItemsService) : base(returnItemsService)
        {
            _returnItemsService = returnItemsService;
        }
    }
}
