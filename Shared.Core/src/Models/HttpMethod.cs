/*
 * Request verbs with implicit values from Post 0 to Delete 3, so the default is Post.
 */
namespace Shared.Core.Models
{
    public enum HttpMethod
    {
        Post,
        Put,
        Get,
        Delete
    }
}
