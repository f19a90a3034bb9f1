/*
 * A violation with a Key and a Description.
 */
namespace Shared.Core.Models
{
    public class Violation
    {
        public string Key { get; set; }
        public string Description { get; set; }
    }
}
