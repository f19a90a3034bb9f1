// Stand-in for Xamarin.Forms.Platform.Android (the Android renderer of Xamarin.Forms): the renderer
// base types that exported renderers derive from. Renderers hold their element and native control; nothing is drawn.
// Not the real library.
using System;
using System.ComponentModel;
using Android.Content;

namespace Xamarin.Forms.Platform.Android
{
	public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
	{
		public ElementChangedEventArgs(TElement oldElement, TElement newElement)
		{
			OldElement = oldElement;
			NewElement = newElement;
		}

		public TElement NewElement { get; private set; }

		public TElement OldElement { get; private set; }
	}

	public interface IVisualElementRenderer : IRegisterable, IDisposable
	{
		VisualElement Element { get; }

		void SetElement(VisualElement element);
	}

	public abstract class VisualElementRenderer<TElement> : IVisualElementRenderer where TElement : VisualElement
	{
		protected VisualElementRenderer(Context context)
		{
			Context = context;
		}

		protected Context Context { get; }

		public TElement Element { get; private set; }

		VisualElement IVisualElementRenderer.Element => Element;

		public void SetElement(VisualElement element)
		{
			var oldElement = Element;
			if (oldElement != null)
				oldElement.PropertyChanged -= OnElementPropertyChanged;

			Element = (TElement)element;
			if (Element != null)
				Element.PropertyChanged += OnElementPropertyChanged;

			// Only the virtual hook runs here, whereas the real renderer also raises its public
			// ElementChanged event.
			OnElementChanged(new ElementChangedEventArgs<TElement>(oldElement, Element));
		}

		protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e)
		{
		}

		protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
		}

		public void Dispose()
		{
			Dispose(true);
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing && Element != null)
			{
				Element.PropertyChanged -= OnElementPropertyChanged;
				SetElement(null);
			}
		}
	}

	public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : View where TNativeView : class
	{
		protected ViewRenderer(Context context)
			: base(context)
		{
		}

		public TNativeView Control { get; private set; }

		protected void SetNativeControl(TNativeView control)
		{
			// The control is only stored here, whereas the real ViewRenderer also adds it to the
			// renderer's Android view.
			Control = control;
		}
	}

	public class PageRenderer : VisualElementRenderer<Page>
	{
		public PageRenderer(Context context)
			: base(context)
		{
		}
	}
}
