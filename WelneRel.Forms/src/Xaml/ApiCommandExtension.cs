using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Markup command that calls the game server's Url, with {0} filled by what Parameter names
	/// (relative to the target's binding context), then runs Command with the first result as
	/// its parameter.
	/// </summary>
	public class ApiCommandExtension : AsyncCommand
	{
		public string Url { get; set; }
		public string Parameter { get; set; }

		/// <summary>
		/// Hides the base Command, which would run again with the original parameter.
		/// </summary>
		public new ICommand Command { get; set; }

		protected override async Task Run(object parameter, GameViewModel gameViewModel, ElementViewModel parent)
		{
			var value = string.IsNullOrEmpty(Parameter) ? null : gameViewModel.Resolver.Lookup(Parameter, parent).Unwrap();
			var api = new ApiViewModel(string.Format(Url, value));
			await api.Call();

			var result = api.Results.FirstOrDefault();
			if (Command is AsyncCommand next)
			{
				next.GetCommand(_target);
				await next.ExecuteAsync(result);
			}
			else if (Command != null && Command.CanExecute(result))
				Command.Execute(result);
		}
	}
}
