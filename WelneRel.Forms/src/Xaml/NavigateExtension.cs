/*
 * A XAML command that performs one navigation through NavigationService. Operation and Mode choose
 * the call and Type names the page or fragment to show. The binding context passed on is the
 * command parameter, the target's context, or an element resolved by Element. A static flag drops
 * any run that starts while another is still in progress.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using WelneRel.Core.Extensions;
using WelneRel.Core;
using WelneRel.Core.ViewModels;

namespace WelneRel.Forms.Xaml
{
	[ContentProperty(nameof(NavigateExtension.Operation))]
	public partial class NavigateExtension : AsyncCommand
	{
		/// <summary>
		/// Being static, the flag is shared by all instances, so a second tap anywhere during a
		/// navigation is ignored.
		/// </summary>
		private static bool _isNavigating;

		public static bool IsNavigating
		{
			get
			{
				return _isNavigating;
			}
		}

		public NavigationOperation Operation { get; set; }

		public NavigationMode Mode { get; set; }

		public string Element { get; set; }

		public Type Type { get; set; }

		public bool PassBindingContext { get; set; }

		public bool IsGamePage { get; set; }

		protected override async Task Run(object parameter, Core.ViewModels.GameViewModel gameViewModel, Core.ViewModels.ElementViewModel parent)
		{
			if (_isNavigating)
			{
				return;
			}

			_isNavigating = true;

			try
			{
				var navigation = ServiceContainer.Resolve<NavigationService>();

				var bindingContext = parameter;

				// Precedence: the target's context when PassBindingContext is set, then the
				// Element lookup, then the parameter.
				if (PassBindingContext && _target != null)
				{
					bindingContext = _target.BindingContext;
				}
				else if (Element != null)
				{
					bindingContext = gameViewModel.Resolver.Lookup(Element, _target?.BindingContext as ElementViewModel).Unwrap();
				}

				switch (Operation)
				{
					case NavigationOperation.Forward:
						switch (Mode)
						{
							case NavigationMode.Fragment:
								await navigation.PushFragment(Type, bindingContext);
								break;
							case NavigationMode.Page:
								// SetMainPage is not awaited and receives no binding context.
								navigation.SetMainPage(Type);
								break;
							case NavigationMode.Popup:
								await navigation.ShowPopup(Type, bindingContext);
								break;
							case NavigationMode.Modal:
								if (IsGamePage)
								{
									await navigation.ShowModal<GamePage>(Type, bindingContext);
								}
								else
								{
									await navigation.ShowModal(Type, bindingContext);
								}
								break;
						}
						break;
					case NavigationOperation.Back:
						switch (Mode)
						{
							case NavigationMode.Fragment:
								// With a Type set, pops back to that fragment; otherwise pops a
								// single one.
								if (Type != null)
								{
									await navigation.PopToFragment(Type);
								}
								else
								{
									await navigation.PopFragment();
								}
								break;
							case NavigationMode.Page:
								throw new NotImplementedException();
							case NavigationMode.Popup:
								await navigation.HidePopup();
								break;
							case NavigationMode.Modal:
								await navigation.HideModal();
								break;
						}
						break;
					case NavigationOperation.Replace:
						switch (Mode)
						{
							case NavigationMode.Fragment:
								await navigation.SetRootFragment(Type, bindingContext);
								break;
							case NavigationMode.Page:
								navigation.SetMainPage(Type);
								break;
							case NavigationMode.Popup:
								await navigation.ReplacePopup(Type, bindingContext);
								break;
							case NavigationMode.Modal:
								// The current modal is hidden before the new one is shown.
								await navigation.HideModal();
								if (IsGamePage)
								{
									await navigation.ShowModal<GamePage>(Type, bindingContext);
								}
								else
								{
									await navigation.ShowModal(Type, bindingContext);
								}
								break;
						}
						break;
				}
			}
			finally
			{
				// Reset in finally, so a throwing navigation does not block later runs.
				_isNavigating = false;
			}
		}
	}
}
