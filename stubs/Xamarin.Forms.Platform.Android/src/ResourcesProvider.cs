// Stand-in for Xamarin.Forms.Platform.Android (the Android renderer of Xamarin.Forms): the system
// resources (Device.Styles) that Application reads through DependencyService. Not the real library.
using Xamarin.Forms;
using Xamarin.Forms.Internals;

[assembly: Dependency(typeof(Xamarin.Forms.Platform.Android.ResourcesProvider))]

namespace Xamarin.Forms.Platform.Android
{
	internal class ResourcesProvider : ISystemResourcesProvider
	{
		ResourceDictionary _dictionary;

		public IResourceDictionary GetSystemResources()
		{
			if (_dictionary != null)
				return _dictionary;

			_dictionary = new ResourceDictionary();
			// Android's text appearances, by the keys of Device.Styles.
			_dictionary[Device.Styles.TitleStyleKey] = LabelStyle(NamedSize.Large);
			_dictionary[Device.Styles.SubtitleStyleKey] = LabelStyle(NamedSize.Medium);
			_dictionary[Device.Styles.BodyStyleKey] = LabelStyle(NamedSize.Default);
			_dictionary[Device.Styles.CaptionStyleKey] = LabelStyle(NamedSize.Small);
			_dictionary[Device.Styles.ListItemTextStyleKey] = LabelStyle(NamedSize.Medium);
			_dictionary[Device.Styles.ListItemDetailTextStyleKey] = LabelStyle(NamedSize.Small);
			return _dictionary;
		}

		static Style LabelStyle(NamedSize size)
		{
			var style = new Style(typeof(Label));
			style.Setters.Add(new Setter { Property = Label.FontSizeProperty, Value = Device.GetNamedSize(size, typeof(Label)) });
			return style;
		}
	}
}
