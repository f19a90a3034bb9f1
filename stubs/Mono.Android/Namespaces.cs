// Stand-in for a Mono.Android namespace that the app head imports with `using` but takes no type from:
// not the real library. An internal anchor type makes it exist (Android.Util and Android.Views exist through
// the types in Android.Device.cs).
namespace Android.Widget { internal static class NamespaceAnchor { } }
