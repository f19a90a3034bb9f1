/*
 * Creates a new issued item summary filter, exposes its Status as the Toggles set, then calls
 * Initialize once both are assigned.
 */
using Autofac;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Xamarin.Forms;
using Shared.Core.Resources;
using Shared.Core.Views;
using Shared.Core.Dtos;
using Shared.Core.Controls;
using Shared.Core.Models.Enums;

namespace Shared.Core.ViewModels
{
    public class PosPayIssuedItemsSummaryFilterViewModel : BaseSearchFilterViewModel<PosPayIssuedItemSummaryFilter>
    {
        public PosPayIssuedItemsSummaryFilterViewModel()
        {
            Model = new PosPayIssuedItemSummaryFilter();
            Toggles = Model.Status;
            Initialize();
        }
    }
}
