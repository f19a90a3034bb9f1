/*
 * Builds a search-and-filter bar in code: a collapsible SearchBar, a horizontally scrolling row of
 * filter toggle icons, an info panel that lists each toggle's icon beside its text, an optional
 * list picker and an optional add button. The constructor runs Render, which creates every
 * container and places them in a two-row grid, but the toggle icons are only built when the
 * Toggles property changes and ResetToggles runs. SetBindings links the view to its view model:
 * search text and commands are read from it, while Model, DefaultToggles and Init are pushed to
 * it. The search and info icons start AnimateSearchToggle and AnimateInfoToggle, which share the
 * _isAnimating flag, so taps are ignored until the running animation finishes. Many elements use
 * DataTriggers on the search bar's IsVisible, so that one value switches the whole bar between its
 * search and filter looks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using System.Windows.Input;
using Shared.Core.Controls;
using Shared.Core.Converters;
using Shared.Core.Extensions;
using Shared.Core.Models;
using Shared.Core.Models.Enums;
using Shared.Core.ViewModels;
using Xamarin.Forms;
using Font = Shared.Core.Themes.Font;

namespace Shared.Core.Views
{
	/// <summary>
	/// TViewModel is the view model used as the source of most bindings, TFilter is the filter
	/// model type, and TEnum is the id type of enum-based toggles in EnumToggleValueGlyphModel.
	/// </summary>
	public class BaseSearchFilterView<TViewModel, TFilter, TEnum> : BaseContentView<TViewModel> where TViewModel : class where TFilter : class
	{
		#region BindableProperties

		/// <summary>
		/// In SetBindings this value is bound one way into the view model's InitProperty, so the
		/// view model follows whatever is set here.
		/// </summary>
		public static readonly BindableProperty InitProperty = BindableProperty.Create(
			nameof(Init),
			typeof(bool),
			typeof(BaseSearchFilterView<TViewModel, TFilter, TEnum>),
			false,
			BindingMode.OneWay);

		public bool Init
		{
			get { return (bool)GetValue(InitProperty); }
			set { SetValue(InitProperty, value); }
		}

		/// <summary>
		/// Attaches a tap recognizer to AddButton whenever the command changes. Each change adds
		/// another recognizer and earlier ones stay attached. Nothing is attached when AddButton is
		/// null, which is the case when HasAddButton was false during Render.
		/// </summary>
		public static readonly BindableProperty AddItemCommandProperty = BindableProperty.Create(
			nameof(AddItemCommand),
			typeof(ICommand),
			typeof(BaseSearchFilterView<TViewModel, TFilter, TEnum>),
			null,
			BindingMode.OneWay,
			null,
			(bindable, oldValue, newValue) =>
			{
				// The cast is not null-checked, because the property is only registered on this
				// type.
				BaseSearchFilterView<TViewModel, TFilter, TEnum> baseSearchFilterView = bindable as BaseSearchFilterView<TViewModel, TFilter, TEnum>;
				if (baseSearchFilterView.AddButton != null)
				{
					baseSearchFilterView.AddButton.GestureRecognizers.Add(
						new TapGestureRecognizer { Command = (ICommand)newValue });
				}
			});

		public ICommand AddItemCommand
		{
			get { return (ICommand)GetValue(AddItemCommandProperty); }
			set { SetValue(AddItemCommandProperty, value); }
		}

		/// <summary>
		/// The default mode is OneWayToSource, but SetBindings adds a two-way binding from the view
		/// model's ModelProperty to this property.
		/// </summary>
		public static readonly BindableProperty ModelProperty = BindableProperty.Create(
			nameof(Model),
			typeof(TFilter),
			typeof(BaseSearchFilterView<TViewModel, TFilter, TEnum>),
			null,
			BindingMode.OneWayToSource);

		public TFilter Model
		{
			get { return (TFilter)GetValue(ModelProperty); }
			set { SetValue(ModelProperty, value); }
		}

		public static readonly BindableProperty UiOptionsProperty = BindableProperty.Create(
			nameof(UiOptions),
			typeof(object),
			typeof(BaseSearchFilterView<TViewModel, TFilter, TEnum>),
			null,
			BindingMode.OneWay);

		public object UiOptions
		{
			get { return GetValue(UiOptionsProperty); }
			set { SetValue(UiOptionsProperty, value); }
		}

		/// <summary>
		/// Setting this list raises OnPropertyChanged with "Toggles", and that rebuilds every
		/// toggle icon through ResetToggles.
		/// </summary>
		public static readonly BindableProperty TogglesProperty = BindableProperty.Create(
			nameof(Toggles),
			typeof(IList),
			typeof(BaseSearchFilterView<TViewModel, TFilter, TEnum>),
			null,
			BindingMode.OneWay);

		public IList Toggles
		{
			get { return (IList)GetValue(TogglesProperty); }
			set { SetValue(TogglesProperty, value); }
		}

		public static readonly BindableProperty PermissionsProperty = BindableProperty.Create(
			nameof(Permissions),
			typeof(object),
			typeof(BaseSearchFilterView<TViewModel, TFilter, TEnum>),
			null,
			BindingMode.OneWay);

		public Enum Permissions
		{
			get { return (Enum)GetValue(PermissionsProperty); }
			set { SetValue(PermissionsProperty, value); }
		}

		/// <summary>
		/// This property has no CLR wrapper. Each time its value changes, the callback rebinds it
		/// OneWayToSource to the view model's FiltersUpdatedCommand, so the view's value is written
		/// to the view model.
		/// </summary>
		public static readonly BindableProperty FiltersUpdatedCommandProperty = BindableProperty.Create(
			nameof(FiltersUpdatedCommandProperty),
			typeof(ICommand),
			typeof(BaseSearchFilterView<TViewModel, TFilter, TEnum>),
			null,
			BindingMode.OneWay,
			null,
			(bindable, oldValue, newValue) =>
			{
				BaseSearchFilterView<TViewModel, TFilter, TEnum> container = bindable as BaseSearchFilterView<TViewModel, TFilter, TEnum>;

				Binding filterBinding = new Binding(nameof(BaseSearchFilterViewModel<TFilter>.FiltersUpdatedCommand), source: container.ViewModel)
				{
					Mode = BindingMode.OneWayToSource
				};

				container.SetBinding(FiltersUpdatedCommandProperty, filterBinding);
			});

		/// <summary>
		/// Bound from the view model in SetBindings and called by SearchTextChanged on every text
		/// change.
		/// </summary>
		public static readonly BindableProperty SearchTextChangedCommandProperty = BindableProperty.Create(
			nameof(SearchTextChangedCommandProperty),
			typeof(ICommand),
			typeof(BaseSearchFilterView<TViewModel, TFilter, TEnum>),
			null,
			BindingMode.OneWay);

		protected ICommand SearchTextChangedCommand
		{
			get { return (ICommand)GetValue(SearchTextChangedCommandProperty); }
			set { SetValue(SearchTextChangedCommandProperty, value); }
		}

		public static readonly BindableProperty SearchPlaceholderProperty = BindableProperty.Create(
			nameof(SearchPlaceholder),
			typeof(string),
			typeof(BaseSearchFilterView<TViewModel, TFilter, TEnum>),
			null,
			BindingMode.OneWay);

		public string SearchPlaceholder
		{
			get { return (string)GetValue(SearchPlaceholderProperty); }
			set { SetValue(SearchPlaceholderProperty, value); }
		}

		/// <summary>
		/// Set by SetShowListPicker. AnimateSearchToggle reads it to decide whether to hide and
		/// restore the picker.
		/// </summary>
		private bool _ListPickerEnabled;

		private SearchBar _search;
		private Grid _parentContainer;
		private Grid _filterContainer;
		private Grid _togglesContainer;
		private Grid _actionsContainer;
		protected Label AddButton;
		private ContentView _infoContainer;
		private ContentView _scrollLeftContainer;
		private ContentView _scrollRightContainer;
		private Grid _infoContainerToggles;
		private ScrollView _togglesScroll;
		private Grid _togglesScrollContent;
		/// <summary>
		/// Stored in a plain field. The setter raises OnPropertyChanged, and that change reaches
		/// the view model's DefaultTogglesProperty through the binding made in SetBindings.
		/// </summary>
		private IList<SearchToggle> _defaultToggles;
		public IList<SearchToggle> DefaultToggles
		{
			get
			{
				return _defaultToggles;
			}
			set
			{
				_defaultToggles = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Normalised copies of Toggles: each entry is either the item itself, when it is a
		/// SearchToggle, or a new SearchToggle that wraps it. Both toggle layouts are rendered from
		/// this list.
		/// </summary>
		private IList<SearchToggle> _internalToggles { get; set; } = new List<SearchToggle>();
		/// <summary>
		/// True from the start of a search or info animation until its finished callback runs.
		/// </summary>
		private bool _isAnimating { get; set; }
		/// <summary>
		/// Stays false until DisplayDirectionals first runs with content wider than the viewport.
		/// After that, arrow visibility follows the scroll position.
		/// </summary>
		private bool _didInitialDirectionals;
		/// <summary>
		/// Set by SetShowFilterBar. AnimateSearchToggle uses it to decide whether to hide and fade
		/// back the toggles bar.
		/// </summary>
		private bool _FilterBarEnabled = true;
		private ICommand _toggleSearchCommand { get; set; }
		private ICommand _toggleInfoCommand { get; set; }
		private ICommand _scrollTogglesCommand { get; set; }
		/// <summary>
		/// Only triggers in this list when SetupActionsContainer runs, which happens during the
		/// constructor, are copied onto AddButton.
		/// </summary>
		protected IList<TriggerBase> AddButtonTriggers { get; set; } = new List<TriggerBase>();
		private IValueConverter _listContainsConverter = new ListContainsConverter();

		/// <summary>
		/// defaultValueCreator gives each instance its own ListViewPicker, so views do not share
		/// one picker.
		/// </summary>
		public static readonly BindableProperty ListPickerProperty = BindableProperty.Create(
			nameof(ListPicker),
			typeof(ListViewPicker),
			typeof(BaseSearchFilterView<TViewModel, TFilter, TEnum>),
			null,
			BindingMode.OneWay,
			defaultValueCreator: bindable => new ListViewPicker());

		public ListViewPicker ListPicker
		{
			get { return (ListViewPicker)GetValue(ListPickerProperty); }
			set { SetValue(ListPickerProperty, value); }
		}

		/// <summary>
		/// Must run after the constructor, because _togglesContainer is created in Render.
		/// </summary>
		public void SetShowFilterBar(bool isVisible)
		{
			_FilterBarEnabled = isVisible;
			_togglesContainer.IsVisible = isVisible;
		}

		public void SetShowListPicker(bool isVisible)
		{
			_ListPickerEnabled = isVisible;
			ListPicker.IsVisible = _ListPickerEnabled;
		}

		/// <summary>
		/// Render runs here, so every container exists before any bindable-property callback or
		/// SetBindings can use it.
		/// </summary>
		public BaseSearchFilterView()
			: base(false)
		{
			CanRotate = true;
			Render();
		}

		/// <summary>
		/// Has no setter here, so a derived class must override it. RenderToggle and
		/// SetupTogglesContainerToggles call it to turn a toggle into formatted text.
		/// </summary>
		protected virtual IValueConverter ToggleConverter { get; }

		/// <summary>
		/// Read once, in SetupActionsContainer during Render, to decide whether AddButton is
		/// created.
		/// </summary>
		protected virtual bool HasAddButton { get; private set; }

		/// <summary>
		/// Only visible toggle icons are counted. Icons of disabled toggles are hidden through
		/// their IsEnabled binding, so they leave the info height calculation too.
		/// </summary>
		private IEnumerable<View> _toggles => _togglesScrollContent.Children.Where(x => x.IsVisible && x is SearchFilterToggleIconView);

		/// <summary>
		/// Runs first in Render, because the later setup methods bind their triggers to _search's
		/// IsVisible.
		/// </summary>
		private void SetupSearch()
		{
			_search = new SearchBar
			{
				TextColor = (Color)App.Current.Resources["NeutralColor"],
				PlaceholderColor = (Color)App.Current.Resources["MediumNeutralColor"],
				IsVisible = false,
				BackgroundColor = Color.Transparent,
				HorizontalOptions = LayoutOptions.FillAndExpand
			};

			// The text follows the QuickSearch member of the view model's Model, so typed text
			// reaches the filter.
			Binding textBinding = new Binding("Model.QuickSearch", source: ViewModel);
			_search.SetBinding(SearchBar.TextProperty, textBinding);

			Binding searchCommandBinding = new Binding("SearchCommand", source: ViewModel);
			_search.SetBinding(SearchBar.SearchCommandProperty, searchCommandBinding);

			Binding searchPlaceholderBinding = new Binding("SearchPlaceholder", source: this);
			_search.SetBinding(SearchBar.PlaceholderProperty, searchPlaceholderBinding);

			// The search command gets the bar's current text as its parameter.
			Binding searchCommandParameterBinding = new Binding("Text", source: _search);
			_search.SetBinding(SearchBar.SearchCommandParameterProperty, searchCommandParameterBinding);

			DataTrigger searchTextColorTrigger = new DataTrigger(typeof(SearchBar))
			{
				Binding = new Binding("IsVisible", source: _search),
				Value = true
			};
			searchTextColorTrigger.Setters.Add(new Setter()
			{
				Property = SearchBar.TextColorProperty,
				Value = (Color)App.Current.Resources["NeutralColor"]
			});
			_search.Triggers.Add(searchTextColorTrigger);
			// Typing also goes to SearchTextChanged, which forwards a normalised value to
			// SearchTextChangedCommand.
			_search.TextChanged += SearchTextChanged;
		}

		private void SetupParentContainer()
		{
			// Row 0 is a fixed 52-unit bar and row 1 holds the info panel. Column 0 stretches for
			// the filters and column 1 fits the action icons.
			_parentContainer = new Grid()
			{
				ColumnSpacing = 0,
				RowSpacing = 0,
				RowDefinitions = new RowDefinitionCollection
				{
					new RowDefinition { Height = new GridLength(52) },
					new RowDefinition { Height = GridLength.Auto },
				},
				ColumnDefinitions = new ColumnDefinitionCollection
				{
					new ColumnDefinition { Width = GridLength.Star },
					new ColumnDefinition { Width = GridLength.Auto },
				}
			};

			// The whole bar turns NegativeColor while search is open.
			DataTrigger actionIconParentTrigger = new DataTrigger(typeof(Grid))
			{
				Binding = new Binding("IsVisible", source: _search),
				Value = true
			};
			actionIconParentTrigger.Setters.Add(
				new Setter()
				{
					Property = VisualElement.BackgroundColorProperty,
					Value = (Color)App.Current.Resources["NegativeColor"]
				});

			_parentContainer.Triggers.Add(actionIconParentTrigger);
		}

		/// <summary>
		/// Column 0 holds the search bar. Column 1 is shared by the list picker and the toggles
		/// bar, which are shown one at a time.
		/// </summary>
		private void SetupFilterContainer()
		{
			_filterContainer = new Grid()
			{
				ColumnSpacing = 0,
				ColumnDefinitions = new ColumnDefinitionCollection
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Auto },
				}
			};
		}

		private void SetupActionsContainer()
		{
			_actionsContainer = new Grid()
			{
				ColumnSpacing = 0,
				BackgroundColor = (Color)App.Current.Resources["BackgroundColor"],
				ColumnDefinitions = new ColumnDefinitionCollection
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Auto },
				}
			};

			DataTrigger actionIconParentTrigger = new DataTrigger(typeof(Grid))
			{
				Binding = new Binding("IsVisible", source: _search),
				Value = true
			};
			actionIconParentTrigger.Setters.Add(
				new Setter()
				{
					Property = VisualElement.BackgroundColorProperty,
					Value = (Color)App.Current.Resources["NegativeColor"]
				});

			_actionsContainer.Triggers.Add(actionIconParentTrigger);

			// AddButton exists only when HasAddButton is true at this point. Otherwise it stays
			// null and AddItemCommand changes have no effect.
			if (HasAddButton)
			{
				//Add Button
				AddButton = new Label()
				{
					Text = Font.IconFont.Addition,
					TextColor = (Color)App.Current.Resources["PrimaryColor"],
					Style = (Style)App.Current.Resources["IconFontLabel"],
					WidthRequest = 40,
					VerticalTextAlignment = TextAlignment.Center,
					HorizontalTextAlignment = TextAlignment.Center,
					HorizontalOptions = LayoutOptions.End
				};
				AutomationProperties.SetIsInAccessibleTree(AddButton, true);
				AutomationProperties.SetName(AddButton, "Add");

				// The add icon hides while search is open.
				DataTrigger actionIconAddTrigger = new DataTrigger(typeof(Label))
				{
					Binding = new Binding("IsVisible", source: _search),
					Value = true
				};
				actionIconAddTrigger.Setters.Add(new Setter
				{
					Property = VisualElement.IsVisibleProperty,
					Value = false
				});
				AddButton.Triggers.Add(actionIconAddTrigger);

				foreach (TriggerBase trigger in AddButtonTriggers)
				{
					AddButton.Triggers.Add(trigger);
				}

				_actionsContainer.Children.Add(AddButton);
				Grid.SetColumn(AddButton, 0);
			}

			//Search Icon
			Label searchIcon = new Label()
			{
				Text = Font.IconFont.Search,
				FontSize = 16,
				TextColor = (Color)App.Current.Resources["PrimaryColor"],
				Style = (Style)App.Current.Resources["IconFontLabel"],
				VerticalTextAlignment = TextAlignment.Center,
				HorizontalTextAlignment = TextAlignment.End,
			};
			AutomationProperties.SetIsInAccessibleTree(searchIcon, true);
			AutomationProperties.SetName(searchIcon, "Search");

			ContentView searchIconContainer = new ContentView()
			{
				Content = searchIcon,
				Padding = new Thickness(0, 0, 10, 0),
				HorizontalOptions = LayoutOptions.End,
				WidthRequest = 30
			};

			// The current value of _toggleSearchCommand is stored in the recognizer here, so a
			// later assignment to the field does not reach this recognizer.
			searchIconContainer.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = _toggleSearchCommand
			});

			// While search is open the icon shows the text "Cancel" and loses its accessible name,
			// so the same tap closes search.
			DataTrigger searchIconTrigger = new DataTrigger(typeof(Label))
			{
				Binding = new Binding("IsVisible", source: _search),
				Value = true
			};
			searchIconTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = "Cancel" });
			searchIconTrigger.Setters.Add(new Setter() { Property = AutomationProperties.NameProperty, Value = string.Empty });
			searchIconTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = (Color)App.Current.Resources["NeutralColor"] });
			searchIcon.Triggers.Add(searchIconTrigger);

			DataTrigger searchActionPadding = new DataTrigger(typeof(ContentView))
			{
				Binding = new Binding("IsVisible", source: _search),
				Value = true
			};
			// Clearing the fixed width of 30 lets the container size itself to the "Cancel" text.
			searchActionPadding.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = VisualElement.WidthRequestProperty.DefaultValue });
			searchActionPadding.Setters.Add(new Setter { Property = Xamarin.Forms.Layout.PaddingProperty, Value = new Thickness(5, 0, 10, 0) });
			searchIconContainer.Triggers.Add(searchActionPadding);

			_actionsContainer.Children.Add(searchIconContainer);
			Grid.SetColumn(searchIconContainer, 1);
		}

		/// <summary>
		/// The grid starts with no rows. SetupInfoContainerToggles adds one Auto row per toggle,
		/// each with the icon in column 0 and the text in column 1.
		/// </summary>
		private void SetupInfoContainer()
		{
			_infoContainerToggles = new Grid
			{
				RowSpacing = 0,
				Margin = new Thickness(0, 0, 0, 0),
				ColumnSpacing = 20,
				BackgroundColor = (Color)App.Current.Resources["Special4Color"],
				Padding = new Thickness(0, 0, 0, 0),
				RowDefinitions = new RowDefinitionCollection(),
				ColumnDefinitions = new ColumnDefinitionCollection
				{
					new ColumnDefinition { Width = GridLength.Auto },
					new ColumnDefinition { Width = GridLength.Star }
				}
			};

			_infoContainer = new ContentView
			{
				BackgroundColor = (Color)App.Current.Resources["Special4Color"],
				Padding = new Thickness(10, 10, 10, 10),
				Margin = new Thickness(0, 0, 0, 0),
				IsVisible = false,
				Content = _infoContainerToggles
			};
		}

		/// <summary>
		/// Adds rows to a grid that is not cleared here. ResetToggles clears it before calling this
		/// method.
		/// </summary>
		private void SetupInfoContainerToggles()
		{
			int row = 0;
			foreach (var toggle in _internalToggles)
			{
				SearchFilterToggleIconView iconView = RenderToggle(toggle, FormattedStringConverterOption.Icon);
				SearchFilterToggleIconView textView = RenderToggle(toggle, FormattedStringConverterOption.Text);

				// Every row except the last gets a 10-unit bottom gap. The bound is taken from
				// Toggles, not _internalToggles.
				if (row < Toggles.Count - 1)
				{
					textView.Margin = new Thickness(0, 0, 0, 10);
					iconView.Margin = new Thickness(0, 0, 0, 10);
				}

				// RenderToggle always puts a Label inside the container, so this cast gets that
				// label.
				Label textLabel = textView.Content as Label;
				textLabel.FontSize = 13;
				textLabel.VerticalOptions = LayoutOptions.Fill;
				textLabel.VerticalTextAlignment = TextAlignment.Center;
				textLabel.HorizontalOptions = LayoutOptions.Start;
				textLabel.SetFormattedSpans("ForegroundColor", (Color)App.Current.Resources["NeutralColor"]);

				_infoContainerToggles.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				_infoContainerToggles.Children.Add(iconView);
				Grid.SetColumn(iconView, 0);
				Grid.SetRow(iconView, row);

				_infoContainerToggles.Children.Add(textView);
				Grid.SetColumn(textView, 1);
				Grid.SetRow(textView, row);
				row++;

				AutomationProperties.SetIsInAccessibleTree(iconView, true);
				AutomationProperties.SetIsInAccessibleTree(textView, true);
				// The icon's accessible name is the text that its matching row shows.
				AutomationProperties.SetName(iconView, textLabel.Text);
			}
		}

		/// <summary>
		/// Builds one tappable label for a toggle, wrapped in a SearchFilterToggleIconView. The
		/// label text comes from ToggleConverter, the tap runs the view model's
		/// ToggleFilterCommand, and the container is visible only while the toggle's IsEnabled is
		/// true.
		/// </summary>
		private SearchFilterToggleIconView RenderToggle(SearchToggle toggle, FormattedStringConverterOption type)
		{
			// The parameter identifies the toggle both in the tap command and in the list-contains
			// test. Enum toggles use their Id, and any other toggle uses the toggle object itself.
			object parameter = toggle.Toggle;
			EnumToggleValueGlyphModel<TEnum> enumMatchToggle = toggle.Toggle as EnumToggleValueGlyphModel<TEnum>;
			if (enumMatchToggle != null)
			{
				parameter = enumMatchToggle.Id;
			}

			var textLabel = new Label
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.Center,
				Style = (Style)App.Current.Resources["IconFontLabel"],
			};

			// The converter parameter combines Toggle with the requested Icon or Text option.
			Binding toggleBinding = new Binding(".", source: toggle.Toggle, converter: ToggleConverter, converterParameter: FormattedStringConverterOption.Toggle | type);
			textLabel.SetBinding(Label.FormattedTextProperty, toggleBinding);
			TapGestureRecognizer tapRecognizer = new TapGestureRecognizer();

			Binding commandBinding = new Binding(nameof(BaseSearchFilterViewModel<TFilter>.ToggleFilterCommand), source: ViewModel);
			tapRecognizer.SetBinding(TapGestureRecognizer.CommandProperty, commandBinding);
			tapRecognizer.SetValue(TapGestureRecognizer.CommandParameterProperty, parameter);
			textLabel.GestureRecognizers.Add(tapRecognizer);

			// The trigger fires while the view model's Toggles list contains this toggle's
			// parameter, which marks the toggle as active.
			DataTrigger toggleTrigger = new DataTrigger(typeof(Label))
			{
				Binding = new Binding("Toggles", source: ViewModel, converter: _listContainsConverter, converterParameter: parameter),
				Value = true,
			};
			// Only the icon variant switches to the Toggled rendering. The text variant gets a
			// fixed span font size of 14.
			if (type == FormattedStringConverterOption.Icon)
			{
				toggleTrigger.Setters.Add(
					new Setter()
					{
						Property = Label.FormattedTextProperty,
						Value = new Binding(".", source: toggle.Toggle, converter: ToggleConverter, converterParameter: FormattedStringConverterOption.Toggled | FormattedStringConverterOption.Toggle | type)
					});
				textLabel.Triggers.Add(toggleTrigger);
			}
			else
			{
				textLabel.SetFormattedSpans("FontSize", 14);
			}

			SearchFilterToggleIconView container = new SearchFilterToggleIconView()
			{
				VerticalOptions = LayoutOptions.FillAndExpand,
				BackgroundColor = Color.Transparent,
				Content = textLabel
			};
			// The toggle's own triggers are copied onto the container, so they act on the wrapper
			// and not on the label.
			if (container.Triggers != null)
			{
				foreach (TriggerBase trigger in toggle.Triggers)
				{
					container.Triggers.Add(trigger);
				}
			}

			Binding isEnabledBinding = new Binding(nameof(toggle.IsEnabled), source: toggle);
			container.SetBinding(IsVisibleProperty, isEnabledBinding);

			return container;
		}

		/// <summary>
		/// Shows the right arrow when scrolled to the start and the left arrow when ScrollX reaches
		/// the viewport width. Positions in between leave the arrows as they are.
		/// </summary>
		private void OnTogglesScrolled(object sender, ScrolledEventArgs e)
		{
			if (e.ScrollX == 0)
			{
				DisplayDirectionals();
			}
			else if (e.ScrollX >= _togglesScroll.Width)
			{
				DisplayDirectionals(true);
			}
		}

		/// <summary>
		/// The arrows are placed later in the same grid column as the scroll view. Start and End
		/// alignment make them overlay its edges, and both start hidden.
		/// </summary>
		private void SetupTogglesContainer()
		{
			_scrollLeftContainer = new ContentView()
			{
				Content = new Label
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					TextColor = (Color)App.Current.Resources["NeutralColor"],
					Style = (Style)App.Current.Resources["IconFontLabel"],
					Text = Font.IconFont.Left
				},
				Padding = 0,
				WidthRequest = 40,
				IsVisible = false,
				BackgroundColor = (Color)App.Current.Resources["LightNeutralColor"],
				HorizontalOptions = LayoutOptions.Start
			};
			// The tap command receives Direction.Left. The right arrow sends Direction.Right.
			_scrollLeftContainer.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = _scrollTogglesCommand,
				CommandParameter = Direction.Left
			});

			_scrollRightContainer = new ContentView
			{
				Content = new Label
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					TextColor = (Color)App.Current.Resources["NeutralColor"],
					Style = (Style)App.Current.Resources["IconFontLabel"],
					Text = Font.IconFont.Right
				},
				Padding = 0,
				IsVisible = false,
				WidthRequest = 40,
				BackgroundColor = (Color)App.Current.Resources["LightNeutralColor"],
				HorizontalOptions = LayoutOptions.End
			};
			_scrollRightContainer.GestureRecognizers.Add(new TapGestureRecognizer()
			{
				Command = _scrollTogglesCommand,
				CommandParameter = Direction.Right
			});
			_togglesContainer = new Grid()
			{
				ColumnSpacing = 0,
				ColumnDefinitions = new ColumnDefinitionCollection()
			};

			_togglesScrollContent = new Grid()
			{
				ColumnSpacing = 0,
				ColumnDefinitions = new ColumnDefinitionCollection()
			};

			_togglesScroll = new ScrollView()
			{
				Padding = 0,
				Orientation = ScrollOrientation.Horizontal,
				Content = _togglesScrollContent,
			};

			// Width changes on both the scroll view and its content are watched, so the arrows can
			// appear once layout shows the content overflowing.
			_togglesScroll.Scrolled += OnTogglesScrolled;
			_togglesScrollContent.PropertyChanged += OnTogglesScrollPropertyChanged;
			_togglesScroll.PropertyChanged += OnTogglesScrollPropertyChanged;
		}

		/// <summary>
		/// Adds columns without clearing them. ResetToggles empties _togglesContainer and
		/// _togglesScrollContent before calling this.
		/// </summary>
		private void SetupTogglesContainerToggles()
		{
			int column = 0;
			// The info button, splitter, scroll view and arrows are added only when there is at
			// least one toggle. With none, the bar stays empty.
			if (_internalToggles != null && _internalToggles.Any())
			{
				var infoIconLabel = new Label()
				{
					VerticalOptions = LayoutOptions.Center,
					HorizontalOptions = LayoutOptions.Center,
					Style = (Style)App.Current.Resources["IconFontLabel"],
					Text = Font.IconFont.Information
				};

				var infoButton = new ContentView()
				{
					BackgroundColor = Color.Transparent,
					WidthRequest = 40,
					Content = infoIconLabel,
					VerticalOptions = LayoutOptions.FillAndExpand
				};
				AutomationProperties.SetIsInAccessibleTree(infoButton, true);
				AutomationProperties.SetName(infoButton, "Filter More Information");

				infoButton.GestureRecognizers.Add(
					new TapGestureRecognizer()
					{
						Command = _toggleInfoCommand,
					});

				// While the info panel is open, the info icon switches to its filled glyph and
				// colours.
				DataTrigger infoOpenTrigger = new DataTrigger(typeof(Label))
				{
					Binding = new Binding(nameof(_infoContainer.IsVisible), source: _infoContainer),
					Value = true
				};
				infoOpenTrigger.Setters.Add(new Setter { Property = Label.TextProperty, Value = Font.IconFont.InformationFilled });
				infoOpenTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = (Color)App.Current.Resources["Special4Color"] });
				infoOpenTrigger.Setters.Add(new Setter { Property = Label.TextColorProperty, Value = (Color)App.Current.Resources["PrimaryColor"] });
				infoIconLabel.Triggers.Add(infoOpenTrigger);

				_togglesContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				_togglesContainer.Children.Add(infoButton);
				Grid.SetColumn(infoButton, 0);

				var splitter = new BoxView
				{
					WidthRequest = 1,
					BackgroundColor = (Color)App.Current.Resources["Special4Color"],
					Margin = new Thickness(0, 10, 10, 10),
				};

				DataTrigger splitterTrigger = new DataTrigger(typeof(BoxView))
				{
					Binding = new Binding(nameof(_infoContainer.IsVisible), source: _infoContainer),
					Value = true
				};
				splitterTrigger.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.Transparent });
				splitter.Triggers.Add(splitterTrigger);

				_togglesContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				_togglesContainer.Children.Add(splitter);
				Grid.SetColumn(splitter, 1);
				// Column 2 takes the remaining width, so the scroll view and both arrows share it.
				_togglesContainer.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
				_togglesContainer.Children.Add(_togglesScroll);
				Grid.SetColumn(_togglesScroll, 2);

				_togglesContainer.Children.Add(_scrollLeftContainer);
				Grid.SetColumn(_scrollLeftContainer, 2);

				_togglesContainer.Children.Add(_scrollRightContainer);
				Grid.SetColumn(_scrollRightContainer, 2);

				column = 2;
			}

			// One Auto column is added to the scroll content per toggle, and each icon goes to the
			// next index, counting up from column.
			foreach (var toggle in _internalToggles)
			{
				var icon = RenderToggle(toggle, FormattedStringConverterOption.Icon);

				// The text form of the toggle becomes the icon's accessible name. If the converter
				// returns null, no name is set.
				object labelText = ToggleConverter.Convert(toggle.Toggle, null, FormattedStringConverterOption.Text, CultureInfo.CurrentCulture);
				if (labelText != null)
				{
					AutomationProperties.SetIsInAccessibleTree(icon, true);
					AutomationProperties.SetName(icon, labelText.ToString());
				}

				icon.Margin = new Thickness(0, 0, 20, 0);
				_togglesScrollContent.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
				_togglesScrollContent.Children.Add(icon);
				Grid.SetColumn(icon, column);
				column++;
			}
		}

		/// <summary>
		/// Builds every container in a fixed order, then lays the containers into the parent grid.
		/// Toggle icons are not built here; ResetToggles adds them later.
		/// </summary>
		private void Render()
		{
			SetupSearch();
			SetupInfoContainer();
			SetupTogglesContainer();
			SetupFilterContainer();
			SetupActionsContainer();
			SetupParentContainer();

			_filterContainer.Children.Add(_search);
			Grid.SetColumn(_search, 0);

			// The picker starts hidden. SetShowListPicker shows it in the column it shares with
			// the toggles bar.
			ListPicker.IsVisible = false;
			_filterContainer.Children.Add(ListPicker);
			Grid.SetColumn(ListPicker, 1);

			_filterContainer.Children.Add(_togglesContainer);
			Grid.SetColumn(_togglesContainer, 1);

			_parentContainer.Children.Add(_filterContainer);
			Grid.SetRow(_filterContainer, 0);
			Grid.SetColumn(_filterContainer, 0);

			_parentContainer.Children.Add(_actionsContainer);
			Grid.SetRow(_actionsContainer, 0);
			Grid.SetColumn(_actionsContainer, 1);

			// The info panel spans both columns of row 1, below the bar.
			_parentContainer.Children.Add(_infoContainer);
			Grid.SetRow(_infoContainer, 1);
			Grid.SetColumn(_infoContainer, 0);
			Grid.SetColumnSpan(_infoContainer, 2);

			Padding = new Thickness(10, 0, 10, 0);
			Content = _parentContainer;
		}

		/// <summary>
		/// Does nothing while the content fits in the viewport. The first call with overflowing
		/// content shows only the right arrow. Later calls show the left arrow at the end and the
		/// right arrow elsewhere. Example: content 600 wide, viewport 300: the first call shows
		/// right, and after scrolling right isEnd is true, so left shows and right hides.
		/// </summary>
		private void DisplayDirectionals(bool isEnd = false)
		{
			if (_togglesScrollContent.Width <= _togglesScroll.Width)
			{
				return;
			}

			if (!_didInitialDirectionals)
			{
				_scrollRightContainer.IsVisible = true;
				_didInitialDirectionals = true;
			}
			else
			{
				_scrollRightContainer.IsVisible = !isEnd;
				_scrollLeftContainer.IsVisible = isEnd;
			}
		}

		private async Task OnScrollToggles(Direction direction)
		{
			var isEnd = direction == Direction.Right;
			// Scrolls to x equal to the viewport width, or back to 0. Example: with a viewport 300
			// wide, Right scrolls to 300.
			await _togglesScroll.ScrollToAsync(isEnd ? _togglesScroll.Width : 0, 0, true);
			DisplayDirectionals(direction == Direction.Right);
		}

		private void OnTogglesScrollPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			// Runs only until the first directional display has happened. After that, arrows
			// change only on scroll.
			if (e.PropertyName == nameof(_togglesScrollContent.Width) && !_didInitialDirectionals)
			{
				DisplayDirectionals();
			}
		}

		/// <summary>
		/// Opens or closes the search bar by animating its WidthRequest over 200 ms. Opening hides
		/// the toggles bar and picker at once. Closing clears the text and fades them back in over
		/// 500 ms each. Example: parent width 400, ColumnSpacing 0, searchPadding 25 and an actions
		/// width of 40 give 335, so opening animates 0 to 335 and closing animates 335 to 0.
		/// </summary>
		protected void AnimateSearchToggle()
		{
			if (_isAnimating)
			{
				return;
			}

			_isAnimating = true;

			// An open info panel is closed first. force lets that call run even though
			// _isAnimating was just set.
			if (_infoContainer.IsVisible)
			{
				AnimateInfoToggle(force: true);
			}

			int searchPadding = 25;
			double parentWidth = _parentContainer.Width;
			double parentSpacing = _parentContainer.ColumnSpacing;
			double actionsWidth = 40;
			double buffer = parentSpacing + searchPadding;
			double width = parentWidth - (actionsWidth + buffer);
			double animationStart = width;
			double animationEnd = 0;

			//First click results in toggles being hidden
			if (_search.IsVisible == false)
			{
				// The search bar's IsVisible switches on every search-mode trigger at once.
				_search.IsVisible = true;
				animationStart = 0;
				animationEnd = parentWidth - (actionsWidth + buffer);
				if (_FilterBarEnabled)
				{
					_togglesContainer.Opacity = 0;
					_togglesContainer.IsVisible = false;
				}
				if (_ListPickerEnabled)
				{
					ListPicker.Opacity = 0;
					ListPicker.IsVisible = false;
				}
			}

			var animation = new Animation(d => _search.WidthRequest = d, animationStart, animationEnd, Easing.Linear);

			// The finished callback compares start and end to tell a close from an open. Only
			// after a close does it hide the bar, clear its text and restore the hidden elements.
			animation.Commit(_search, "SearchAnimation", rate: 1, length: 200, finished: async (d, result) =>
			{
				if (animationEnd < animationStart)
				{
					_search.Unfocus();
					_search.IsVisible = false;
					_search.Text = null;
					if (_FilterBarEnabled)
					{
						_togglesContainer.IsVisible = true;
						await _togglesContainer.FadeTo(1, 500, Easing.Linear);
					}
					if (_ListPickerEnabled)
					{
						ListPicker.IsVisible = true;
						await ListPicker.FadeTo(1, 500, Easing.Linear);
					}
				}
				else
				{
					_search.Focus();
				}

				// Cleared only after the awaited fades finish, so taps during the fade-in are
				// ignored.
				_isAnimating = false;
			});
		}

		/// <summary>
		/// Opens or closes the info panel by animating its HeightRequest over 200 ms. The target is
		/// the total width of the visible toggle icons plus 12 for each gap between them. Example:
		/// three icons 30 wide give 90 + 24 = 114.
		/// </summary>
		protected void AnimateInfoToggle(bool force = false)
		{
			if (_isAnimating && !force)
			{
				return;
			}

			_isAnimating = true;

			IEnumerable<View> toggles = _toggles;
			// Math.Max keeps spacing at 0 when no icon is visible.
			var spacing = (Math.Max(0, toggles.Count() - 1)) * 12;
			var infoHeight = toggles.Sum(x => x.Width) + spacing;
			double animationStart = infoHeight;
			double animationEnd = 0;

			if (!_infoContainer.IsVisible)
			{
				_infoContainer.IsVisible = true;
				animationStart = 0; 
				animationEnd = infoHeight;
			}
			else
			{
				// The row content is hidden before a close starts, and it reappears only after an
				// open completes.
				_infoContainerToggles.IsVisible = false;
			}

			var animation = new Animation(d => _infoContainer.HeightRequest = d, animationStart, animationEnd, Easing.Linear);

			// Like the search animation, this one is committed on _search, but under its own name.
			animation.Commit(_search, "InfoAnimation", rate: 1, length: 200, finished: (d, result) =>
			{
				if (animationEnd < animationStart)
				{
					_infoContainer.IsVisible = false;
				}
				else
				{
					_infoContainerToggles.IsVisible = true;
				}

				_isAnimating = false;
			});
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Calls SearchTextChangedCommand only when it is set and CanExecute accepts the raw text.
		/// Empty or whitespace-only text is passed as null. Example: "  " becomes null, while "ab"
		/// passes unchanged.
		/// </summary>
		private void SearchTextChanged(object sender, TextChangedEventArgs e)
		{
			if (SearchTextChangedCommand != null && SearchTextChangedCommand.CanExecute(e.NewTextValue))
			{
				var result = e.NewTextValue;

				if (string.IsNullOrEmpty(result) || string.IsNullOrWhiteSpace(result))
				{
					result = null;
				}

				SearchTextChangedCommand.Execute(result);
			}
		}

		#endregion

		#region Base Theme View Implements

		/// <summary>
		/// Calls the base SetBindings first, then links this view to the view model. The tap
		/// commands are also created here.
		/// </summary>
		protected override void SetBindings()
		{
			base.SetBindings();
			Binding searchTextChangedCommandBinding = new Binding(nameof(BaseSearchFilterViewModel<TFilter>.SearchTextChangedCommand), source: ViewModel);
			SetBinding(SearchTextChangedCommandProperty, searchTextChangedCommandBinding);

			// The view model's DefaultTogglesProperty follows this view's DefaultToggles.
			Binding defaultTogglesBinding = new Binding(nameof(DefaultToggles), source: this);
			(ViewModel as BindableObject)?.SetBinding(BaseSearchFilterViewModel<TFilter>.DefaultTogglesProperty, defaultTogglesBinding);
			// The view starts from the view model's filter, so the two-way binding does not null it.
			Model = (TFilter)(ViewModel as BindableObject)?.GetValue(BaseSearchFilterViewModel<TFilter>.ModelProperty);
			Binding modelBinding = new Binding(nameof(Model), source: this)
			{
				Mode = BindingMode.TwoWay
			};
			(ViewModel as BindableObject)?.SetBinding(BaseSearchFilterViewModel<TFilter>.ModelProperty, modelBinding);

			// Init flows one way from this view into the view model's InitProperty.
			Binding filterInitBinding = new Binding(nameof(Init), source: this);
			(ViewModel as BindableObject)?.SetBinding(BaseSearchFilterViewModel<TFilter>.InitProperty, filterInitBinding);

			// All three commands run the animation and scroll methods of this instance.
			_toggleSearchCommand = new Command(AnimateSearchToggle);
			_toggleInfoCommand = new Command(() => AnimateInfoToggle());
			_scrollTogglesCommand = new Command<Direction>(async direction => await OnScrollToggles(direction));
		}

		/// <summary>
		/// Rebuilds both toggle layouts from Toggles. A null or empty Toggles returns at once and
		/// keeps the existing layout and _internalToggles.
		/// </summary>
		private void ResetToggles()
		{
			if (Toggles == null || Toggles.Count < 1)
			{
				return;
			}

			_internalToggles.Clear();
			var defaults = new List<SearchToggle>();
			foreach (var toggle in Toggles)
			{
				var internalToggle = new SearchToggle
				{
					Toggle = toggle
				};

				// An item that is already a SearchToggle is used as it is, together with its
				// triggers and IsEnabled.
				var searchToggle = toggle as SearchToggle;
				if (searchToggle != null)
				{
					internalToggle = searchToggle;
				}

				_internalToggles.Add(internalToggle);
				// Enum toggles flagged IsDefault add their Id, wrapped in a SearchToggle, to the
				// defaults list.
				if (typeof(EnumToggleValueGlyphModel<TEnum>).IsAssignableFrom(toggle.GetType()))
				{
					var enumMatchToggle = (EnumToggleValueGlyphModel<TEnum>)toggle;
					if (enumMatchToggle.IsDefault)
					{
						defaults.Add(new SearchToggle { Toggle = enumMatchToggle.Id });
					}
				}
			}

			// DefaultToggles is filled only while it is still null, so the first non-empty set of
			// defaults is kept when Toggles is replaced later.
			if (DefaultToggles == null && defaults.Any())
			{
				DefaultToggles = defaults;
			}

			// Both setup methods add rows and columns without clearing what is already there, so
			// the grids are emptied first before the layout is built again.
			_infoContainerToggles.Children.Clear();
			_infoContainerToggles.RowDefinitions.Clear();
			_togglesContainer.Children.Clear();
			_togglesContainer.ColumnDefinitions.Clear();
			_togglesScrollContent.Children.Clear();
			_togglesScrollContent.ColumnDefinitions.Clear();
			// The info rows are built before the bar icons. Each builder calls RenderToggle, so
			// every toggle gets separate label instances in the two layouts.
			SetupInfoContainerToggles();
			SetupTogglesContainerToggles();
		}

		/// <summary>
		/// Runs for every property change, including the one DefaultToggles raises, but only a
		/// change to Toggles rebuilds the toggle layouts.
		/// </summary>
		protected override void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			base.OnPropertyChanged(propertyName);

			if (propertyName == nameof(Toggles))
			{
				ResetToggles();
			}
		}

		#endregion
	}
}
