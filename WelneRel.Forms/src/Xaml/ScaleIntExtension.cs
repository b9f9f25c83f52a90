using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Value in design units times the scale factor, rounded to an int.
	/// </summary>
	[ContentProperty(nameof(Value))]
	[AcceptEmptyServiceProvider]
	public class ScaleIntExtension : IMarkupExtension<int>
	{
		public int Value { get; set; }

		public int ProvideValue(IServiceProvider serviceProvider)
		{
			return (int)Math.Round(ResolutionExtensions.Scale(Value));
		}

		object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
		{
			return ProvideValue(serviceProvider);
		}
	}
}
