using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Thickness in design units (XAML also takes "10,10"), each side times the scale factor.
	/// </summary>
	[ContentProperty(nameof(Value))]
	[AcceptEmptyServiceProvider]
	public class ScaleThicknessExtension : IMarkupExtension<Thickness>
	{
		public Thickness Value { get; set; }

		public Thickness ProvideValue(IServiceProvider serviceProvider)
		{
			return new Thickness(ResolutionExtensions.Scale(Value.Left), ResolutionExtensions.Scale(Value.Top),
				ResolutionExtensions.Scale(Value.Right), ResolutionExtensions.Scale(Value.Bottom));
		}

		object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
		{
			return ProvideValue(serviceProvider);
		}
	}
}
