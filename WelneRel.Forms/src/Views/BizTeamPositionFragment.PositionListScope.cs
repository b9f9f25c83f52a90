/*
 * Builds by hand the per-item view for a position list: a DottedLine whose visibility and both
 * texts are bound to the item's Value and Id, and whose colours come from a static resource. Each
 * markup extension receives a service provider carrying the target chain (the target, then
 * parentValues) and the line's name scope, so resource lookups can walk outward through parent
 * objects. parentValues must be set before LoadDataTemplate runs, because WithParents reads its
 * Length.
 */
using System;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
    public partial class BizTeamPositionFragment : MaskedContentView
    {
		private sealed partial class PositionListScope
		{
			internal sealed class PositionLineTemplate
			{
				internal object[] parentValues;
				internal BizTeamPositionFragment root;

				internal object LoadDataTemplate()
				{
					var line = new DottedLine();
					var visibleBinding = new ElementExtension();
					var leftTextBinding = new ElementExtension();
					var rightTextBinding = new ElementExtension();

					var nameScope = new NameScope();
					// The line holds the name scope; the binding extensions, not bindable objects,
					// reach it through the service provider.
					NameScope.SetNameScope(line, nameScope);

					// Hidden while the value equals "0"
					visibleBinding.Path = "Value";
					// The converter's target chain starts with the extension itself, then the
					// line, then the parents, and names the Converter property as the target.
					visibleBinding.Converter = (IValueConverter)ProvideResource("notEquals",
						CreateServiceProvider(WithParents(visibleBinding, line), typeof(WelneRel.Forms.Xaml.BindingExtension).GetProperty("Converter"), nameScope));
					visibleBinding.ConverterParameter = "0";
					line.SetBinding(VisualElement.IsVisibleProperty, ProvideBinding(visibleBinding, VisualElement.IsVisibleProperty, line, nameScope));

					leftTextBinding.Path = "Id";
					line.SetBinding(DottedLine.LeftTextProperty, ProvideBinding(leftTextBinding, DottedLine.LeftTextProperty, line, nameScope));

					rightTextBinding.Path = "Value";
					line.SetBinding(DottedLine.RightTextProperty, ProvideBinding(rightTextBinding, DottedLine.RightTextProperty, line, nameScope));

					// Both text colours come from the one "Gray" resource, so changing that
					// resource recolours the whole line.
					line.LeftColor = ProvideColor("Gray", DottedLine.LeftColorProperty, line, nameScope);
					line.RightColor = ProvideColor("Gray", DottedLine.RightColorProperty, line, nameScope);
					// FillAndExpand lets the line take the row's full width, which a dotted leader
					// between two texts needs.
					line.HorizontalOptions = LayoutOptions.FillAndExpand;
					line.VerticalOptions = LayoutOptions.Center;
					return line;
				}

				private object[] WithParents(params object[] targets)
				{
					// Targets come first, nearest object first. For example, one target plus three
					// parents gives a four-slot array: the target at index 0 and the parents at 1
					// to 3.
					var values = new object[targets.Length + parentValues.Length];
					Array.Copy(targets, 0, values, 0, targets.Length);
					Array.Copy(parentValues, 0, values, targets.Length, parentValues.Length);
					return values;
				}

				private static IServiceProvider CreateServiceProvider(object[] targets, object targetProperty, INameScope nameScope)
				{
					var provider = new XamlServiceProvider();
					provider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(targets, targetProperty));
					// The interface is looked up by name so the provider is registered under
					// INameScopeProvider rather than under the concrete class.
					provider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
					return provider;
				}

				private BindingBase ProvideBinding(ElementExtension binding, BindableProperty property, DottedLine line, INameScope nameScope)
				{
					// The cast selects the typed ProvideValue, so the result is a BindingBase that
					// SetBinding accepts directly.
					return ((IMarkupExtension<BindingBase>)binding).ProvideValue(CreateServiceProvider(WithParents(line), property, nameScope));
				}

				private Color ProvideColor(string key, BindableProperty property, DottedLine line, INameScope nameScope)
				{
					// The cast throws InvalidCastException if the resource under this key is not a
					// Color.
					return (Color)ProvideResource(key, CreateServiceProvider(WithParents(line), property, nameScope));
				}

				private static object ProvideResource(string key, IServiceProvider provider)
				{
					return new StaticResourceExtension { Key = key }.ProvideValue(provider);
				}
			}
		}

		private sealed partial class PositionRowScope
		{
			/// <summary>
			/// Same shape as the line template's fields: the parent chain and the owning fragment.
			/// </summary>
			internal object[] parentValues;
			internal BizTeamPositionFragment root;
		}
	}
}
