using System;
using WelneRel.Core;
using WelneRel.Core.Extensions;
using WelneRel.Core.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Binds a property to the game parameter Name: reading gives the parameter's value, and a
	/// two-way target such as Entry.Text writes its value back as the parameter.
	/// </summary>
	[ContentProperty(nameof(Name))]
	[AcceptEmptyServiceProvider]
	public class ParameterExtension : BindingExtension
	{
		private readonly GameViewModel _gameViewModel = ServiceContainer.Resolve<GameViewModel>();

		public string Name { get; set; }

		public object Value
		{
			get { return _gameViewModel.GetParameter(Name).Unwrap(); }
			set
			{
				_gameViewModel.SetParameter(Name, value);
				OnPropertyChanged();
			}
		}

		public override BindingBase ProvideValue(IServiceProvider serviceProvider)
		{
			return new Binding(nameof(Value), Mode, Converter, ConverterParameter, StringFormat, this);
		}
	}
}
