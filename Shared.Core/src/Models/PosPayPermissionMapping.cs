/*
 * One account entry in the AchPosPayInitialData permission lists: key, name, number and a
 * hidden-from-user flag.
 */
namespace Shared.Core.Models
{
    public class PosPayPermissionMapping
    {
        public string Key { get; set; }
        public string Name { get; set; }
        public string Number { get; set; }
        public bool IsHiddenFromUser { get; set; }
    }
}
