/*
 * A review message with a subject, an optional category, body text and a sign-on token.
 */
namespace Shared.Core.Models
{
    public class ReviewMessageModel
    {
        public string Subject { get; set; }
        public int? CategoryID { get; set; }
        public string Message { get; set; }
        public string SignonToken { get; set; }
    }
}
