/*
 * Paged result shapes: PagerCount carries total item and page counts, and Pager adds the items of
 * one page, starting as an empty list.
 */
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Shared.Core.Models.Common
{
	public class Pager<TEntity> : PagerCount where TEntity : class
	{
		public IList<TEntity> Items { get; set; } = new List<TEntity>();
	}

	public class PagerCount
	{
		public int TotalCount { get; set; }
		public int TotalPages { get; set; }
	}
}
