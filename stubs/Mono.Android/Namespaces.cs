// Stand-in for Mono.Android namespaces that the app head imports with `using` but takes no type from:
// not the real library. An internal anchor type makes each namespace exist.
namespace Android.Util { internal static class NamespaceAnchor { } }
namespace Android.Views { internal static class NamespaceAnchor { } }
namespace Android.Widget { internal static class NamespaceAnchor { } }
