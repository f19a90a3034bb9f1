// Stand-in for Xamarin.Forms.Platform.Android (the Android renderer of Xamarin.Forms): the attribute
// that exports a renderer for an element type. Not the real library.
using System;

namespace Xamarin.Forms
{
	[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
	public sealed class ExportRendererAttribute : HandlerAttribute
	{
		public ExportRendererAttribute(Type handler, Type target)
			: base(handler, target)
		{
		}
	}
}
