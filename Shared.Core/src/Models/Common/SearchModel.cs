/*
 * A search request that combines paging, a list of sort orders and a filter of the caller's type.
 * Paging and sort start non-null so callers can fill them in directly.
 */
using System.Collections.Generic;

namespace Shared.Core.Models.Common
{
	public class SearchModel<TEntity, TFilter> : BaseModel where TEntity : class where TFilter : class
    {
		public DetailedPagerInfo PagerInfo { get; set; } = new DetailedPagerInfo();

		public IList<PagerSort> Sort { get; set; } = new List<PagerSort>();

		public TFilter Filter { get; set; }
	}
}
