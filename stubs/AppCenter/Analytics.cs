// Stand-in for Microsoft.AppCenter.Analytics: the app only names the type when starting App
// Center. Not the real library.
namespace Microsoft.AppCenter.Analytics
{
    public static class Analytics
    {
    }
}
