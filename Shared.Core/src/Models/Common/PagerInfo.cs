/*
 * Paging and sorting inputs: optional skip and take counts, a sort by name and direction, and a
 * detailed variant. The detailed variant adds a page number, a page size and a flag asking for
 * counts; nothing here converts one form into the other.
 */
namespace Shared.Core.Models.Common
{
	public class PagerInfo
	{
        public int? Skip { get; set; }  
        public int? Take { get; set; } 
    }

    public class PagerSort
    {
        public string Name { get; set; }
        public string Direction { get; set; }
    }

    public class DetailedPagerInfo : PagerInfo
    {
        public int Page { get; set; }
        public int PageSize { get; set; }

        public bool GetCounts { get; set; }

    }
}
