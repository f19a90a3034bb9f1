/*
 * Builds a master-detail page for one issued-items batch, showing a batch view as master and
 * passing the batch to its view model.
 */
using Shared.Core.Models;
using Shared.Core.ViewModels;
using Xamarin.Forms;

namespace Shared.Core.Views
{
    public class PosPayIssuedItemsBatchMasterDetailView : PosPayIssuedItemsMasterDetailView
    {
        public PosPayIssuedItemsBatchMasterDetailView(PosPayIssuedItemBatch batch)
        {
            Master = new  PosPayIssuedItemsBatchView();
            Detail =  new  PosPayIssuedItemsDetailView();

            ((PosPayIssuedItemsBatchViewModel)Master.ViewModel).Batch = batch;
        }
    }
}
