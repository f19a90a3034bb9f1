/*
 * Builds the decision item filter editor, whose toggles are bound directly to the filter's
 * Decision collection.
 */
using Shared.Core.Helpers;
using Shared.Core.Models;
using Shared.Core.Models.Enums;

namespace Shared.Core.ViewModels
{
	public class PosPayDecisionItemsFilterViewModel : BaseSearchFilterViewModel<PosPayDecisionItemFilter>
	{
		public PosPayDecisionItemsFilterViewModel()
		{
			Model = new PosPayDecisionItemFilter();
			Toggles = Model.Decision;
			Initialize();
		}
	}
}
