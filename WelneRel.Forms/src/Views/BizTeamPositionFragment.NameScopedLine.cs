/*
 * Builds the row template for a position list. Each row is a dotted line whose left and right
 * texts bind to a data item's Id and Value, with both sides colored from the Gray resource. The
 * template builds rows through a factory. Every markup extension in a row gets its own service
 * provider, which names the line as target, carries the parent values passed in and shares the
 * row's name scope.
 */
namespace WelneRel.Forms.Views {
    using System;
    using Xamarin.Forms;
    using Xamarin.Forms.Internals;
    using Xamarin.Forms.Xaml;
    using Xamarin.Forms.Xaml.Internals;
    using WelneRel.Forms.Xaml;
    
    
    public partial class BizTeamPositionFragment : global::WelneRel.Forms.Xaml.MaskedContentView {
        
        private DataTemplate CreatePositionLineTemplate(object[] parentValues) {
            // The factory runs each time the template creates content, so each created line gets
            // its own name scope, while all of them share the same parentValues array.
            return new DataTemplate(() => CreatePositionLine(parentValues));
        }
        
        private DottedLine CreatePositionLine(object[] parentValues) {
            DottedLine dottedLine1 = new DottedLine();
            ElementExtension leftText = new ElementExtension();
            ElementExtension rightText = new ElementExtension();
            // One name scope is held by the line and given to both binding extensions by every
            // service provider built for this row, so names resolve in the same scope.
            NameScope nameScope = new NameScope();
            NameScope.SetNameScope(dottedLine1, nameScope);
            leftText.Path = "Id";
            dottedLine1.SetBinding(DottedLine.LeftTextProperty, ((IMarkupExtension<BindingBase>)leftText).ProvideValue(CreateServiceProvider(parentValues, dottedLine1, DottedLine.LeftTextProperty, nameScope)));
            rightText.Path = "Value";
            dottedLine1.SetBinding(DottedLine.RightTextProperty, ((IMarkupExtension<BindingBase>)rightText).ProvideValue(CreateServiceProvider(parentValues, dottedLine1, DottedLine.RightTextProperty, nameScope)));
            // The Gray resource must hold a Color, or the cast throws.
            dottedLine1.LeftColor = (Color)((IMarkupExtension)new StaticResourceExtension { Key = "Gray" }).ProvideValue(CreateServiceProvider(parentValues, dottedLine1, DottedLine.LeftColorProperty, nameScope));
            dottedLine1.RightColor = (Color)((IMarkupExtension)new StaticResourceExtension { Key = "Gray" }).ProvideValue(CreateServiceProvider(parentValues, dottedLine1, DottedLine.RightColorProperty, nameScope));
            dottedLine1.HorizontalOptions = Xamarin.Forms.LayoutOptions.FillAndExpand;
            dottedLine1.VerticalOptions = Xamarin.Forms.LayoutOptions.Center;
            return dottedLine1;
        }
        
        private static IServiceProvider CreateServiceProvider(object[] parentValues, BindableObject target, BindableProperty property, INameScope nameScope) {
            // The target goes first, ahead of the parents. For two parent values the array has
            // three slots, with the line at index 0 and the parents at 1 and 2.
            object[] values = new object[parentValues.Length + 1];
            Array.Copy(parentValues, 0, values, 1, parentValues.Length);
            values[0] = target;
            XamlServiceProvider serviceProvider = new XamlServiceProvider();
            serviceProvider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(values, property));
            // The provider is registered under the INameScopeProvider interface that
            // NameScopeProvider implements, looked up by its name.
            serviceProvider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });
            return serviceProvider;
        }
    }
}
