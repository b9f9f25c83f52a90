/*
 * Builds a horizontal row in code: a bold two-part label, a bold second label and a styled
 * animated button, returned as a ClosetDetailsView template's content. LoadDataTemplate creates
 * every element and extension first, puts the controls in one shared name scope, then sets
 * properties and appends children in display order. The button's style and command come from
 * extensions given service providers whose parent chain starts at the button, then the row, then
 * parentValues.
 */
using System.Linq;
using Xamarin.Forms;
using WelneRel.Forms.Xaml;
using System.Windows.Input;
using System.Reflection;

namespace WelneRel.Forms.Views {
	public partial class ClosetDetailsView : Border {
		private sealed partial class DeliveryCompleteTemplate {
			/// <summary>
			/// Each call builds new instances, so no control is shared between two returned rows.
			/// </summary>
			internal object LoadDataTemplate() {
				ScaleThicknessExtension other_0 = new ScaleThicknessExtension();
				LocalizeExtension other_1 = new LocalizeExtension();
				ScaleExtension other_2 = new ScaleExtension();
				MultiLabel multiLabel = new MultiLabel();
				LocalizeExtension other_3 = new LocalizeExtension();
				ScaleExtension other_4 = new ScaleExtension();
				View label = new Label();
				Xamarin.Forms.Xaml.StaticResourceExtension other_5 = new Xamarin.Forms.Xaml.StaticResourceExtension();
				ScaleExtension other_6 = new ScaleExtension();
				ScaleExtension other_7 = new ScaleExtension();
				ScaleExtension other_8 = new ScaleExtension();
				LocalizeExtension other_9 = new LocalizeExtension();
				ScaleExtension other_10 = new ScaleExtension();
				ActionExtension other_11 = new ActionExtension();
				ScaleThicknessExtension other_12 = new ScaleThicknessExtension();
				AnimatedButton collectButton = new AnimatedButton();
				Xamarin.Forms.StackLayout stackLayout = new Xamarin.Forms.StackLayout();
				// The same scope is attached to the row and all three children and passed to both
				// service providers below, so style and command resolution see one set of names.
				var ns = new global::Xamarin.Forms.Internals.NameScope();
				global::Xamarin.Forms.Internals.NameScope.SetNameScope(stackLayout, ns);
				global::Xamarin.Forms.Internals.NameScope.SetNameScope(multiLabel, ns);
				global::Xamarin.Forms.Internals.NameScope.SetNameScope(label, ns);
				global::Xamarin.Forms.Internals.NameScope.SetNameScope(collectButton, ns);
				((BindableObject)stackLayout).SetValue(global::Xamarin.Forms.StackLayout.OrientationProperty, global::Xamarin.Forms.StackOrientation.Horizontal);
				// Four values read as left, top, right, bottom: 25 left, 10 top, 0 right, 6
				// bottom; ScaleThicknessExtension receives this Thickness and its
				// ProvideValue(null) result becomes the Margin.
				other_0.Value = (global::Xamarin.Forms.Thickness)new global::Xamarin.Forms.ThicknessTypeConverter().ConvertFromInvariantString("25,10,0,6");
				((BindableObject)stackLayout).SetValue(global::Xamarin.Forms.View.MarginProperty, other_0.ProvideValue(null));
				((BindableObject)stackLayout).SetValue(global::Xamarin.Forms.StackLayout.SpacingProperty, (double)0);
				// Id and ToUpper are set before ProvideValue(null) runs two statements later; its
				// result becomes Value1.
				other_1.ToUpper = true;
				other_1.Id = "Delivery";
				((BindableObject)multiLabel).SetValue(global::WelneRel.Forms.Xaml.MultiLabel.Value1Property, other_1.ProvideValue(null));
				((BindableObject)multiLabel).SetValue(global::WelneRel.Forms.Xaml.MultiLabel.Value2Property, ": ");
				((BindableObject)multiLabel).SetValue(global::WelneRel.Forms.Xaml.Fonts.FontTypeProperty, global::WelneRel.Forms.Xaml.FontType.Bold);
				// The raw 10 goes through ScaleExtension, and the returned value, not 10 itself,
				// becomes FontSize; the second label repeats this so both texts match.
				other_2.Value = 10;
				((BindableObject)multiLabel).SetValue(global::Xamarin.Forms.Label.FontSizeProperty, other_2.ProvideValue(null));
				((BindableObject)multiLabel).SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.Center);
				((Layout<View>)stackLayout).Children.Add(multiLabel);
				other_3.ToUpper = true;
				other_3.Id = "Complete";
				((BindableObject)label).SetValue(global::Xamarin.Forms.Label.TextProperty, other_3.ProvideValue(null));
				((BindableObject)label).SetValue(global::WelneRel.Forms.Xaml.Fonts.FontTypeProperty, global::WelneRel.Forms.Xaml.FontType.Bold);
				other_4.Value = 10;
				((BindableObject)label).SetValue(global::Xamarin.Forms.Label.FontSizeProperty, other_4.ProvideValue(null));
				((BindableObject)label).SetValue(global::Xamarin.Forms.Label.VerticalTextAlignmentProperty, global::Xamarin.Forms.TextAlignment.Center);
				((Layout<View>)stackLayout).Children.Add(label);
				// StaticResourceExtension looks this key up in the resource dictionaries of the
				// objects in the target's parent chain, starting with the first entry.
				other_5.Key = "collectButton";
				var styleServices = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				// The chain lists collectButton, then stackLayout, then each entry of
				// parentValues, so resources defined on outer elements are found even though the
				// row is not yet attached to any parent.
				styleServices.Add(typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget), new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider((new object[]{ collectButton, stackLayout }).Concat(parentValues).ToArray(), global::Xamarin.Forms.VisualElement.StyleProperty));
				styleServices.Add(typeof(global::Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider{ NameScope = ns });
				var styleNamespaces = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
				// The empty prefix maps to the Forms schema, while views and welnerel map to
				// namespaces in the assembly that holds ClosetDetailsView.
				styleNamespaces.Add("", "http://xamarin.com/schemas/2014/forms");
				styleNamespaces.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				styleNamespaces.Add("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");
				styleNamespaces.Add("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
				styleServices.Add(typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver), new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(styleNamespaces, typeof(ClosetDetailsView).GetTypeInfo().Assembly));
				// Supplies the position reported if the lookup fails, for example when no resource
				// is keyed collectButton.
				styleServices.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(78, 35)));
				((BindableObject)collectButton).SetValue(global::Xamarin.Forms.VisualElement.StyleProperty, other_5.ProvideValue(styleServices));
				// Radius 8, height 31 and width 72 each pass through ScaleExtension, like the font
				// sizes.
				other_6.Value = 8;
				((BindableObject)collectButton).SetValue(global::WelneRel.Forms.Xaml.Border.BorderRadiusProperty, other_6.ProvideValue(null));
				other_7.Value = 31;
				((BindableObject)collectButton).SetValue(global::Xamarin.Forms.VisualElement.HeightRequestProperty, other_7.ProvideValue(null));
				other_8.Value = 72;
				((BindableObject)collectButton).SetValue(global::Xamarin.Forms.VisualElement.WidthRequestProperty, other_8.ProvideValue(null));
				((BindableObject)collectButton).SetValue(global::Xamarin.Forms.View.VerticalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
				((BindableObject)collectButton).SetValue(global::Xamarin.Forms.View.HorizontalOptionsProperty, global::Xamarin.Forms.LayoutOptions.Center);
				other_9.ToUpper = true;
				other_9.Id = "Collect";
				((BindableObject)collectButton).SetValue(global::WelneRel.Forms.Xaml.Button.TextProperty, other_9.ProvideValue(null));
				other_10.Value = 12;
				((BindableObject)collectButton).SetValue(global::WelneRel.Forms.Xaml.Button.FontSizeProperty, other_10.ProvideValue(null));
				// This provider matches the style provider in parent chain and name scope; only
				// its target property differs, Button.CommandProperty.
				other_11.Id = "This.Collect";
				var commandServices = new global::Xamarin.Forms.Xaml.Internals.XamlServiceProvider();
				commandServices.Add(typeof(global::Xamarin.Forms.Xaml.IProvideValueTarget), new global::Xamarin.Forms.Xaml.Internals.SimpleValueTargetProvider((new object[]{ collectButton, stackLayout }).Concat(parentValues).ToArray(), global::WelneRel.Forms.Xaml.Button.CommandProperty));
				commandServices.Add(typeof(global::Xamarin.Forms.Xaml.Internals.NameScopeProvider).GetInterface("INameScopeProvider"), new global::Xamarin.Forms.Xaml.Internals.NameScopeProvider{ NameScope = ns });
				var commandNamespaces = new global::Xamarin.Forms.Xaml.Internals.XmlNamespaceResolver();
				commandNamespaces.Add("", "http://xamarin.com/schemas/2014/forms");
				commandNamespaces.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
				commandNamespaces.Add("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");
				commandNamespaces.Add("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
				commandServices.Add(typeof(global::Xamarin.Forms.Xaml.IXamlTypeResolver), new global::Xamarin.Forms.Xaml.Internals.XamlTypeResolver(commandNamespaces, typeof(ClosetDetailsView).GetTypeInfo().Assembly));
				commandServices.Add(typeof(global::Xamarin.Forms.Xaml.IXmlLineInfoProvider), new global::Xamarin.Forms.Xaml.Internals.XmlLineInfoProvider(new global::Xamarin.Forms.Xaml.XmlLineInfo(79, 17)));
				((BindableObject)collectButton).SetValue(global::WelneRel.Forms.Xaml.Button.CommandProperty, other_11.ProvideValue(commandServices));
				// A left margin of 25, with none elsewhere, separates the button from the label
				// before it.
				other_12.Value = (global::Xamarin.Forms.Thickness)new global::Xamarin.Forms.ThicknessTypeConverter().ConvertFromInvariantString("25,0,0,0");
				((BindableObject)collectButton).SetValue(global::Xamarin.Forms.View.MarginProperty, other_12.ProvideValue(null));
				((Layout<View>)stackLayout).Children.Add(collectButton);
				// Children were added as multiLabel, label, collectButton, so the horizontal row
				// shows them left to right in that order with zero spacing.
				return stackLayout;
			}
		}
		private sealed partial class DeliveryCompleteContext {
			/// <summary>
			/// Array of parent objects, sharing the name and type of the one the template appends
			/// to its target chains.
			/// </summary>
			internal object[] parentValues;
			/// <summary>
			/// The ClosetDetailsView instance this context is paired with.
			/// </summary>
			internal ClosetDetailsView root;
		}
	}
}
