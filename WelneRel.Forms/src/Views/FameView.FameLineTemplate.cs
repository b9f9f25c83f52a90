/*
 * Builds the content of one row in a templated list: a DottedLine whose left text binds to Id and
 * whose right text binds to Value. Each binding comes from an ElementExtension that is given a
 * service provider from CreateServiceProvider. That provider supplies the target chain, the shared
 * name scope and a XAML type resolver. Both colors follow the "ProfileText" resource, and the
 * right text is italic.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using Xamarin.Forms.Xaml.Internals;
using WelneRel.Core;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
    public partial class FameView : StackLayout
    {
        private sealed partial class FameLineTemplate
        {
            /// <summary>
            /// Each call creates a new DottedLine with its own bindings, so rows never share a view
            /// instance.
            /// </summary>
            internal object LoadDataTemplate()
            {
                var idBinding = new ElementExtension();
                var valueBinding = new ElementExtension();
                var line = new DottedLine();
                // The line holds one name scope, given to both extensions by their providers, so a
                // name they resolve looks up the same scope as the row it belongs to.
                var nameScope = new NameScope();
                NameScope.SetNameScope(line, nameScope);

                // The path is assigned before ProvideValue is called, so the binding produced for
                // the left text refers to Id.
                idBinding.Path = "Id";
                line.SetBinding(DottedLine.LeftTextProperty,
                    ((IMarkupExtension<BindingBase>)idBinding).ProvideValue(CreateServiceProvider(line, DottedLine.LeftTextProperty, nameScope)));

                valueBinding.Path = "Value";
                line.SetBinding(DottedLine.RightTextProperty,
                    ((IMarkupExtension<BindingBase>)valueBinding).ProvideValue(CreateServiceProvider(line, DottedLine.RightTextProperty, nameScope)));

                // A dynamic resource keeps both colors tied to "ProfileText" if that resource is
                // replaced later.
                line.SetDynamicResource(DottedLine.LeftColorProperty, "ProfileText");
                line.SetDynamicResource(DottedLine.RightColorProperty, "ProfileText");
                line.SetValue(DottedLine.RightFontTypeProperty, FontType.Italic);
                return line;
            }

            private IServiceProvider CreateServiceProvider(object target, BindableProperty property, INameScope nameScope)
            {
                // The target goes at index 0 and parentValues follows it, so two parent values
                // give [target, p0, p1].
                int count = parentValues.Length;
                object[] parents = new object[count + 1];
                Array.Copy(parentValues, 0, parents, 1, count);
                parents[0] = target;

                var provider = new XamlServiceProvider();
                provider.Add(typeof(IProvideValueTarget), new SimpleValueTargetProvider(parents, property));
                // The registration key is the INameScopeProvider interface, found by name on
                // NameScopeProvider.
                provider.Add(typeof(NameScopeProvider).GetInterface("INameScopeProvider"), new NameScopeProvider { NameScope = nameScope });

                // The prefix mappings let the type resolver resolve prefixed type names against
                // this assembly.
                var namespaces = new XmlNamespaceResolver();
                namespaces.Add("", "http://xamarin.com/schemas/2014/forms");
                namespaces.Add("x", "http://schemas.microsoft.com/winfx/2009/xaml");
                namespaces.Add("views", "clr-namespace:WelneRel.Forms.Views;assembly=WelneRel.Forms");
                namespaces.Add("welnerel", "clr-namespace:WelneRel.Forms.Xaml;assembly=WelneRel.Forms");
                provider.Add(typeof(IXamlTypeResolver), new XamlTypeResolver(namespaces, typeof(FameLineTemplate).Assembly));
                return provider;
            }
        }
    }
}
