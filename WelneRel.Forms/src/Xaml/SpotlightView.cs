/*
 * Keeps a stack of spotlighted buttons, held weakly so the list never keeps them alive. Activate
 * pushes a button and shows the view. Deactivate removes the newest matching entry and hides the
 * view once no entries remain. GetCurrentButton walks back from the newest entry and returns the
 * first button that can still be tapped, dropping collected entries on the way.
 */
using System;
using System.Collections.Generic;
using Xamarin.Forms;
using System.Threading.Tasks;
using WelneRel.Core;
using Element = Xamarin.Forms.Element;

namespace WelneRel.Forms.Xaml
{
    public class SpotlightView : View
    {
        private readonly List<WeakReference<Button>> _buttons = new List<WeakReference<Button>>();
        private readonly NavigationService _navigation = ServiceContainer.Resolve<NavigationService>();

        public SpotlightView()
        {
            IsVisible = false;
        }

        /// <summary>
        /// A button activated twice gets two entries and needs two Deactivate calls.
        /// </summary>
        public Task Activate(Button button)
        {
            _buttons.Add(new WeakReference<Button>(button));
            IsVisible = true;
            return Task.FromResult(true);
        }

        public Task Deactivate(Button button)
        {
            // Scanning from the end removes the most recent registration, and collected entries
            // passed before the match are pruned too.
            for (int i = _buttons.Count - 1; i >= 0; i--)
            {
                var b = _buttons[i];
                Button buttonForCheck = null;
                if (!b.TryGetTarget(out buttonForCheck))
                {
                    _buttons.Remove(b);
                }
                else
                {
                    if (buttonForCheck == button)
                    {
                        _buttons.RemoveAt(i);
                        break;
                    }
                }
            }

            // Visibility follows the entry count, which may still include collected buttons not
            // yet pruned.
            IsVisible = false;

            if (_buttons.Count > 0)
            {
                IsVisible = true;
            }

            return Task.FromResult(true);
        }

        public Button GetCurrentButton()
        {
            for (int i = _buttons.Count - 1; i >= 0; i--)
            {
                Button button;
                if (!_buttons[i].TryGetTarget(out button))
                {
                    _buttons.RemoveAt(i);
                }
                else if (IsClickable(button))
                {
                    return button;
                }
            }
            return null;
        }

        private bool IsClickable(Button button)
        {
            if (!button.IsVisible || button.Opacity <= 0 || !button.IsEnabled)
            {
                return false;
            }

            // The walk stops at the first hidden, transparent or disabled ancestor. A button
            // inside such a container therefore ends on that container and fails the check below
            // unless it is the main page, the modal or the app.
            var parent = GetTopmostParent(button);

            // If popup is on top, then abort
            if (_navigation.CurrentPopup != null)
                return false;

            return parent is MainPage || parent == _navigation.Modal || parent is App;
        }

        private Element GetTopmostParent(Element element)
        {
            var parent = element.Parent;
            if (parent == null)
                return element;

            var view = parent as VisualElement;
            if (view != null)
            {
                if (!view.IsVisible || view.Opacity <= 0 || !view.IsEnabled)
                {
                    return view;
                }
            }

            return GetTopmostParent(parent);
        }
    }
}
