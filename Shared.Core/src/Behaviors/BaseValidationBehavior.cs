/*
 * Wraps an input view in a validation layout and runs a validation rule on it. Once attached, the
 * behavior takes on the view's binding context. When the view gets a View parent, the behavior
 * swaps the view in that parent for a Grid that holds the view, an optional lock icon, an optional
 * divider and an error label (Render, Draw, SetError). Subclasses turn control-specific change
 * events into OnInputChanged, which feeds Validate. Validate takes its rule from Model.Rule or
 * finds one by the control's type name. Visibility changes, Model changes and Evaluate also call
 * Validate, and _canInitiallyEvaluate lets one call pass as valid without running the rule.
 */
using Shared.Core.Behaviors.Validation.Rules;
using Shared.Core.Controls;
using Shared.Core.Converters;
using Shared.Core.Interfaces;
using Shared.Core.Models;
using Shared.Core.Themes.Font;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using Xamarin.Forms;

namespace Shared.Core.Behaviors
{
    public class BaseValidationBehavior : Behavior<View>
	{
		/// <summary>
		/// Last value passed to Validate; Evaluate and visibility revalidation validate it again.
		/// </summary>
		private object _value;
		/// <summary>
		/// Previous input value, kept only so OnInputChanged can compute Dirty.
		/// </summary>
		private object _oldValue;
		protected View Control;
		/// <summary>
		/// Rule cached by the first Validate that reaches rule lookup; a later change to Model.Rule
		/// is not read again.
		/// </summary>
		private IValidationRule _rule;

		/// <summary>
		/// Set once the view has been moved into the validation layout, so SetParent calls Render
		/// at most once per behavior.
		/// </summary>
		protected bool _didInit;
		protected View _parent;
		protected Grid _layout;
		protected Label _error;
		/// <summary>
		/// When false, the next Validate call returns true without running the rule and then sets
		/// this flag back to true.
		/// </summary>
		private bool _canInitiallyEvaluate;

		/// <summary>
		/// Dirty and Pristine flow only from the behavior to the bound source (OneWayToSource);
		/// Valid is two-way, and ReadOnly validation passes its current value back to the rule.
		/// </summary>
		public static readonly BindableProperty DirtyProperty = BindableProperty.Create("Dirty", typeof(bool), typeof(BaseValidationBehavior), false, BindingMode.OneWayToSource);
		public static readonly BindableProperty PristineProperty = BindableProperty.Create("Pristine", typeof(bool), typeof(BaseValidationBehavior), true, BindingMode.OneWayToSource);
		public static readonly BindableProperty ValidProperty = BindableProperty.Create("Valid", typeof(bool), typeof(BaseValidationBehavior), true, BindingMode.TwoWay);
		/// <summary>
		/// Changing Model runs OnModelChanged with the new FieldValidator; the old value is
		/// ignored.
		/// </summary>
		public static readonly BindableProperty ModelProperty = BindableProperty.Create("Model", typeof(FieldValidator), typeof(BaseValidationBehavior), null, BindingMode.OneWay, propertyChanged: (bindable, oldValue, newValue) => (bindable as BaseValidationBehavior)?.OnModelChanged(bindable, newValue as FieldValidator));
		
		public static readonly BindableProperty HasDividerProperty = BindableProperty.Create("HasDivider", typeof(bool), typeof(BaseValidationBehavior), true, BindingMode.OneWay);
		public static readonly BindableProperty ShowLockedIconProperty = BindableProperty.Create("ShowLockedIcon", typeof(bool), typeof(BaseValidationBehavior), true, BindingMode.OneWay);
		public static readonly BindableProperty ErrorDelegateProperty = BindableProperty.Create("ErrorDelegate", typeof(Label), typeof(BaseValidationBehavior), null , BindingMode.OneWay);
		public static readonly BindableProperty MaintainLayoutProperty = BindableProperty.Create("MaintainLayout", typeof(bool), typeof(BaseValidationBehavior), true, BindingMode.OneWay);
		public static readonly BindableProperty ReadOnlyProperty = BindableProperty.Create("ReadOnly", typeof(bool), typeof(BaseValidationBehavior), false, BindingMode.OneWay);

		public bool Dirty
		{
			get => (bool)GetValue(DirtyProperty);
			set
			{
				SetValue(DirtyProperty, value);
			}
		}

		public bool Pristine
		{
			get => (bool)GetValue(PristineProperty);
			set
			{
				SetValue(PristineProperty, value);
			}
		}

		public bool Valid
		{
			get => (bool)GetValue(ValidProperty);
			set
			{
				SetValue(ValidProperty, value);
			}
		}

		public FieldValidator Model
		{
			get => (FieldValidator)GetValue(ModelProperty);
			set
			{
				SetValue(ModelProperty, value);
			}
		}

		public bool HasDivider
		{
			get => (bool)GetValue(HasDividerProperty);
			set { SetValue(HasDividerProperty, value); }
		}

		public bool ShowLockedIcon
		{
			get => (bool)GetValue(ShowLockedIconProperty);
			set { SetValue(ShowLockedIconProperty, value); }
		}

		public Label ErrorDelegate
		{
			get => (Label)GetValue(ErrorDelegateProperty);
			set { SetValue(ErrorDelegateProperty, value); }
		}

		public bool MaintainLayout
		{
			get => (bool)GetValue(MaintainLayoutProperty);
			set { SetValue(MaintainLayoutProperty, value); }
		}

		public bool ReadOnly
		{
			get => (bool)GetValue(ReadOnlyProperty);
			set { SetValue(ReadOnlyProperty, value); }
		}

		/// <summary>
		/// Read-only fields count as valid here without calling the rule; otherwise the last stored
		/// value is validated again.
		/// </summary>
		public bool Evaluate() => ReadOnly || Validate(Control, _value);
        
		/// <summary>
		/// Turns a label into the error display. Its text follows Model.ErrorMessage, and its
		/// visibility comes from TruthyAndConditionConverter over two inputs: whether ErrorMessage
		/// has a value, and the inverse of Valid. It is used for the generated label and for
		/// ErrorDelegate.
		/// </summary>
		private Label SetError(Label error, bool isDelegate = false)
        {
			var modelPathFormat = $"{nameof(Model)}.{{0}}";

			error.Margin = new Thickness(0, 5, 0, 0);
			error.Style = (Style) App.GetResourceValue("FormFieldErrorLabel");
            error.HeightRequest = 20;

            // Set label one way binding
            var errorMessageBinding = new Binding(string.Format(modelPathFormat, nameof(FieldValidator.ErrorMessage)), source: this);
			error.SetBinding(Label.TextProperty, errorMessageBinding);

            var isVisibleBinding = new MultiBinding()
			{
				Converter = new TruthyAndConditionConverter(),
                Bindings = new List<BindingBase>()
                {
                    new Binding(string.Format(modelPathFormat, nameof(FieldValidator.ErrorMessage)), source: this, converter: new HasValueConverter()), 
                    new Binding(nameof(Valid), source: this, converter: new InverseBooleanConverter()),
                }
            };

			error.SetBinding(VisualElement.IsVisibleProperty, isVisibleBinding);
            return error;
		}
        
		/// <summary>
		/// Builds the wrapper grid, with column 0 star-sized for the view and column 1 sized to the
		/// lock icon. Example with HasDivider true: the view sits in row 0, the divider in row 1
		/// across both columns and the error label in row 2, which is why a third Auto row is
		/// added; without a divider the label goes to row 1.
		/// </summary>
		private Grid Draw(View bindable)
		{
			_layout = new Grid
			{
				HorizontalOptions = LayoutOptions.FillAndExpand,
				VerticalOptions = LayoutOptions.FillAndExpand,
				RowSpacing = 0,
				ColumnSpacing = 0,
                RowDefinitions = new RowDefinitionCollection()
                {
                    new RowDefinition()
                    {
                        Height = GridLength.Auto
                    },
                    new RowDefinition()
                    {
                        Height = GridLength.Auto
                    }
                },
                ColumnDefinitions = new ColumnDefinitionCollection() {
                    new ColumnDefinition()
                    {
                        Width = GridLength.Star
                    },
                    new ColumnDefinition()
                    {
                        Width = GridLength.Auto
                    }
                }
			};
			
			Label icon = null;
			if (ShowLockedIcon)
			{
				icon = new Label()
				{
					VerticalOptions = LayoutOptions.FillAndExpand,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.End,
					TextColor = (Color) App.Current.Resources["MediumNeutralColor"],
					Text = IconFont.Locked,
					BackgroundColor = Color.Transparent,
					Style = (Style) App.Current.Resources["IconFontLabel"],
				};

				// The icon is hidden while the view is enabled, so it shows only when the view is
				// disabled.
				var iconTrigger = new DataTrigger(typeof(Label))
				{
					Binding = new Binding(source: bindable, path: "IsEnabled"),
					Value = true
				};

				iconTrigger.Setters.Add(new Setter
				{
					Property = VisualElement.IsVisibleProperty,
					Value = false
				});
                
                icon.Triggers.Add(iconTrigger);
			}

			var entry = bindable as Entry;
            if (entry != null)
			{
				// Disabled entries get the muted text color.
				var entryTrigger = new DataTrigger(typeof(Entry))
				{
                    Binding = new Binding()
                    {
                        Source = entry,
                        Path = "IsEnabled"
                    },
                    Value = false
				};

				entryTrigger.Setters.Add(new Setter
				{
					Property = Entry.TextColorProperty,
					Value = (Color) App.Current.Resources["MediumNeutralColor"]
				});

                entry.Triggers.Add(entryTrigger);
			}

			BoxView divider = null;
			if (HasDivider)
            {
                _layout.RowDefinitions.Add(new RowDefinition()
                {
                    Height = GridLength.Auto
                });
				
				divider = new BoxView
				{
					HeightRequest = 1,
					Margin = new Thickness(0, 5, 0, 0),
					BackgroundColor = (Color) App.GetResourceValue("PrimaryColor"),
					HorizontalOptions = LayoutOptions.FillAndExpand,
				};
			}

			// The whole wrapper hides with the view, so the error label and divider disappear with
			// it.
			var visibleBinding = new Binding(source: bindable, path: "IsVisible");
			_layout.SetBinding(VisualElement.IsVisibleProperty, visibleBinding);

			// The wrapper takes over the view's cell and spans in a parent Grid; the view is then
			// reset to row 0, column 0 and default spans inside the wrapper.
			if (_parent is Grid)
			{
				var row = Grid.GetRow(bindable);
				Grid.SetRow(_layout, row);
				Grid.SetColumn(_layout, Grid.GetColumn(bindable));
				Grid.SetRowSpan(_layout, Grid.GetRowSpan(bindable));
				Grid.SetColumnSpan(_layout, Grid.GetColumnSpan(bindable));
			}

			// Set row: 0 for main content
			var contentRow = 0;

			Grid.SetRow(bindable, contentRow);
			Grid.SetColumn(bindable, 0);
			Grid.SetRowSpan(bindable, (int) Grid.RowSpanProperty.DefaultValue);
			Grid.SetColumnSpan(bindable, (int) Grid.ColumnSpanProperty.DefaultValue);
			_layout.Children.Add(bindable);

			if (ShowLockedIcon)
			{
				Grid.SetRow(icon, (int) Grid.RowProperty.DefaultValue);
				Grid.SetColumn(icon, 1);
				_layout.Children.Add(icon);
			}

			contentRow++;
			if (HasDivider)
			{
				Grid.SetRow(divider, contentRow);
				contentRow++;

				Grid.SetColumn(divider, 0);
				Grid.SetColumnSpan(divider, 2);
				_layout.Children.Add(divider);
			}

			// Setup label if necessary
			// pass false since its not a delegated label.
			_error = SetError(new Label(), false);
			
			Grid.SetRow(_error, contentRow);
			contentRow++;
			Grid.SetColumn(_error, 0);
			Grid.SetColumnSpan(_error, 2);
			_layout.Children.Add(_error);

			return _layout;
		}

        /// <summary>
        /// Points the validator's bindings at this behavior and decides whether the next Validate
        /// call evaluates. Example: with ValidateOnInit false and a hidden control, the flag is set
        /// to false, so Validate(Control, null) returns true without running the rule and only
        /// re-arms the flag. With ValidateOnInit true, the rule runs at once against a null value.
        /// </summary>
        protected virtual void OnModelChanged(object sender, FieldValidator validator)
        {
            if (sender == null || validator == null)
            {
                return;
            }

            validator.BindingContext = sender;

			_canInitiallyEvaluate = Model.ValidateOnInit;

            if (Model.ValidateOnInit || Control != null && !Control.IsVisible)
            {
                Validate(Control, null);
            }
        }

		/// <summary>
		/// Validates the new value before updating Dirty. Dirty compares old and new as object
		/// references; because _oldValue starts null, the first non-null input marks the field
		/// dirty.
		/// </summary>
		protected virtual void OnInputChanged(object sender, EventArgs args)
		{
			var input = args as ValidationInputEventArgs;
			Validate(Control, input?.NewValue);
			Dirty = _oldValue != input?.NewValue;
			_oldValue = input?.NewValue;
		}

		/// <summary>
		/// Runs on the main thread because it changes the visual tree. ErrorDelegate is bound
		/// first, so an external label works even when MaintainLayout is false and no wrapper is
		/// built.
		/// </summary>
		private void Render(View bindable)
        {
            // Modify the original layout
            Device.BeginInvokeOnMainThread(() =>
            {
                if (ErrorDelegate != null)
                {
                    SetError(ErrorDelegate, true);
                }

                if (!MaintainLayout)
                {
                    return;
                }

                var layoutParent = _parent as Layout<View>;
                // In a Layout<View>, the view is swapped for the wrapper at the same index, which
                // keeps sibling order; if the view is not among the children, nothing changes.
                if (layoutParent != null)
                {
                    var index = layoutParent.Children.IndexOf(bindable);
                    if (index > -1)
                    {
                        layoutParent.Children.Remove(bindable);
                        layoutParent.Children.Insert(index, Draw(bindable));
                    }
                }
                else
                {
                    var contentParent = _parent as ContentView;
                    if (contentParent != null)
                    {
                        // Content is cleared before Draw runs, so the view is detached from the
                        // ContentView before Draw adds it to the new grid.
                        contentParent.Content = null;
                        contentParent.Content = Draw(bindable);
                    }
                }
            });
		}

        /// <summary>
        /// Waits until the view has a View parent; a parent that is not a View is skipped, and a
        /// later Parent change retries through OnBindablePropertyChanged.
        /// </summary>
        private void SetParent()
        {
            if (Control.Parent != null)
            {
                if (_didInit || !(Control.Parent is View))
                {
                    return;
                }

                _didInit = true;
                _parent = (View) Control.Parent;
                Render(Control);
            }
        }

		/// <summary>
		/// The binding context arrives through the handler set in OnAttachedTo. After SetParent the
		/// initial-evaluation guard is lifted, so the next Validate runs the rule unless
		/// OnModelChanged resets the guard.
		/// </summary>
		protected override void OnBindingContextChanged()
		{
			base.OnBindingContextChanged();

			SetParent();
            _canInitiallyEvaluate = true;
		}

		private void OnBindablePropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			var bindable = (View) sender;

			// Revalidate when the element visibility changes
			if (e.PropertyName == "IsVisible" && Model != null)
            {
                // This amounts to Dirty or hidden: edited fields are rechecked on any visibility
                // change, and untouched ones only when they become hidden, where Validate asserts
                // them valid.
                if (Dirty || (!Dirty && !bindable.IsVisible))
                {
                    Validate(bindable, _value);
                }
            }

            // This is a hack to get the parent
			// Parent is not always available on when OnAttachedTo is called
			if (e.PropertyName == "Parent")
			{
				SetParent();
			}
		}

		/// <summary>
		/// Example: an Entry with no Model.Rule looks up a type named EntryValidationRule in the
		/// namespace and assembly of BaseValidationRule and creates it with its parameterless
		/// constructor.
		/// </summary>
		private IValidationRule SetRule(View control)
        {
            // Try to get the control's rule from the base generated class.
            // Ie we try to get DatePickerValidationRule from BaseValidationRule class
            var ruleType = typeof(BaseValidationRule);
            _rule = Model.Rule ??
                    (IValidationRule) Activator.CreateInstance(
                        ruleType.Assembly.GetType($"{ruleType.Namespace}.{control.GetType().Name}ValidationRule")
                    );
            return _rule;
        }

		/// <summary>
		/// The value is stored even when Model is null or the initial pass is skipped, so later
		/// Evaluate calls and visibility revalidation use it.
		/// </summary>
		protected bool Validate(View control, object value)
		{
			_value = value;

			if (Model == null)
			{
				return true;
			}

            // Most of the elements do not have a IsVisible set at the first load:
            // Assume that initial load is valid. Next validation will be on bindable's visible change.
			if (!_canInitiallyEvaluate)
			{
				_canInitiallyEvaluate = true;
				return true;
			}

			// A ReadOnly field keeps its current Valid and a hidden control is asserted valid,
			// both through AssertValidity without the value; only visible, editable controls go
			// through rule.Validate.
			var rule = _rule ?? SetRule(control);

            if (ReadOnly)
            {
                return _rule.AssertValidity(this, Model, Valid);
            }
            else if (!control.IsVisible)
            {
                return _rule.AssertValidity(this, Model, true);
            }
            else
            {
                // Assert the validity using the rule
                return rule.Validate(this, Model, value);
            }
		}

		// Manually calls the OnBindingContextChanged method via Reflection 
		// Used to pass the binding context from other elements such as the DataTemplate to the behavior.
		protected void InvokeBindingContextChanged(object source) =>
            source?.GetType()?.GetMethod("OnBindingContextChanged", BindingFlags.Instance | BindingFlags.NonPublic)?.GetBaseDefinition()?.Invoke(source, null);

		protected override void OnAttachedTo(View bindable)
		{
			base.OnAttachedTo(bindable);

			Control = bindable;

			// Every later binding context of the view is copied to the behavior, which triggers
			// OnBindingContextChanged.
			bindable.BindingContextChanged += (sender, _) => { BindingContext = ((View) sender).BindingContext; };
			// Parent and IsVisible changes of the view arrive here; OnDetachingFrom removes this
			// handler.
			bindable.PropertyChanged += OnBindablePropertyChanged;
		}

		protected override void OnDetachingFrom(View bindable)
		{
			base.OnDetachingFrom(bindable);

			bindable.PropertyChanged -= OnBindablePropertyChanged;
		}
	}
}
