/*
 * Provides two list template selectors that pick a row's DataTemplate from game state and keep the
 * choice current. StatusTemplateSelector names the template after the value of a child element of
 * the item, Status by default. UseTemplateSelector chooses BuyAndUse or Use from the item's own
 * value and actions. Both look the key up in the resources of the container and at most two of its
 * ancestors, and fall back to an empty BoxView cell. They subscribe to the element's property
 * changes, so a change of Value asks the owning collection to refresh that row.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;

namespace WelneRel.Forms.Xaml
{
    public class StatusTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// When this is set, rows are refreshed in this collection; otherwise the Elements of the
        /// status element's grandparent is used.
        /// </summary>
        public SafeObservableCollection<ElementViewModel> Target { get; set; }
        public string ElementName { get; set; }
        /// <summary>
        /// One handler instance is reused for every subscription this selector makes.
        /// </summary>
        PropertyChangedEventHandler _propertyChanged;
        /// <summary>
        /// Keyed by the status element's Path, so each path is subscribed at most once, however
        /// often its row is selected.
        /// </summary>
        Dictionary<string, WeakPropertyChangedListener> _callbacks = new Dictionary<string, WeakPropertyChangedListener>();
        public StatusTemplateSelector()
        {
            ElementName = "Status";
            _propertyChanged = new PropertyChangedEventHandler(OnPropertyChanged);
        }

        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var visualElement = (VisualElement)container;
            var element = item as ElementViewModel;
            if (element != null)
            {
                // The path is resolved relative to the item; with the default ElementName it looks
                // up This.Status under the row's element.
                var statusElement = element.Game.Resolver.Lookup<ElementViewModel>("This." + ElementName, element);
                if (statusElement != null)
                {
                    if (!_callbacks.ContainsKey(statusElement.Path))
                        _callbacks[statusElement.Path] = WeakPropertyChangedListener.Create(statusElement, _propertyChanged);
                    // A null or empty status value yields the empty template.
                    var value = statusElement.Value.Unwrap()?.ToString();
                    if (!string.IsNullOrEmpty(value))
                        return FindTemplate(visualElement, value);
                }
            }
            return CreateNullTemplate();
        }

        DataTemplate FindTemplate(VisualElement visualElement, string key)
        {
            DataTemplate template = null;

            // Checks the container and at most two ancestors (i = 0, 1, 2). Unlike
            // UseTemplateSelector, nothing is cached, so each call searches again.
            for (int i = 0; visualElement != null && i < 3; visualElement = visualElement.Parent as VisualElement, i++)
            {
                object templateMaybe;
                if (visualElement.Resources != null && visualElement.Resources.TryGetValue(key, out templateMaybe))
                {
                    template = (DataTemplate)templateMaybe;
                    break;
                }
            }

            if (template == null)
            {
                var gameVM = ServiceContainer.Resolve<GameViewModel>();
            }

            return template ?? CreateNullTemplate();
        }

        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            var element = sender as ElementViewModel;
            // Only Value changes matter. The status element's parent is the row's element, and
            // that element's parent holds the collection the row lives in.
            if (element != null && e.PropertyName == "Value")
            {
                if (Target != null)
                    Target.RefreshItem(element.Parent);
                else
                    element.Parent.Parent.Elements.RefreshItem(element.Parent);
               
            }
        }
        DataTemplate CreateNullTemplate()
        {
            return NullTemplate;
        }
        /// <summary>
        /// Shared by all instances: a ViewCell holding an empty BoxView, used when no template
        /// applies.
        /// </summary>
        static readonly DataTemplate NullTemplate = new DataTemplate(() => new ViewCell() { View = new BoxView() });
    }

    public class UseTemplateSelector : DataTemplateSelector
    {
        Dictionary<string, DataTemplate> _templates = new Dictionary<string, DataTemplate>();
        protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
        {
            var visualElement = (VisualElement)container;
            var element = item as ElementViewModel;
            if (element != null)
            {
                // A zero value with a BuyAndUse action selects BuyAndUse and returns before
                // subscribing. Any other case, such as a value of 3, gets Use, and its element is
                // subscribed.
                if (element.Value.ToInt() == 0)
                {
                    if (element.Actions.Any(a => a.Id == "BuyAndUse"))
                        return FindTemplate(visualElement, "BuyAndUse");
                }
                // _callbacks records each element already subscribed, keyed by the element object,
                // so repeated selection doesn't add handlers.
                if (!_callbacks.ContainsKey(element))
                {
                    var callback = new PropertyChangedEventHandler(OnPropertyChanged);
                    WeakPropertyChangedListener.Create(element, callback);
                    _callbacks[element] = callback;
                }
                return FindTemplate(visualElement, "Use");

            }
            return NullTemplate;
        }

        DataTemplate FindTemplate(VisualElement visualElement, string key)
        {
            DataTemplate template;
            // Templates are cached per key after the first search, including a null result, so
            // later calls for that key skip the search. The ancestors of the first container
            // searched decide the template for all later rows.
            if (!_templates.TryGetValue(key, out template))
            {
                for (int i = 0; visualElement != null && i < 3; visualElement = visualElement.Parent as VisualElement, i++)
                {
                    object templateMaybe;
                    if (visualElement.Resources != null && visualElement.Resources.TryGetValue(key, out templateMaybe))
                    {
                        template = (DataTemplate)templateMaybe;
                        break;
                    }
                }
                _templates[key] = template;
            }

            return template ?? NullTemplate;
        }
        Dictionary<object, PropertyChangedEventHandler> _callbacks = new Dictionary<object, PropertyChangedEventHandler>();
        static readonly DataTemplate NullTemplate = new DataTemplate(() => new ViewCell() { View = new BoxView() });

        void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                var element = sender as ElementViewModel;
                // Refreshes only when Value becomes zero, so the row can switch to BuyAndUse. Here
                // the collection is the element's parent's Elements, one level up.
                if (element != null && element.Value.ToInt() == 0)
                {
                    element.Parent.Elements.RefreshItem(element);
                }
            }
        }
        
    }
}
