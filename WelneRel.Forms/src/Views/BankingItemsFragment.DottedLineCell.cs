/*
 * Builds list cell templates whose rows are a DottedLine showing an item's Id on the left and its
 * Value on the right. Both templates share one cell factory. Bindings come from calling the
 * ElementExtension markup extension directly, with a small service provider that hands it the
 * target object and property. Colors are looked up in the view's own resources before the
 * application's.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;
namespace WelneRel.Forms.Views
{
	public partial class BankingItemsFragment : MaskedContentView
	{
		DataTemplate CreateBankingBalancesTemplate()
		{
			// Each call of the factory yields a fresh cell, so rows never share a DottedLine.
			return new DataTemplate(CreateDottedLineCell);
		}

		DataTemplate CreateBankingItemTemplate()
		{
			return new DataTemplate(CreateDottedLineCell);
		}

		object CreateDottedLineCell()
		{
			var line = new DottedLine
			{
				VerticalOptions = LayoutOptions.Center,
				HorizontalOptions = LayoutOptions.FillAndExpand,
			};
			line.SetBinding(DottedLine.LeftTextProperty, ProvideElementBinding("Id", line, DottedLine.LeftTextProperty));
			line.SetBinding(DottedLine.RightTextProperty, ProvideElementBinding("Value", line, DottedLine.RightTextProperty));
			line.LeftColor = FindColor("DarkGrayText");
			line.RightColor = FindColor("DarkGrayText");
			line.BackgroundColor = Color.Transparent;
			return new ViewCell { View = line };
		}

		static BindingBase ProvideElementBinding(string path, object target, BindableProperty property)
		{
			var extension = new ElementExtension { Path = path };
			return ((IMarkupExtension<BindingBase>)extension).ProvideValue(new ValueTargetProvider(target, property));
		}

		Color FindColor(string key)
		{
			object value;
			// Local resources take precedence; the key is looked up application-wide only when the
			// view has none or lacks it.
			if (Resources != null && Resources.TryGetValue(key, out value))
				return (Color)value;
			return (Color)Application.Current.Resources[key];
		}

		sealed class ValueTargetProvider : IServiceProvider, IProvideValueTarget
		{
			readonly object targetObject;
			readonly object targetProperty;

			public ValueTargetProvider(object targetObject, object targetProperty)
			{
				this.targetObject = targetObject;
				this.targetProperty = targetProperty;
			}

			public object TargetObject
			{
				get { return targetObject; }
			}

			public object TargetProperty
			{
				get { return targetProperty; }
			}

			public object GetService(Type serviceType)
			{
				// Only IProvideValueTarget is served; any other service request gets null.
				return serviceType == typeof(IProvideValueTarget) ? this : null;
			}
		}
	}
}
