/*
 * Shows the DataTemplate whose key is TemplateName, looked up in this view's own Resources only.
 * Whenever the name changes, a new View is created from that template and becomes the Content.
 */
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
    public class TemplateView : ContentView
    {
        static void OnTemplateNameChanged(BindableObject bindable, object oldValue, object newValue)
        {
            var templateView = (TemplateView)bindable;
            var templateName = newValue as string;
            // Content is left null by an empty name, a missing key, a resource that isn't a
            // DataTemplate, or template content that isn't a View.
            if (string.IsNullOrEmpty(templateName))
            {
                templateView.Content = null;
                return;
            }
            object template;
            if (templateView.Resources.TryGetValue(templateName, out template))
            {
                var dataTemplate = template as DataTemplate;
                if (dataTemplate == null)
                {
                    templateView.Content = null;
                    return;
                }
                templateView.Content = dataTemplate.CreateContent() as View;
            }
            else
                templateView.Content = null;
        }

        /// <summary>
        /// Content changes only when the name changes, so resources added after TemplateName is set
        /// aren't picked up until the name changes again.
        /// </summary>
        public static readonly BindableProperty TemplateNameProperty =
            BindableProperty.Create("TemplateName", typeof(string), typeof(TemplateView), default(string), BindingMode.TwoWay, propertyChanged: OnTemplateNameChanged);

        public string TemplateName
        {
            get { return (string)GetValue(TemplateNameProperty); }
            set { SetValue(TemplateNameProperty, value); }
        }
    }
}
