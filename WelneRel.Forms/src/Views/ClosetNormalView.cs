/*
 * Builds in code the data template for a centred horizontal row of gear buttons: Flip, Upgrade,
 * Equip and Unequip, in that order. LoadDataTemplate creates every element first and attaches one
 * shared name scope to them. It then sets up each button and passes it to AddButton, which applies
 * the common size, text and font and appends it to the row. Commands, resource colours and
 * visibility bindings come from markup extensions. Each extension receives a provider from
 * CreateServiceProvider, which carries the target property, the chain of elements and that name
 * scope.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class ClosetNormalView : WelneRel.Forms.Xaml.Border
	{
		private sealed partial class GearButtonsTemplate
		{
			/// <summary>
			/// Every call builds a fresh tree with its own name scope and returns the StackLayout
			/// as the template root.
			/// </summary>
			internal object LoadDataTemplate ()
			{
				var layout = new StackLayout ();
				var flipButton = new WelneRel.Forms.Xaml.Button ();
				var upgradeButton = new WelneRel.Forms.Xaml.Button ();
				var upgradeVisibility = new ElementExtension ();
				var equipButton = new WelneRel.Forms.Xaml.Button ();
				var equipVisibility = new ElementExtension ();
				var unequipButton = new WelneRel.Forms.Xaml.Button ();
				var unequipVisibility = new ElementExtension ();

				// One name scope is shared by the layout, every button and, through its provider,
				// every visibility extension, so names registered by one element resolve from any
				// other within this template instance.
				var nameScope = new NameScope ();
				NameScope.SetNameScope (layout, nameScope);
				NameScope.SetNameScope (flipButton, nameScope);
				NameScope.SetNameScope (upgradeButton, nameScope);
				NameScope.SetNameScope (equipButton, nameScope);
				NameScope.SetNameScope (unequipButton, nameScope);

				layout.SetValue (StackLayout.OrientationProperty, StackOrientation.Horizontal);
				layout.SetValue (View.HorizontalOptionsProperty, LayoutOptions.Center);
				// Scale extensions are given a null provider, so they compute their value without
				// any target context.
				var margin = new ScaleThicknessExtension ();
				margin.Value = new Thickness (0, 8, 0, 2);
				layout.SetValue (View.MarginProperty, ((IMarkupExtension<Thickness>)margin).ProvideValue (null));

				flipButton.SetValue (WelneRel.Forms.Xaml.Button.ElementIdProperty, "Gear-Flip");
				// Opens GearFlipItemView forward as a popup and hands it this row's binding
				// context.
				flipButton.SetValue (WelneRel.Forms.Xaml.Button.CommandProperty, Navigate (typeof(GearFlipItemView), flipButton, layout, nameScope));
				flipButton.SetValue (WelneRel.Forms.Xaml.Border.BorderColorProperty, Color.White);
				flipButton.SetValue (WelneRel.Forms.Xaml.Border.BorderWidthProperty, Scale (3d));
				AddButton (layout, flipButton, "Flip");

				upgradeButton.SetValue (WelneRel.Forms.Xaml.Button.ElementIdProperty, "Gear-Upgrade");
				// Visibility is bound to the Value of the element "This.Type", passed through the
				// "notEquals" converter with parameter "6".
				BindVisibility (upgradeVisibility, "notEquals", "6", "This.Type", upgradeButton, layout, nameScope);
				upgradeButton.SetValue (WelneRel.Forms.Xaml.Button.CommandProperty, Navigate (typeof(GearUpgradeItemView), upgradeButton, layout, nameScope));
				// Border and text colour read the same resource key, but each lookup gets its own
				// provider naming the property it serves.
				upgradeButton.BorderColor = (Color)StaticResource ("GearPurchasedLabel", CreateServiceProvider (WelneRel.Forms.Xaml.Border.BorderColorProperty, nameScope, upgradeButton, layout));
				upgradeButton.TextColor = (Color)StaticResource ("GearPurchasedLabel", CreateServiceProvider (WelneRel.Forms.Xaml.Button.TextColorProperty, nameScope, upgradeButton, layout));
				upgradeButton.SetValue (WelneRel.Forms.Xaml.Border.BorderWidthProperty, Scale (3d));
				AddButton (layout, upgradeButton, "Upgrade");

				equipButton.SetValue (WelneRel.Forms.Xaml.Button.ElementIdProperty, "Gear-Equip");
				// Equip and Unequip watch the same element and parameter "1", but with the
				// converter keys "notEquals" and "equals".
				BindVisibility (equipVisibility, "notEquals", "1", "This.EquipActiveSlotStatus", equipButton, layout, nameScope);
				var equip = new ActionExtension ();
				// The action receives "This.Id" under the parameter name "_ItemId". Unequip below
				// sets no parameter.
				equip.ParameterName = "_ItemId";
				equip.ParameterElement = "This.Id";
				equip.Id = "DalvaVan.Game.Systems.Gear.Logic.Equip";
				equipButton.SetValue (WelneRel.Forms.Xaml.Button.CommandProperty, ((IMarkupExtension<ICommand>)equip).ProvideValue (CreateServiceProvider (WelneRel.Forms.Xaml.Button.CommandProperty, nameScope, equipButton, layout)));
				equipButton.BackgroundColor = (Color)StaticResource ("DarkPurple", CreateServiceProvider (VisualElement.BackgroundColorProperty, nameScope, equipButton, layout));
				AddButton (layout, equipButton, "Equip");

				unequipButton.SetValue (WelneRel.Forms.Xaml.Button.ElementIdProperty, "Gear-Unequip");
				BindVisibility (unequipVisibility, "equals", "1", "This.EquipActiveSlotStatus", unequipButton, layout, nameScope);
				var unequip = new ActionExtension ();
				unequip.Id = "This.Unequip";
				unequipButton.SetValue (WelneRel.Forms.Xaml.Button.CommandProperty, ((IMarkupExtension<ICommand>)unequip).ProvideValue (CreateServiceProvider (WelneRel.Forms.Xaml.Button.CommandProperty, nameScope, unequipButton, layout)));
				unequipButton.BackgroundColor = (Color)StaticResource ("DarkPurple", CreateServiceProvider (VisualElement.BackgroundColorProperty, nameScope, unequipButton, layout));
				AddButton (layout, unequipButton, "Unequip");

				return layout;
			}

			/// <summary>
			/// Returns a forward popup navigation command to viewType that passes the binding
			/// context along. Its provider targets the Command property, with the button first and
			/// then the layout in the chain.
			/// </summary>
			ICommand Navigate (Type viewType, WelneRel.Forms.Xaml.Button button, StackLayout layout, INameScope nameScope)
			{
				var navigation = new NavigateExtension ();
				navigation.Mode = NavigationMode.Popup;
				navigation.Type = viewType;
				navigation.PassBindingContext = true;
				navigation.Operation = NavigationOperation.Forward;
				return ((IMarkupExtension<ICommand>)navigation).ProvideValue (CreateServiceProvider (WelneRel.Forms.Xaml.Button.CommandProperty, nameScope, button, layout));
			}

			/// <summary>
			/// The ElementExtension reads Path "Value" of the element named by elementId. The
			/// converter is resolved against the BindingExtension Converter property, with the
			/// extension itself leading the chain. The resulting BindingBase is then bound to
			/// IsVisible.
			/// </summary>
			void BindVisibility (ElementExtension visibility, string converterKey, string converterParameter, string elementId, WelneRel.Forms.Xaml.Button button, StackLayout layout, INameScope nameScope)
			{
				visibility.Path = "Value";
				visibility.Converter = (IValueConverter)StaticResource (converterKey, CreateServiceProvider (typeof(WelneRel.Forms.Xaml.BindingExtension).GetRuntimeProperty ("Converter"), nameScope, visibility, button, layout));
				visibility.ConverterParameter = converterParameter;
				visibility.Id = elementId;
				var binding = ((IMarkupExtension<BindingBase>)visibility).ProvideValue (CreateServiceProvider (VisualElement.IsVisibleProperty, nameScope, button, layout));
				button.SetBinding (VisualElement.IsVisibleProperty, binding);
			}

			/// <summary>
			/// The order of calls fixes the order of the children. Each button requests 75 by 37
			/// scaled units, with font 13 and corner radius 6.
			/// </summary>
			static void AddButton (StackLayout layout, WelneRel.Forms.Xaml.Button button, string textId)
			{
				button.SetValue (VisualElement.HeightRequestProperty, Scale (37d));
				button.SetValue (VisualElement.WidthRequestProperty, Scale (75d));
				button.SetValue (View.VerticalOptionsProperty, LayoutOptions.Center);
				button.SetValue (View.HorizontalOptionsProperty, LayoutOptions.Center);
				// The displayed text is the localized, upper-cased string for textId, not textId
				// itself.
				button.SetValue (WelneRel.Forms.Xaml.Button.TextProperty, Localize (textId));
				button.SetValue (WelneRel.Forms.Xaml.Button.FontSizeProperty, Scale (13d));
				button.SetValue (WelneRel.Forms.Xaml.Border.BorderRadiusProperty, Scale (6d));
				layout.Children.Add (button);
			}

			static double Scale (double value)
			{
				var scale = new ScaleExtension ();
				scale.Value = value;
				// For example, Scale(3d) gives the border width used on Flip and Upgrade after
				// scaling.
				return ((IMarkupExtension<double>)scale).ProvideValue (null);
			}

			static string Localize (string id)
			{
				var localize = new LocalizeExtension ();
				localize.ToUpper = true;
				localize.Id = id;
				return ((IMarkupExtension<string>)localize).ProvideValue (null);
			}

			/// <summary>
			/// The provider lets the extension walk the target chain to find the resource for key.
			/// </summary>
			static object StaticResource (string key, IServiceProvider serviceProvider)
			{
				var resource = new Xamarin.Forms.Xaml.StaticResourceExtension ();
				resource.Key = key;
				return ((Xamarin.Forms.Xaml.IMarkupExtension)resource).ProvideValue (serviceProvider);
			}

			/// <summary>
			/// Builds a provider whose value-target chain lists the given targets followed by
			/// parentValues. For example, targets (button, layout) with three parent values give a
			/// five-slot array with button at index 0.
			/// </summary>
			IServiceProvider CreateServiceProvider (object targetProperty, INameScope nameScope, params object[] targets)
			{
				var values = new object[targets.Length + parentValues.Length];
				Array.Copy (targets, values, targets.Length);
				Array.Copy (parentValues, 0, values, targets.Length, parentValues.Length);

				var namespaces = new XmlNamespaceResolver ();
				// The prefixes mirror those a XAML page would declare, so type names resolve
				// against this assembly.
				namespaces.Add ("", "http://xamarin.com/schemas/2014/forms");
				namespaces.Add ("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				namespaces.Add ("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");
				namespaces.Add ("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");

				var serviceProvider = new XamlServiceProvider ();
				serviceProvider.Add (typeof(IProvideValueTarget), new SimpleValueTargetProvider (values, targetProperty));
				// The interface is looked up by name on NameScopeProvider and used as the service
				// key.
				serviceProvider.Add (typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
				serviceProvider.Add (typeof(IXamlTypeResolver), new XamlTypeResolver (namespaces, typeof(ClosetNormalView).GetTypeInfo ().Assembly));
				return serviceProvider;
			}
		}
	}
}
