/*
 * Chooses a row template for each backpack list item. In store mode an ElementViewModel gets
 * "BuyAndUse", otherwise "Use", and any other item gets an empty BoxView cell. Templates are found
 * in the resources of the container and its nearest ancestors, then cached by key. Outside store
 * mode each element gets one property listener, so a change to its Value refreshes its row.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class BackpackView : MaskedContentView
	{
		private class BackpackTemplateSelector : DataTemplateSelector
		{
			private static readonly DataTemplate NullTemplate = new DataTemplate(() => new ViewCell { View = new BoxView() });

			private readonly Dictionary<string, DataTemplate> _templates = new Dictionary<string, DataTemplate>();
			/// <summary>
			/// Records which elements already have a handler, so each is subscribed once and its
			/// delegate stays referenced.
			/// </summary>
			private readonly Dictionary<object, PropertyChangedEventHandler> _callbacks = new Dictionary<object, PropertyChangedEventHandler>();

			private BackpackView _view;

			public BackpackTemplateSelector(BackpackView view)
			{
				_view = view;
			}

			protected override DataTemplate OnSelectTemplate(object item, BindableObject container)
			{
				var visualElement = (VisualElement)container;
				var element = item as ElementViewModel;
				if (element != null)
				{
					// Returns before subscribing, so store items never get a refresh handler.
					if (_view._isStore)
						return FindTemplate(visualElement, "BuyAndUse");

					if (!_callbacks.ContainsKey(element))
					{
						PropertyChangedEventHandler callback = OnPropertyChanged;
						WeakPropertyChangedListener.Create(element, callback);
						_callbacks[element] = callback;
					}
					return FindTemplate(visualElement, "Use");
				}
				return NullTemplate;
			}

			private DataTemplate FindTemplate(VisualElement visualElement, string key)
			{
				DataTemplate template;
				if (!_templates.TryGetValue(key, out template))
				{
					// Searches the container (depth 0), its parent and its grandparent, and stops
					// early at a parent that is not a VisualElement.
					for (int depth = 0; visualElement != null && depth < 3; visualElement = visualElement.Parent as VisualElement, depth++)
					{
						object resource;
						if (visualElement.Resources != null && visualElement.Resources.TryGetValue(key, out resource))
						{
							template = (DataTemplate)resource;
							break;
						}
					}
					// A null result is cached too, so a missing key is never searched again.
					_templates[key] = template;
				}
				return template ?? NullTemplate;
			}

			private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
			{
				if (e.PropertyName == "Value")
				{
					var element = sender as ElementViewModel;
					if (element != null && !_view._isStore)
						((BaseViewModel)element).Parent.Elements.RefreshItem(element);
				}
			}
		}
	}
}
