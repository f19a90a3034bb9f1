// Stand-in for Xamarin.Forms.Platform.Android (the Android renderer of Xamarin.Forms): follows the
// app's element tree: elements entering it are platform-enabled and get their exported renderer, pages
// are laid out at the screen size and sent Appearing/Disappearing. It draws nothing. Not the real library.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
	public class Platform
	{
		static readonly BindableProperty RendererProperty = BindableProperty.CreateAttached("Renderer", typeof(IVisualElementRenderer), typeof(Platform), null);
		static readonly List<AlertArguments> s_alerts = new List<AlertArguments>();
		static readonly List<ActionSheetArguments> s_actionSheets = new List<ActionSheetArguments>();

		readonly Context _context;
		Page _page;

		internal Platform(Context context, Application application)
		{
			_context = context;

			application.DescendantAdded += (sender, e) => AttachTree(e.Element);
			application.DescendantRemoved += (sender, e) => DetachTree(e.Element);
			application.ModalPushed += (sender, e) =>
			{
				AttachTree(e.Modal);
				LayoutPage(e.Modal);
				e.Modal.SendAppearing();
			};
			application.ModalPopped += (sender, e) =>
			{
				e.Modal.SendDisappearing();
				DetachTree(e.Modal);
			};
			application.PropertyChanged += (sender, e) =>
			{
				if (e.PropertyName == nameof(Application.MainPage))
					SetPage(application.MainPage);
			};
			SetPage(application.MainPage);

			// The dialogs a page asks for (DisplayAlert / DisplayActionSheet) stay open until answered
			// through their SetResult, as a dialog on the screen stays until tapped.
			MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, arguments) => Open(s_alerts, arguments, arguments.Result.Task));
			MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, arguments) => Open(s_actionSheets, arguments, arguments.Result.Task));
		}

		/// <summary>The alert dialogs open now, oldest first.</summary>
		public static IReadOnlyList<AlertArguments> OpenAlerts
		{
			get
			{
				lock (s_alerts)
					return s_alerts.ToArray();
			}
		}

		/// <summary>The action sheets open now, oldest first.</summary>
		public static IReadOnlyList<ActionSheetArguments> OpenActionSheets
		{
			get
			{
				lock (s_actionSheets)
					return s_actionSheets.ToArray();
			}
		}

		static void Open<T>(List<T> dialogs, T arguments, Task answered)
		{
			lock (dialogs)
				dialogs.Add(arguments);
			answered.ContinueWith(t =>
			{
				lock (dialogs)
					dialogs.Remove(arguments);
			}, TaskContinuationOptions.ExecuteSynchronously);
		}

		public static IVisualElementRenderer GetRenderer(VisualElement element) => (IVisualElementRenderer)element.GetValue(RendererProperty);

		public static void SetRenderer(VisualElement element, IVisualElementRenderer renderer) => element.SetValue(RendererProperty, renderer);

		void SetPage(Page page)
		{
			if (_page == page)
				return;
			_page?.SendDisappearing();
			_page = page;
			if (page == null)
				return;
			AttachTree(page);
			LayoutPage(page);
			page.SendAppearing();
		}

		static void LayoutPage(Page page)
		{
			var screen = Device.Info.ScaledScreenSize;
			page.Layout(new Rectangle(0, 0, screen.Width, screen.Height));
		}

		void AttachTree(Element element)
		{
			Attach(element);
			foreach (var child in ((IElementController)element).LogicalChildren.ToList())
				AttachTree(child);
		}

		void DetachTree(Element element)
		{
			foreach (var child in ((IElementController)element).LogicalChildren.ToList())
				DetachTree(child);
			if (element is VisualElement visual)
			{
				var renderer = GetRenderer(visual);
				if (renderer != null)
				{
					SetRenderer(visual, null);
					renderer.Dispose();
				}
			}
		}

		void Attach(Element element)
		{
			if (element is NavigationPage navigationPage && !navigationPage.IsSet(RendererProperty))
			{
				navigationPage.Pushed += (sender, e) =>
				{
					var stack = navigationPage.Navigation.NavigationStack;
					if (stack.Count > 1)
						stack[stack.Count - 2].SendDisappearing();
					LayoutPage(e.Page);
					e.Page.SendAppearing();
				};
				navigationPage.Popped += (sender, e) =>
				{
					e.Page.SendDisappearing();
					navigationPage.CurrentPage?.SendAppearing();
				};
			}

			if (!(element is VisualElement visual) || visual.IsSet(RendererProperty))
				return;

			visual.IsPlatformEnabled = true;
			IVisualElementRenderer renderer = null;
			// An element with no exported renderer keeps a null renderer here, whereas the real
			// Android platform gives it a default renderer.
			var rendererType = Registrar.Registered.GetHandlerTypeForObject(visual);
			if (rendererType != null && typeof(IVisualElementRenderer).IsAssignableFrom(rendererType))
			{
				renderer = (IVisualElementRenderer)Activator.CreateInstance(rendererType, _context);
				renderer.SetElement(visual);
			}
			SetRenderer(visual, renderer);
		}
	}

	/// <summary>
	/// Sizes a renderer-less view the way its Android widget would measure: text at the font size,
	/// wrapped to the width it is given; other views take their requested size.
	/// </summary>
	internal static class NativeMeasure
	{
		public static SizeRequest Measure(VisualElement view, double widthConstraint, double heightConstraint)
		{
			string text;
			double fontSize;
			double minHeight = 0;
			switch (view)
			{
				case Label label:
					text = label.FormattedText?.ToString() ?? label.Text;
					fontSize = label.FontSize;
					break;
				case Button button:
					text = button.Text;
					fontSize = button.FontSize;
					minHeight = 48;
					break;
				case Entry entry:
					text = string.IsNullOrEmpty(entry.Text) ? entry.Placeholder : entry.Text;
					fontSize = entry.FontSize;
					minHeight = 48;
					break;
				case Editor editor:
					text = string.IsNullOrEmpty(editor.Text) ? editor.Placeholder : editor.Text;
					fontSize = editor.FontSize;
					minHeight = 48;
					break;
				case Switch _:
					return new SizeRequest(new Size(51, 31));
				case ActivityIndicator _:
					return new SizeRequest(new Size(48, 48));
				default:
					var size = new Size(Math.Max(view.WidthRequest, 0), Math.Max(view.HeightRequest, 0));
					return new SizeRequest(size);
			}

			text = text ?? string.Empty;
			// Text is sized by its character count rather than by Android text layout. At font
			// size 14, 20 characters are 154 wide, and under a width constraint of 100 they wrap
			// to ceil(1.54) = 2 lines, 33.6 high.
			var charWidth = fontSize * 0.55;
			var lineHeight = fontSize * 1.2;
			var fullWidth = text.Length * charWidth;
			var width = double.IsInfinity(widthConstraint) ? fullWidth : Math.Min(fullWidth, widthConstraint);
			var lines = width > 0 ? Math.Max(1, Math.Ceiling(fullWidth / width)) : 1;
			var height = Math.Max(lines * lineHeight, minHeight);
			if (view.WidthRequest >= 0)
				width = view.WidthRequest;
			if (view.HeightRequest >= 0)
				height = view.HeightRequest;
			return new SizeRequest(new Size(width, height));
		}
	}
}
