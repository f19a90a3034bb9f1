/*
 * A key/label return reason with a SecCodeType string.
 */
namespace Shared.Core.Models
{
    public class ReturnReason : KeyLabelModel
    {
        public string SecCodeType { get; set; }
    }
}
