/*
 * A company identified by an Id string with a Name.
 */
namespace Shared.Core.Models
{
    public class Company : BaseModel
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
