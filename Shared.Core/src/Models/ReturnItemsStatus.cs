/*
 * Whether return items are ready, with an item count.
 */
namespace Shared.Core.Models
{
    public class ReturnItemsStatus
    {
        public bool IsReady { get; set; }
        public int ItemCount { get; set; }
    }
}
