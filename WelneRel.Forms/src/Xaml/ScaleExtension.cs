using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Value in design units times the scale factor; works without a service provider.
	/// </summary>
	[ContentProperty(nameof(Value))]
	[AcceptEmptyServiceProvider]
	public class ScaleExtension : IMarkupExtension<double>
	{
		public double Value { get; set; }

		public double ProvideValue(IServiceProvider serviceProvider)
		{
			return ResolutionExtensions.Scale(Value);
		}

		object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
		{
			return ProvideValue(serviceProvider);
		}
	}
}
