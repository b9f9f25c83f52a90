/*
 * Handles the two speed-up buttons of a queue view: each looks up an action for the button's bound
 * element, runs it while the bound queue still has time left, and then closes the current popup or
 * fragment once no time remains. Both handlers share the _running flag, so only one action runs at
 * a time across the two buttons.
 */
using System;
using System.Runtime.CompilerServices;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using WelneRel.Core.ViewModels;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms.Views
{
	public partial class SpeedUpView : StackLayout
    {
        async void Handle_Clicked_Free(object sender, EventArgs e)
        {
            // A click on either button is ignored while an awaited action is still in progress;
            // the finally block clears the flag even if the action throws.
            if (_running) return;
            _running = true;

            try
            {
                var queue = BindingContext as QueueViewModel;
                var button = sender as WelneRel.Forms.Xaml.Button;

                if (queue != null && button != null)
                {
                    var element = button.BindingContext as ElementViewModel;

                    // The action is found by its key together with the element bound to the
                    // pressed button.
                    var action = _gameViewModel.Resolver.Lookup<ActionViewModel>("This.Use", element);
                    // Execution is skipped when the queue has already finished, for example when
                    // TimeRemaining is 0 seconds.
                    if (action != null && queue.TimeRemaining.TotalSeconds > 0)
                    { 
                        var reason = await action.Execute();
                    }

                    // Checked again after the await, since the action may have brought the
                    // remaining time to zero; a popup is closed in preference to a fragment.
                    if (queue.TimeRemaining.TotalSeconds <= 0)
                    {
                        if (_navigation.CurrentPopup != null)
                        {
                            await _navigation.HidePopup();
                        }
                        else if (_navigation.CurrentFragment != null)
                        {
                            await _navigation.PopFragment();
                        }
                    }
                }

            }
            finally
            { 
                _running = false;
            }
        }
    
        async void Handle_Clicked_Buy(object sender, EventArgs e)
        {
            if (_running) return;
            _running = true;

            try
            {
                var queue = BindingContext as QueueViewModel;
                var button = sender as WelneRel.Forms.Xaml.Button;

                if (queue != null && button != null)
                {
                    var element = button.BindingContext as ElementViewModel;

                    // Same flow as the free handler, with the "This.BuyAndUse" key instead.
                    var action = _gameViewModel.Resolver.Lookup<ActionViewModel>("This.BuyAndUse", element);
                    if (action != null && queue.TimeRemaining.TotalSeconds > 0)
                    {
                        var reason = await action.Execute();
                    }

                    if (queue.TimeRemaining.TotalSeconds <= 0)
                    {
                        if (_navigation.CurrentPopup != null)
                        {
                            await _navigation.HidePopup();
                        }
                        else if (_navigation.CurrentFragment != null)
                        {
                            await _navigation.PopFragment();
                        }
                    }
                }

            }
            finally
            { 
                _running = false;
            }
        }

    }
}
