/*
 * Base for bindable models, giving each one an integer Id and a string Key.
 */
using Shared.Core.Models.Interfaces;

namespace Shared.Core.Models
{
    public class BaseModel : ExtendedBindableObject, IKeyedModel
    {
        public int Id { get; set; }
        public string Key { get; set; }
    }
}
