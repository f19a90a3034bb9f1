/*
 * Narrows the issued items list to a single batch. The constructor marks it as a batch list.
 * Assigning Batch points the search filter at that batch's key and at all individual item types,
 * then raises the property change.
 */
using Autofac;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Xamarin.Forms;

namespace Shared.Core.ViewModels
{
	public class PosPayIssuedItemsBatchViewModel : PosPayIssuedItemsViewModel
	{
		private PosPayIssuedItemBatch _batch;

		public PosPayIssuedItemBatch Batch
		{
			get
			{
				return _batch;
			}
			set
			{
                _batch = value;

                // A null batch sets a null BatchKey on the filter.
                SearchModel.Filter.BatchKey = _batch?.Key;

                SearchModel.Filter.ItemTypes = PosPayIssuedItemSummaryTypeEnum.AllIndividual;

				OnPropertyChanged(nameof(Batch));
			}
		}

		public PosPayIssuedItemsBatchViewModel(IPosPayIssuedItemsSummaryService issuedItemsSummaryService, IPosPayIssuedItemsService issuedItemsService, IPosPayService posPayService, IDeviceHelper deviceHelper) : base(issuedItemsSummaryService, issuedItemsService, posPayService, deviceHelper)
		{
			IsBatchList = true;
		}
	}
}
