/*
 * Holds the short, singular and plural names used for something.
 */
namespace Shared.Core.Models
{
    public class NameConvention
    {
        public string ShortName { get; set; }
        public string Name { get; set; }
        public string PluralName { get; set; }
    }
}
