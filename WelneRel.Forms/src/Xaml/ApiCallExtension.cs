using System.Threading.Tasks;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Calls the server API of the target's ApiViewModel; the results show where the view
	/// model's Results are bound. The game parameter Parameter (set by an entry's
	/// {welnerel:Parameter}; "text", the search text, unless named) goes with it under its name.
	/// </summary>
	public class ApiCallExtension : AsyncCommand
	{
		public string Parameter { get; set; } = "text";

		protected override async Task Run(object parameter, GameViewModel gameViewModel, ElementViewModel parent)
		{
			var api = _target?.BindingContext as ApiViewModel;
			if (api == null)
				return;

			api.Parameters[Parameter] = gameViewModel.GetParameter(Parameter).Unwrap()?.ToString() ?? string.Empty;
			api.IsBusy = true;
			try
			{
				await api.Call();
			}
			finally
			{
				api.IsBusy = false;
			}
		}
	}
}
