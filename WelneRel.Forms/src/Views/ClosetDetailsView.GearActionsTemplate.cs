/*
 * Builds a horizontal, centred row of four gear buttons (Flip, Upgrade, Equip, Unequip) and
 * returns it as a data template's content. LoadDataTemplate creates every element, gives them one
 * shared name scope, and then sets up each button by calling markup extensions' ProvideValue
 * directly. Extensions that need context get a provider from CreateServiceProvider, which packs
 * the chain of target objects, the name scope, a prefix-aware type resolver and a line/position
 * pair. StaticResource wraps that provider for resource lookups, while Scale and Localize run
 * their extensions with a null provider.
 */
using System;
using System.Reflection;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;

namespace WelneRel.Forms.Views
{
	public partial class ClosetDetailsView : Xaml.Border
	{
		private sealed partial class GearActionsTemplate
		{
			/// <summary>
			/// Looked up once for the type through reflection, so it is a PropertyInfo rather than
			/// a BindableProperty. It is passed as the target property when the converter resource
			/// for a visibility extension is resolved.
			/// </summary>
			private static readonly PropertyInfo ConverterProperty = typeof(Xaml.BindingExtension).GetRuntimeProperty("Converter");

			/// <summary>
			/// Each call builds a fresh tree and a fresh NameScope, so layouts from separate calls
			/// share no elements or named entries. Each button is fully configured before it is
			/// added to the layout.
			/// </summary>
			internal object LoadDataTemplate()
			{
				var layout = new StackLayout();
				var nameScope = new NameScope();
				var flipButton = new Xaml.Button();
				var upgradeButton = new Xaml.Button();
				var upgradeVisibility = new Xaml.ElementExtension();
				var equipButton = new Xaml.Button();
				var equipVisibility = new Xaml.ElementExtension();
				var unequipButton = new Xaml.Button();
				var unequipVisibility = new Xaml.ElementExtension();

				// Every element shares one scope, which the extensions get through their providers,
				// so a name lookup from any of them reaches the same set of named elements.
				NameScope.SetNameScope(layout, nameScope);
				NameScope.SetNameScope(flipButton, nameScope);
				NameScope.SetNameScope(upgradeButton, nameScope);
				NameScope.SetNameScope(equipButton, nameScope);
				NameScope.SetNameScope(unequipButton, nameScope);

				layout.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
				layout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
				// Thickness takes left, top, right and bottom, so only top (8) and bottom (2) are
				// nonzero before scaling. Like Scale and Localize, this extension gets a null
				// provider.
				var margin = new Xaml.ScaleThicknessExtension { Value = new Thickness(0, 8, 0, 2) };
				layout.SetValue(View.MarginProperty, ((IMarkupExtension<Thickness>)margin).ProvideValue(null));

				// Flip
				flipButton.SetValue(Xaml.Button.ElementIdProperty, "Gear-Flip");
				// The command is produced by the extension rather than a handler: a forward popup
				// navigation to GearFlipItemView with PassBindingContext set.
				var flipNavigation = new Xaml.NavigateExtension
				{
					Mode = Xaml.NavigationMode.Popup,
					Type = typeof(GearFlipItemView),
					PassBindingContext = true,
					Operation = Xaml.NavigationOperation.Forward
				};
				// The target chain is flipButton, then layout, then the parentValues entries, with
				// CommandProperty as the target property.
				flipButton.SetValue(Xaml.Button.CommandProperty, ((IMarkupExtension<ICommand>)flipNavigation).ProvideValue(CreateServiceProvider(Xaml.Button.CommandProperty, nameScope, 51, 49, flipButton, layout)));
				// Flip is the only button with a fixed White border; Upgrade takes its border
				// colour from a resource, and Equip and Unequip set no border width, using a
				// background colour instead.
				flipButton.SetValue(Xaml.Border.BorderColorProperty, Color.White);
				// Every size, border width, font size and radius goes through Scale, so 3, 37, 75,
				// 13 and 6 are the unscaled inputs.
				flipButton.SetValue(Xaml.Border.BorderWidthProperty, Scale(3d));
				flipButton.SetValue(VisualElement.HeightRequestProperty, Scale(37d));
				flipButton.SetValue(VisualElement.WidthRequestProperty, Scale(75d));
				flipButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				flipButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
				flipButton.SetValue(Xaml.Button.TextProperty, Localize("Flip"));
				flipButton.SetValue(Xaml.Button.FontSizeProperty, Scale(13d));
				flipButton.SetValue(Xaml.Border.BorderRadiusProperty, Scale(6d));
				layout.Children.Add(flipButton);

				// Upgrade
				upgradeButton.SetValue(Xaml.Button.ElementIdProperty, "Gear-Upgrade");
				// IsVisible is driven by a binding that ElementExtension builds from Path,
				// Converter, ConverterParameter and Id. ProvideValue returns a BindingBase, so it
				// is applied with SetBinding, not SetValue.
				upgradeVisibility.Path = "Value";
				// Here the chain has three targets (the extension, the button and the layout)
				// because the resource is assigned to a property of the extension itself.
				upgradeVisibility.Converter = (IValueConverter)StaticResource("notEquals", ConverterProperty, nameScope, 53, 52, upgradeVisibility, upgradeButton, layout);
				upgradeVisibility.ConverterParameter = "6";
				upgradeVisibility.Id = "This.Type";
				upgradeButton.SetBinding(VisualElement.IsVisibleProperty, ((IMarkupExtension<BindingBase>)upgradeVisibility).ProvideValue(CreateServiceProvider(VisualElement.IsVisibleProperty, nameScope, 53, 52, upgradeButton, layout)));
				var upgradeNavigation = new Xaml.NavigateExtension
				{
					Mode = Xaml.NavigationMode.Popup,
					Type = typeof(GearUpgradeItemView),
					PassBindingContext = true,
					Operation = Xaml.NavigationOperation.Forward
				};
				upgradeButton.SetValue(Xaml.Button.CommandProperty, ((IMarkupExtension<ICommand>)upgradeNavigation).ProvideValue(CreateServiceProvider(Xaml.Button.CommandProperty, nameScope, 53, 160, upgradeButton, layout)));
				// Border and text colour come from the same resource key. The cast to Color throws
				// if the resolved value is null or of another type.
				upgradeButton.BorderColor = (Color)StaticResource("GearPurchasedLabel", Xaml.Border.BorderColorProperty, nameScope, 53, 271, upgradeButton, layout);
				upgradeButton.TextColor = (Color)StaticResource("GearPurchasedLabel", Xaml.Button.TextColorProperty, nameScope, 53, 321, upgradeButton, layout);
				upgradeButton.SetValue(Xaml.Border.BorderWidthProperty, Scale(3d));
				upgradeButton.SetValue(VisualElement.HeightRequestProperty, Scale(37d));
				upgradeButton.SetValue(VisualElement.WidthRequestProperty, Scale(75d));
				upgradeButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				upgradeButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
				upgradeButton.SetValue(Xaml.Button.TextProperty, Localize("Upgrade"));
				upgradeButton.SetValue(Xaml.Button.FontSizeProperty, Scale(13d));
				upgradeButton.SetValue(Xaml.Border.BorderRadiusProperty, Scale(6d));
				layout.Children.Add(upgradeButton);

				// Equip
				equipButton.SetValue(Xaml.Button.ElementIdProperty, "Gear-Equip");
				// Equip and Unequip read the same Id and ConverterParameter ("1") but use the
				// converters keyed "notEquals" and "equals".
				equipVisibility.Path = "Value";
				equipVisibility.Converter = (IValueConverter)StaticResource("notEquals", ConverterProperty, nameScope, 55, 50, equipVisibility, equipButton, layout);
				equipVisibility.ConverterParameter = "1";
				equipVisibility.Id = "This.EquipActiveSlotStatus";
				equipButton.SetBinding(VisualElement.IsVisibleProperty, ((IMarkupExtension<BindingBase>)equipVisibility).ProvideValue(CreateServiceProvider(VisualElement.IsVisibleProperty, nameScope, 55, 50, equipButton, layout)));
				// ParameterName and ParameterElement add an argument to the action; the Unequip
				// action below sets only Id.
				var equipAction = new Xaml.ActionExtension
				{
					ParameterName = "_ItemId",
					ParameterElement = "This.Id",
					Id = "DalvaVan.Game.Systems.Gear.Logic.Equip"
				};
				equipButton.SetValue(Xaml.Button.CommandProperty, ((IMarkupExtension<ICommand>)equipAction).ProvideValue(CreateServiceProvider(Xaml.Button.CommandProperty, nameScope, 55, 175, equipButton, layout)));
				equipButton.BackgroundColor = (Color)StaticResource("DarkPurple", VisualElement.BackgroundColorProperty, nameScope, 55, 285, equipButton, layout);
				equipButton.SetValue(VisualElement.HeightRequestProperty, Scale(37d));
				equipButton.SetValue(VisualElement.WidthRequestProperty, Scale(75d));
				equipButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				equipButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
				equipButton.SetValue(Xaml.Button.TextProperty, Localize("Equip"));
				equipButton.SetValue(Xaml.Button.FontSizeProperty, Scale(13d));
				equipButton.SetValue(Xaml.Border.BorderRadiusProperty, Scale(6d));
				layout.Children.Add(equipButton);

				// Unequip
				unequipButton.SetValue(Xaml.Button.ElementIdProperty, "Gear-Unequip");
				unequipVisibility.Path = "Value";
				unequipVisibility.Converter = (IValueConverter)StaticResource("equals", ConverterProperty, nameScope, 57, 52, unequipVisibility, unequipButton, layout);
				unequipVisibility.ConverterParameter = "1";
				unequipVisibility.Id = "This.EquipActiveSlotStatus";
				unequipButton.SetBinding(VisualElement.IsVisibleProperty, ((IMarkupExtension<BindingBase>)unequipVisibility).ProvideValue(CreateServiceProvider(VisualElement.IsVisibleProperty, nameScope, 57, 52, unequipButton, layout)));
				var unequipAction = new Xaml.ActionExtension { Id = "This.Unequip" };
				unequipButton.SetValue(Xaml.Button.CommandProperty, ((IMarkupExtension<ICommand>)unequipAction).ProvideValue(CreateServiceProvider(Xaml.Button.CommandProperty, nameScope, 57, 174, unequipButton, layout)));
				unequipButton.BackgroundColor = (Color)StaticResource("DarkPurple", VisualElement.BackgroundColorProperty, nameScope, 57, 210, unequipButton, layout);
				unequipButton.SetValue(VisualElement.HeightRequestProperty, Scale(37d));
				unequipButton.SetValue(VisualElement.WidthRequestProperty, Scale(75d));
				unequipButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
				unequipButton.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
				unequipButton.SetValue(Xaml.Button.TextProperty, Localize("Unequip"));
				unequipButton.SetValue(Xaml.Button.FontSizeProperty, Scale(13d));
				unequipButton.SetValue(Xaml.Border.BorderRadiusProperty, Scale(6d));
				layout.Children.Add(unequipButton);

				// Returned as object; the caller gets the StackLayout with its four buttons in
				// Flip, Upgrade, Equip, Unequip order.
				return layout;
			}

			private static double Scale(double value)
			{
				// A new extension is made per value, and the null provider gives it no target or
				// name scope.
				var extension = new Xaml.ScaleExtension { Value = value };
				return ((IMarkupExtension<double>)extension).ProvideValue(null);
			}

			private static string Localize(string id)
			{
				// ToUpper is set, so every button label is requested in upper case.
				var extension = new Xaml.LocalizeExtension { ToUpper = true, Id = id };
				return ((IMarkupExtension<string>)extension).ProvideValue(null);
			}

			/// <summary>
			/// The key, line and position reach Xamarin.Forms' StaticResourceExtension through the
			/// provider; the line information is what it can report when the key cannot be
			/// resolved.
			/// </summary>
			private object StaticResource(string key, object property, INameScope nameScope, int line, int position, params object[] targets)
			{
				var extension = new StaticResourceExtension { Key = key };
				return ((IMarkupExtension)extension).ProvideValue(CreateServiceProvider(property, nameScope, line, position, targets));
			}

			/// <summary>
			/// Builds a new provider on every call, so no state is shared between lookups apart
			/// from the passed name scope.
			/// </summary>
			private IServiceProvider CreateServiceProvider(object property, INameScope nameScope, int line, int position, params object[] targets)
			{
				// Targets come first and parentValues are appended after them, so targets[0] is
				// the innermost object. For example, with (flipButton, layout) and two
				// parentValues the array holds four entries and flipButton is at index 0.
				var values = new object[targets.Length + parentValues.Length];
				Array.Copy(targets, values, targets.Length);
				Array.Copy(parentValues, 0, values, targets.Length, parentValues.Length);

				var provider = new XamlServiceProvider();
				provider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(values, property));
				// The service key is the INameScopeProvider interface, found by name on
				// NameScopeProvider rather than written as a type.
				provider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });

				// Registers the default, x, views and welnerel prefixes so type names in
				// extensions resolve against this assembly.
				var namespaces = new XmlNamespaceResolver();
				namespaces.Add("", "http://xamarin.com/schemas/2014/forms");
				namespaces.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				namespaces.Add("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");
				namespaces.Add("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
				provider.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaces, typeof(GearActionsTemplate).GetTypeInfo().Assembly));
				// The line and position passed by each caller are exposed to the extension as its
				// source location.
				provider.Add(typeof(IXmlLineInfoProvider), new XmlLineInfoProvider(new XmlLineInfo(line, position)));
				return provider;
			}
		}
	}
}
