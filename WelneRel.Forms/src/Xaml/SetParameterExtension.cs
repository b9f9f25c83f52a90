using System.Threading.Tasks;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Markup command that sets the game parameter Name to what Element names (relative to the
	/// target's binding context), then runs Command; an element is bound as an element, anything
	/// else by its value.
	/// </summary>
	public class SetParameterExtension : AsyncCommand
	{
		public string Name { get; set; }
		public string Element { get; set; }

		protected override Task Run(object parameter, GameViewModel gameViewModel, ElementViewModel parent)
		{
			var value = gameViewModel.Resolver.Lookup(Element, parent);
			if (value is ElementViewModel element)
				gameViewModel.SetParameterToElement(Name, element);
			else
				gameViewModel.SetParameter(Name, value.Unwrap(), false);
			return Task.CompletedTask;
		}
	}
}
