/*
 * Builds a card visual in code and returns it: three nested bordered cards (back, middle, front),
 * with a vertical content stack on the front card holding a type label, an icon, an amount row and
 * a collect button. Every static resource, binding and command is produced by running a markup
 * extension against a service provider from CreateServiceProvider. That provider lists the target
 * element and its future ancestors, innermost first, then parentValues, and carries the shared
 * name scope and a XAML type resolver. LoadDataTemplate sets nameScope before any provider is
 * built, because CreateServiceProvider reads that field.
 */
using System;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using Image = WelneRel.Forms.Xaml.Image;

namespace WelneRel.Forms.Views
{
  public partial class EarningsCardView: TemplateView
  {
    private sealed partial class CardTemplate
    {
      /// <summary>
      /// The Converter property of BindingExtension is passed as the target property whenever a
      /// converter resource is resolved, because that value lands on an extension's converter
      /// rather than on a bindable property of an element.
      /// </summary>
      private static readonly object ConverterTarget = typeof(WelneRel.Forms.Xaml.BindingExtension).GetProperty("Converter");

      /// <summary>
      /// Replaced on every LoadDataTemplate call, so each produced card gets its own scope;
      /// providers read whatever scope is current when they are built.
      /// </summary>
      private INameScope nameScope;

      internal object LoadDataTemplate()
      {
        var backCard = new Border();
        var middleCard = new Border();
        var frontCard = new Border();
        var content = new StackLayout();
        var typeLabel = new Label();
        var iconImage = new Image();
        var amountLayout = new StackLayout();
        var moneyImage = new Image();
        var amountLabel = new Label();
        var collectButton = new WelneRel.Forms.Xaml.Button();

        var backColorBinding = new ElementExtension();
        var backBorderColorBinding = new ElementExtension();
        var middleColorBinding = new ElementExtension();
        var middleBorderColorBinding = new ElementExtension();
        var typeBinding = new ElementExtension();
        var iconBinding = new ElementExtension();
        var amountBinding = new ElementExtension();

        // A single scope is shared by every element and, through its provider, every binding
        // extension, so a name registered on any of them is visible to all the others in this card.
        nameScope = new NameScope();
        foreach (var element in new BindableObject[]
        {
          backCard, middleCard,
          frontCard, content, typeLabel, iconImage, amountLayout, moneyImage, amountLabel,
          collectButton
        })
        {
          NameScope.SetNameScope(element, nameScope);
        }

        // Back, middle and front cards share the same size, alignment, corner and border values;
        // only their colors and rotations differ.
        backCard.SetValue(VisualElement.HeightRequestProperty, Scale(157));
        backCard.SetValue(VisualElement.WidthRequestProperty, Scale(112));
        backCard.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
        backCard.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
        // The targets list starts with the binding extension itself, since the converter is
        // assigned to it, followed by the element that will receive the binding.
        backColorBinding.Converter = (IValueConverter)StaticResource("bankingCardConverter", ConverterTarget, backColorBinding, backCard);
        backColorBinding.ConverterParameter = "White";
        backColorBinding.Trigger = "This.UITrigger.Value";
        backColorBinding.Id = "This.MoreThanOne";
        // Background and border color both bind to This.MoreThanOne with This.UITrigger.Value as
        // trigger, and differ only in the converter parameter passed to the same converter.
        backCard.SetBinding(VisualElement.BackgroundColorProperty, ProvideBinding(backColorBinding, VisualElement.BackgroundColorProperty, backCard));
        backBorderColorBinding.Converter = (IValueConverter)StaticResource("bankingCardConverter", ConverterTarget, backBorderColorBinding, backCard);
        backBorderColorBinding.ConverterParameter = "Opacity20";
        backBorderColorBinding.Trigger = "This.UITrigger.Value";
        backBorderColorBinding.Id = "This.MoreThanOne";
        backCard.SetBinding(Border.BorderColorProperty, ProvideBinding(backBorderColorBinding, Border.BorderColorProperty, backCard));
        backCard.SetValue(Border.BorderRadiusProperty, Scale(8));
        backCard.SetValue(Border.BorderWidthProperty, Scale(4));
        // The cards are nested, so each card's rotation applies on top of its container's
        // rotation.
        backCard.SetValue(VisualElement.RotationProperty, Scale(-5));

        middleCard.SetValue(VisualElement.HeightRequestProperty, Scale(157));
        middleCard.SetValue(VisualElement.WidthRequestProperty, Scale(112));
        middleCard.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
        middleCard.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
        // The targets are listed innermost first as middleCard, backCard, matching the nesting
        // built at the end, even though middleCard is not yet a child of backCard here.
        middleColorBinding.Converter = (IValueConverter)StaticResource("bankingCardConverter", ConverterTarget, middleColorBinding, middleCard, backCard);
        middleColorBinding.ConverterParameter = "White";
        middleColorBinding.Trigger = "This.UITrigger.Value";
        middleColorBinding.Id = "This.MoreThanOne";
        middleCard.SetBinding(VisualElement.BackgroundColorProperty, ProvideBinding(middleColorBinding, VisualElement.BackgroundColorProperty, middleCard, backCard));
        middleBorderColorBinding.Converter = (IValueConverter)StaticResource("bankingCardConverter", ConverterTarget, middleBorderColorBinding, middleCard, backCard);
        middleBorderColorBinding.ConverterParameter = "Opacity20";
        middleBorderColorBinding.Trigger = "This.UITrigger.Value";
        middleBorderColorBinding.Id = "This.MoreThanOne";
        middleCard.SetBinding(Border.BorderColorProperty, ProvideBinding(middleBorderColorBinding, Border.BorderColorProperty, middleCard, backCard));
        middleCard.SetValue(Border.BorderRadiusProperty, Scale(8));
        middleCard.SetValue(Border.BorderWidthProperty, Scale(4));
        middleCard.SetValue(VisualElement.RotationProperty, Scale(10));

        frontCard.SetValue(VisualElement.HeightRequestProperty, Scale(157));
        frontCard.SetValue(VisualElement.WidthRequestProperty, Scale(112));
        frontCard.SetValue(View.VerticalOptionsProperty, LayoutOptions.Start);
        frontCard.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
        // Unlike the two cards behind it, the front card has a fixed background and a static
        // resource border color, so it does not react to the MoreThanOne value.
        frontCard.SetValue(VisualElement.BackgroundColorProperty, Color.White);
        frontCard.BorderColor = (Color)StaticResource("Opacity20", Border.BorderColorProperty, frontCard, middleCard, backCard);
        frontCard.SetValue(Border.BorderRadiusProperty, Scale(8));
        frontCard.SetValue(Border.BorderWidthProperty, Scale(4));
        frontCard.SetValue(VisualElement.RotationProperty, Scale(-5));

        content.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness(new Thickness(15, 0, 15, 10)));
        content.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);

        typeLabel.SetValue(VisualElement.HeightRequestProperty, Scale(12));
        typeLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
        typeBinding.Path = "Value";
        typeBinding.ToUpper = true;
        typeBinding.Id = "This.NextEarningsLink.Value.Type";
        // Passing the full chain of five future ancestors lets resource and name lookups inside
        // the extension walk outward as if the XAML tree already existed.
        typeLabel.SetBinding(Label.TextProperty, ProvideBinding(typeBinding, Label.TextProperty, typeLabel, content, frontCard, middleCard, backCard));
        typeLabel.TextColor = (Color)StaticResource("StatusBarPurple", Label.TextColorProperty, typeLabel, content, frontCard, middleCard, backCard);
        // The FontType value is cast to a nullable, so the boxed value matches a FontType?
        // property type.
        typeLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Bold);
        typeLabel.SetValue(Label.FontSizeProperty, Scale(10));
        typeLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
        typeLabel.SetValue(VisualElement.TranslationYProperty, Scale(8));
        content.Children.Add(typeLabel);

        iconBinding.Path = "Value";
        iconBinding.Tag = "Icon";
        iconBinding.Id = "This.NextEarningsLink.Value.IconId";
        iconImage.SetBinding(Image.SourceProperty, ProvideBinding(iconBinding, Image.SourceProperty, iconImage, content, frontCard, middleCard, backCard));
        iconImage.SetValue(VisualElement.HeightRequestProperty, Scale(60));
        iconImage.SetValue(VisualElement.WidthRequestProperty, Scale(60));
        iconImage.SetValue(Image.AspectProperty, Aspect.AspectFit);
        iconImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
        iconImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
        content.Children.Add(iconImage);

        amountLayout.SetValue(StackLayout.OrientationProperty, StackOrientation.Horizontal);
        amountLayout.SetValue(StackLayout.SpacingProperty, Scale(2));
        amountLayout.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
        amountLayout.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);

        // Unlike the bound icon above it, this image uses a fixed file source.
        moneyImage.SetValue(Image.SourceProperty, ImageSource.FromFile("BoostsMoney"));
        moneyImage.SetValue(VisualElement.HeightRequestProperty, Scale(20));
        moneyImage.SetValue(VisualElement.WidthRequestProperty, Scale(20));
        moneyImage.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
        moneyImage.SetValue(View.VerticalOptionsProperty, LayoutOptions.Center);
        amountLayout.Children.Add(moneyImage);

        amountLabel.SetValue(VisualElement.HeightRequestProperty, Scale(16));
        amountLabel.SetValue(Label.VerticalTextAlignmentProperty, TextAlignment.Center);
        amountBinding.Path = "Value";
        // The converter reaches the binding through amountBinding, so the extension leads the
        // targets list, followed by the label and its six-deep ancestor chain.
        amountBinding.Converter = (IValueConverter)StaticResource("numberCompactNoOperators", ConverterTarget, amountBinding, amountLabel, amountLayout, content, frontCard, middleCard, backCard);
        amountBinding.Id = "This.NextEarningsLink.Value.CheckAmount";
        amountLabel.SetBinding(Label.TextProperty, ProvideBinding(amountBinding, Label.TextProperty, amountLabel, amountLayout, content, frontCard, middleCard, backCard));
        amountLabel.TextColor = (Color)StaticResource("BankingAppMainColor", Label.TextColorProperty, amountLabel, amountLayout, content, frontCard, middleCard, backCard);
        amountLabel.SetValue(Fonts.FontTypeProperty, (FontType?)FontType.Italic);
        amountLabel.SetValue(Label.FontSizeProperty, Scale(14));
        amountLabel.SetValue(View.HorizontalOptionsProperty, LayoutOptions.Center);
        amountLayout.Children.Add(amountLabel);
        content.Children.Add(amountLayout);

        var collectText = new LocalizeExtension { ToUpper = true, Id = "Collect" };
        // ProvideValue receives no service provider here, so the text is resolved once when the
        // template is built and does not react to later changes.
        collectButton.SetValue(WelneRel.Forms.Xaml.Button.TextProperty, ((IMarkupExtension<string>)collectText).ProvideValue(null));
        collectButton.SetValue(WelneRel.Forms.Xaml.Button.FontSizeProperty, Scale(14));
        collectButton.SetValue(View.VerticalOptionsProperty, LayoutOptions.End);
        collectButton.SetValue(Xamarin.Forms.Layout.PaddingProperty, ScaleThickness(new Thickness(10, 0)));
        collectButton.SetValue(WelneRel.Forms.Xaml.Button.ElementIdProperty, "Velnetro-Collect");
        collectButton.Style = (Style)StaticResource("collectButton", VisualElement.StyleProperty, collectButton, content, frontCard, middleCard, backCard);
        collectButton.SetValue(VisualElement.HeightRequestProperty, Scale(44));
        var collectAction = new ActionExtension { Id = "This.NextEarningsLink.Value.Collect" };
        // The action extension gets a full provider, so the command is resolved against the button
        // and its ancestor chain like the bindings.
        var collectCommand = ((IMarkupExtension<System.Windows.Input.ICommand>)collectAction).ProvideValue(
          CreateServiceProvider(WelneRel.Forms.Xaml.Button.CommandProperty, collectButton, content, frontCard, middleCard, backCard));
        collectButton.SetValue(WelneRel.Forms.Xaml.Button.CommandProperty, collectCommand);
        // These raw values bypass Scale, unlike the card corners and borders above.
        collectButton.SetValue(Border.BorderRadiusProperty, 8d);
        collectButton.SetValue(Border.BorderWidthProperty, 0d);
        collectButton.BackgroundColor = (Color)StaticResource("DarkPurple", VisualElement.BackgroundColorProperty, collectButton, content, frontCard, middleCard, backCard);
        content.Children.Add(collectButton);

        // Assembly runs inside out: the content goes into the front card, then each card into the
        // one behind it, and the outermost back card is the root returned.
        frontCard.Children.Add(content);
        middleCard.Children.Add(frontCard);
        backCard.Children.Add(middleCard);
        return backCard;
      }

      /// <summary>
      /// The extension gets no service provider, so the result depends only on the value passed in,
      /// not on the element it is applied to.
      /// </summary>
      private static double Scale(double value)
      {
        return ((IMarkupExtension<double>)new ScaleExtension { Value = value }).ProvideValue(null);
      }

      private static Thickness ScaleThickness(Thickness value)
      {
        return ((IMarkupExtension<Thickness>)new ScaleThicknessExtension { Value = value }).ProvideValue(null);
      }

      /// <summary>
      /// Returns an untyped object; each caller casts it to the type its property expects, and a
      /// wrong resource type surfaces as an InvalidCastException at that cast.
      /// </summary>
      private object StaticResource(string key, object targetProperty, params object[] targets)
      {
        var extension = new StaticResourceExtension { Key = key };
        return ((IMarkupExtension)extension).ProvideValue(CreateServiceProvider(targetProperty, targets));
      }

      /// <summary>
      /// Turns a configured ElementExtension into a BindingBase that the caller applies with
      /// SetBinding.
      /// </summary>
      private BindingBase ProvideBinding(ElementExtension extension, object targetProperty, params object[] targets)
      {
        return ((IMarkupExtension<BindingBase>)extension).ProvideValue(CreateServiceProvider(targetProperty, targets));
      }

      /// <summary>
      /// A new provider is built per call, so each extension sees its own target chain while
      /// sharing nameScope.
      /// </summary>
      private IServiceProvider CreateServiceProvider(object targetProperty, params object[] targets)
      {
        // For five targets and a parentValues of length n, values holds 5 + n entries: the targets
        // at indexes 0 to 4 and parentValues from index 5 on.
        var values = new object[targets.Length + parentValues.Length];
        Array.Copy(targets, values, targets.Length);
        Array.Copy(parentValues, 0, values, targets.Length, parentValues.Length);

        var provider = new XamlServiceProvider();
        provider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(values, targetProperty));
        // The service key is the interface named INameScopeProvider that NameScopeProvider
        // implements, found by reflection on that type.
        provider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });

        // The prefixes mirror XAML namespace declarations, so the type resolver can map prefixed
        // type names to the forms schema, the xaml schema, or the Xaml and Views namespaces of
        // this assembly.
        var namespaces = new XmlNamespaceResolver();
        namespaces.Add("", "http://xamarin.com/schemas/2014/forms");
        namespaces.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
        namespaces.Add("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
        namespaces.Add("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");
        provider.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaces, typeof(CardTemplate).Assembly));
        return provider;
      }
    }
  }
}
