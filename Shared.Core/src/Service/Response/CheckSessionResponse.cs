/*
 * Session-check result: a CheckAfter interval and whether to show a warning.
 */
namespace Shared.Core.Service.Response
{
    public class CheckSessionResponse
    {
        public int CheckAfter { get; set; }

        public bool DisplayWarning { get; set; }
    }
}
