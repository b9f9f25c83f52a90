/*
 * A XAML binding extension that binds a target property to an element found by Id through the game
 * view model's Resolver. Ids starting with "This" or "Parent" resolve against the target's binding
 * context; other ids start from the root element. The Binding uses this extension as its source
 * and reads through Value, whose getter does the lookup lazily, caches it, and can filter and sort
 * child elements. A context change or a trigger message clears the cache, swaps the converter
 * inside the long-lived WrapperConverter, subscribes again and raises a change for Value so the
 * binding reads it anew.
 */
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Because Id is the content property, {Element Score} sets Id to Score.
	/// </summary>
	[ContentProperty(nameof(ElementExtension.Id))]
	public class ElementExtension : BindingExtension
	{
		/// <summary>
		/// Value returns this placeholder when nothing was found. Its getters only ever return
		/// defaults, so paths such as Value.IsEnabled still resolve.
		/// </summary>
		internal class NullElement
		{
			public string Id { get; private set; }
			public bool IsEnabled { get; private set; }
			public bool IsRunning { get; private set; }
			public IEnumerable Elements { get; private set; }
			public TimeSpan TimeRemaining { get; private set; }
			public TimeSpan TotalTimeRemaining { get; private set; }
			public int PercentComplete { get; private set; }
			public object Value { get; private set; }
		}

		/// <summary>
		/// Stays the binding's converter for its whole life; refreshes replace only the inner
		/// Converter, so the binding never has to be rebuilt.
		/// </summary>
		class WrapperConverter : IValueConverter
		{
			public IValueConverter Converter;

			public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				if (Converter == null)
				{
					return value;
				}

				return Converter.Convert(value, targetType, parameter, culture);
			}

			public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				if (Converter == null)
				{
					return value;
				}

				return Converter.ConvertBack(value, targetType, parameter, culture);
			}
		}

		/// <summary>
		/// With no provider there is no target to follow. The first binding of the MultiBinding
		/// passes the target's binding context in here; the second reads Value as a provided
		/// binding does, and goes through the converter with the target's type.
		/// </summary>
		class ContextConverter : IValueConverter, IMultiValueConverter
		{
			public ElementExtension Extension;

			public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				// The context has to be stored before the refresh, because OnBindingContextChanged
				// reads Context to find the parent.
				Extension._context = value;
				Extension.OnBindingContextChanged(null, EventArgs.Empty);
				return value;
			}

			public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
			{
				// values[1] is what the second binding read from Value; values[0], the context,
				// was only needed for the side effect of the single-value Convert.
				return Extension._converter.Convert(values[1], targetType, parameter, culture);
			}

			public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) => value;

			public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture) => null;
		}

		private static readonly object Null = new NullElement();
		private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();
		/// <summary>
		/// Set when the provider supplied a target; otherwise _context holds the context that came
		/// in through the MultiBinding, and Context picks between the two.
		/// </summary>
		private BindableObject _target;
		private WrapperConverter _converter;
		private object _value;
		private object _context;
		/// <summary>
		/// Subscription handle, kept so it can be removed before subscribing again.
		/// </summary>
		private object _triggerHandle;
		private bool _valueEvaluated;
		private bool _isTrackingBindingContext;
		/// <summary>
		/// The field holds the delegate given to the listener for as long as the extension lives.
		/// </summary>
		private EventHandler _handler;

		public ElementExtension()
		{
			// The default Id "This" binds to the element in the target's own binding context.
			Id = "This";
		}

		public string Id { get; set; }
		public string Filter { get; set; }
		public string FilterParameter { get; set; }
		public string FilterElement { get; set; }
		public string Sort { get; set; }
		public SortDataType? SortType { get; set; }
		public string Trigger { get; set; }
		public SortDirection SortDirection { get; set; }
		public object DefaultValue { get; set; }

		public override BindingBase ProvideValue(IServiceProvider serviceProvider)
		{
			var target = (BindableObject)((IProvideValueTarget)serviceProvider?.GetService(typeof(IProvideValueTarget)))?.TargetObject;

			ElementViewModel parent;

			if (target != null && ShouldTrackBindingContext(Id))
			{
				_isTrackingBindingContext = true;
				// When the context is not an ElementViewModel, parent is null.
				parent = target.BindingContext as ElementViewModel;

				WeakBindingContextChangedListener.Create(target, _handler = OnBindingContextChanged);
			}
			else
			{
				// With no provider, the binding context comes in through the MultiBinding below.
				_isTrackingBindingContext = target == null && ShouldTrackBindingContext(Id);
				parent = _gameViewModel.RootElement;
			}

			var binding = GetBinding(parent, target);

			// Example: Id "This.Score" with no provider. The first binding's "." path hands the
			// context to ContextConverter, which stores it and refreshes; the second reads Value
			// from this extension.
			if (target == null && _isTrackingBindingContext)
			{
				var context = new ContextConverter { Extension = this };

				return new MultiBinding
				{
					Bindings = { new Binding(".", converter: context), new Binding(binding.Path, Mode, source: this) },
					Converter = context,
					ConverterParameter = ConverterParameter,
					StringFormat = StringFormat,
					Mode = BindingMode.OneWay
				};
			}

			return binding;
		}

		public Binding GetBinding(ElementViewModel parent, BindableObject target)
		{
			_target = target;

			// Path "Name" becomes "Value.Name"; an empty Path binds Value itself.
			var path = string.IsNullOrEmpty(Path) ? "Value" : "Value." + Path;

			_converter = new WrapperConverter
			{
				Converter = GetConverter(parent)
			};

			SetupTrigger(parent);

			// The source is this extension, so the binding reads the Value property below.
			var binding = new Binding(path, Mode, _converter, ConverterParameter, StringFormat, this);

			return binding;
		}

		private void SetupTrigger(ElementViewModel parent)
		{
			// Removing the old subscription first leaves at most one subscription across repeated
			// refreshes.
			if (_triggerHandle != null)
			{
				_gameViewModel.Messenger.Unsubscribe(_triggerHandle);

				_triggerHandle = null;
			}

			if (!string.IsNullOrEmpty(Trigger))
			{
				var id = _gameViewModel.Resolver.GetFullPath(Trigger, parent);

				_triggerHandle = _gameViewModel.Messenger.Subscribe<TriggerMessage>(id, OnTrigger);
			}
		}

		private void OnTrigger(TriggerMessage m)
		{
			// The refresh is posted to the main thread, where binding updates run.
			Device.BeginInvokeOnMainThread(() =>
			{
				OnBindingContextChanged(null, EventArgs.Empty);
			});
		}

		private void OnBindingContextChanged(object sender, EventArgs e)
		{
			// Clearing the cache makes the next read of Value run the lookup again.
			_value = null;
			_valueEvaluated = false;

			var parent = Context as ElementViewModel ?? _gameViewModel.RootElement;
			// The converter is rebuilt because the new element's DisplayFormat can select a
			// different one.
			var converter = GetConverter(parent);

			if (converter is Converter c)
			{
				c.Parent = parent;
			}

			_converter.Converter = converter;

			SetupTrigger(parent);

			// The binding reads Value again, which evaluates afresh.
			OnPropertyChanged(nameof(Value));
		}

		private void Evaluate()
		{
			if (_valueEvaluated)
			{
				return;
			}

			var parent = Context as ElementViewModel;

			// A context-bound id with no element context yet resolves to null, so Value returns
			// the placeholder instead of resolving against nothing.
			if (_isTrackingBindingContext && parent is null)
			{
				_value = null;
			}
			else
			{
				_value = _gameViewModel.Resolver.Lookup(Id, parent).Unwrap();
			}

			_valueEvaluated = true;
		}
		
		private object Context => _target != null ? _target.BindingContext : _context;

		public object Value
		{
			get
			{
				Evaluate();

				// Local copies, so adding "This." below leaves the properties unchanged.
				string filter = Filter;
				string sort = Sort;

				if (!string.IsNullOrEmpty(filter) || !string.IsNullOrEmpty(sort))
				{
					// Filter and sort apply only when the value is an element; anything else is
					// returned as it is.
					if (_value is ElementViewModel element)
					{
						IEnumerable<ElementViewModel> elements = element.Elements;

						if (!string.IsNullOrEmpty(filter))
						{
							// For example, Filter "Status" becomes "This.Status" and is looked up
							// against each child e.
							if (!filter.StartsWith("This.", StringComparison.OrdinalIgnoreCase))
							{
								filter = "This." + filter;
							}

							elements = elements.Where(e =>
							{
								var t = _gameViewModel.Resolver.Lookup<ElementViewModel>(filter, e);

								if (t is null)
								{
									return false;
								}

								var value = t.Value.Unwrap();

								if (value is null)
								{
									return false;
								}

								string filterValue = null;

								// FilterElement, resolved against the context, takes precedence
								// over FilterParameter; if it resolves to null, every child is
								// dropped.
								if (!string.IsNullOrEmpty(FilterElement))
								{
									var parent = Context as ElementViewModel;
									var fValue = _gameViewModel.Resolver.Lookup(FilterElement, parent);

									fValue = fValue.Unwrap();

									if (fValue is null)
									{
										return false;
									}

									filterValue = fValue.ToString();
								}
								else
								{
									filterValue = FilterParameter;
								}

								// Compares the text of both sides, so a value of 3 matches the
								// text "3".
								return value.ToString() == filterValue;
							});
						}

						if (!string.IsNullOrEmpty(sort))
						{
							if (!sort.StartsWith("This.", StringComparison.OrdinalIgnoreCase))
							{
								sort = "This." + sort;
							}

							Func<ElementViewModel, object> sortFunc = s =>
							{
								var t = _gameViewModel.Resolver.Lookup(sort, s);

								t = t.Unwrap();

								if (SortType != null)
								{
									switch (SortType.Value)
									{
										case SortDataType.Integer:
											return t.ToInt();
										case SortDataType.String:
											if (t is null)
											{
												return null;
											}

											return t.ToString().Localize();
										case SortDataType.Bool:
											return t.ToBool();
										case SortDataType.Time:
											return t.ToNullableTimeSpan();
										case SortDataType.DateTime:
											return t.ToNullableDateTime();
									}
								}

								// Without SortType, string keys sort as text and every other key
								// goes through ToInt.
								if (t is string)
								{
									return t;
								}

								return t.ToInt();
							};

							if (SortDirection == SortDirection.Ascending)
							{
								elements = elements.OrderBy(sortFunc);
							}
							else
							{
								elements = elements.OrderByDescending(sortFunc);
							}
						}

						// Each read of Value runs the filter and sort again and returns a new
						// array.
						var array = elements.ToArray();

						return new FilteredElements<ElementViewModel[]>(array);
					}
				}

				return _value ?? Null;
			}
		}

		private IValueConverter GetConverter(ElementViewModel parent)
		{
			var converter = Converter;

			// Only a binding to Value.Value with no explicit converter lets the element's
			// DisplayFormat choose the converter.
			if (converter == null && Path == nameof(this.Value))
			{
				Evaluate();

				if (_value is ElementViewModel eVM)
				{
					if (eVM.DisplayFormat != DisplayFormat.None)
					{
						converter = eVM.DisplayFormat.ToConverter();
					}
				}
			}

			// The fallback converter carries this extension's settings.
			if (converter is null)
			{
				converter = new Converter
				{
					DefaultValue = DefaultValue,
					Parent = parent,
					ToUpper = ToUpper,
					ToLower = ToLower,
					Localize = Localize,
					Tag = Tag
				};
			}

			return converter;
		}

		private bool ShouldTrackBindingContext(string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				return false;
			}

			// "This.Name" and "Parent" are tracked; "Root.X" and "ThisX" are not. The match is
			// case-sensitive.
			return id == "This" || id == "Parent" || id.StartsWith("This.") || id.StartsWith("Parent.");
		}
	}
}
