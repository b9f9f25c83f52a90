using System;
using System.Threading.Tasks;
using System.Windows.Input;
using WelneRel.Core;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A markup extension that is its own command. Run gets the binding context of the target as
	/// parent, and Command runs after it when Run succeeds. A command started while one is running
	/// is dropped.
	/// </summary>
	public abstract class AsyncCommand : IAsyncCommand, IMarkupExtension<ICommand>
	{
		protected BindableObject _target;
		private bool _isBusy;

		public event EventHandler CanExecuteChanged;

		/// <summary>
		/// Runs after this command; a nested AsyncCommand without a target uses this one's.
		/// </summary>
		public ICommand Command { get; set; }

		public bool IsBusy
		{
			get { return _isBusy; }
			private set
			{
				_isBusy = value;
				CanExecuteChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		protected abstract Task Run(object parameter, GameViewModel gameViewModel, ElementViewModel parent);

		public ICommand ProvideValue(IServiceProvider serviceProvider)
		{
			var target = serviceProvider?.GetService(typeof(IProvideValueTarget)) as IProvideValueTarget;
			return GetCommand(target?.TargetObject as BindableObject);
		}

		object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
		{
			return ProvideValue(serviceProvider);
		}

		public ICommand GetCommand(BindableObject target)
		{
			_target = target;
			return this;
		}

		public bool CanExecute(object parameter)
		{
			return !IsBusy;
		}

		public async void Execute(object parameter)
		{
			await ExecuteAsync(parameter);
		}

		public async Task ExecuteAsync(object parameter = null)
		{
			if (IsBusy)
				return;

			IsBusy = true;
			var game = ServiceContainer.Resolve<GameViewModel>();
			try
			{
				await Run(parameter, game, _target?.BindingContext as ElementViewModel);

				if (Command is AsyncCommand next)
				{
					if (next._target == null)
						next._target = _target;
					await next.ExecuteAsync(parameter);
				}
				else if (Command != null && Command.CanExecute(parameter))
				{
					Command.Execute(parameter);
				}
			}
			catch (ReasonException)
			{
				// The failed action has already published its ErrorMessage; the chain stops here.
			}
			catch (Exception ex)
			{
				game?.Messenger.Publish(new ErrorMessage { Reason = new Reason(ex) });
			}
			finally
			{
				IsBusy = false;
			}
		}
	}
}
