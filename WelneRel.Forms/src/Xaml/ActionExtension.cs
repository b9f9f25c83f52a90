/*
 * Runs a game action named by a path: it resolves the action relative to the parent element, can
 * store a named parameter on the game view model, executes the action, and turns a returned reason
 * into a ReasonException. External actions are wrapped in the NavigationService spinner. The
 * finally block clears the parameter and hides the spinner whether the action succeeds or throws.
 * A path that doesn't resolve publishes an ErrorMessage instead of throwing.
 */
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.Models;
using WelneRel.Core.ViewModels;
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Text content of the element in XAML is assigned to Id, the lookup path of the action.
    /// </summary>
    [ContentProperty("Id")]
    public class ActionExtension : AsyncCommand
    {
        public string Id { get; set; }
        public string ParameterName { get; set; }
        public object ParameterValue { get; set; }
        public string ParameterElement { get; set; }
        public bool KeepParameter { get; set; }

        protected override async Task Run(object parameter, GameViewModel gameViewModel, ElementViewModel parent)
        {
            var actionViewModel = gameViewModel.Resolver.Lookup(Id, parent).Unwrap() as ActionViewModel;
            // A path that resolves to nothing, or to something that isn't an ActionViewModel, goes
            // to the else branch and publishes an error.
            if (actionViewModel != null)
            {
                var navigation = ServiceContainer.Resolve<NavigationService>();
                bool isExternal = false;
                try
                {
                    // isExternal is set before the await, so if ShowSpinner throws, the finally
                    // block still hides the spinner.
                    if (isExternal = actionViewModel.IsExternal)
                        await navigation.ShowSpinner();
                    if (!string.IsNullOrEmpty(ParameterName))
                    {
                        // ParameterElement takes precedence over ParameterValue. A resolved
                        // ElementViewModel is passed itself through SetParameterToElement; any
                        // other lookup result is unwrapped to its value.
                        if (!string.IsNullOrEmpty(ParameterElement))
                        {
                            var element = gameViewModel.Resolver.Lookup(ParameterElement, parent);
                            var element1 = element as ElementViewModel;
                            if (element1 != null)
                                gameViewModel.SetParameterToElement(ParameterName, element1);
                            else
                                gameViewModel.SetParameter(ParameterName, element.Unwrap(), false);
                        }
                        else
                            gameViewModel.SetParameter(ParameterName, ParameterValue, false);
                       
                    }
                    var reason = await actionViewModel.Execute();
                    if (reason != null)
                        throw new ReasonException(reason);
                }
                finally
                {
                    // This runs even when Execute throws or returns a reason, so the parameter
                    // stays set for later actions only when KeepParameter is true.
                    if (!KeepParameter && !string.IsNullOrEmpty(ParameterName))
                        gameViewModel.ClearParameter(ParameterName);
                    if (isExternal)
                        await navigation.HideSpinner();
                }
            }
            else
                gameViewModel.Messenger.Publish(new ErrorMessage() { Reason = new Reason(string.Format("Action at path {0} not found!", Id)) });
        }
    }
}
