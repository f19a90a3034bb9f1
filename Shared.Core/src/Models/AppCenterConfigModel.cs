/*
 * Holds the iOS and Android app secret strings and a log tag as one configuration object.
 */
namespace Shared.Core.Models
{
    public class AppCenterConfigModel
    {
        public string IOsAppSecret { get; set; }
        public string AndroidAppSecret { get; set; }
        public string LogTag { get; set; }
        public AppCenterConfigModel()
        {
        }
    }
}
