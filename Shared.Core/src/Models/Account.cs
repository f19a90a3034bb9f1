/*
 * Account list item whose FullName joins Number and Name, e.g. "1234" and "Ops" give "1234 - Ops",
 * while a blank Name gives just "1234".
 */
namespace Shared.Core.Models
{
    public class Account : BaseListItemModel
    {
        public string Name { get; set; }
        public string FullName
        {
            get { return string.Format("{0}{1}", Number, (!string.IsNullOrWhiteSpace(Name))? string.Format(" - {0}",Name): null); }
        }
        public string Number { get; set; }
        public string EndingDigits { get; set; }
        public bool IsHiddenFromUser { get; set; }
    }
}
