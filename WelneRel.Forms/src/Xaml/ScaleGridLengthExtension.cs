using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Scales an absolute GridLength; star and auto lengths are returned as they are.
	/// </summary>
	[ContentProperty(nameof(Value))]
	[AcceptEmptyServiceProvider]
	public class ScaleGridLengthExtension : IMarkupExtension<GridLength>
	{
		public GridLength Value { get; set; }

		public GridLength ProvideValue(IServiceProvider serviceProvider)
		{
			if (!Value.IsAbsolute)
				return Value;

			return new GridLength(ResolutionExtensions.Scale(Value.Value));
		}

		object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
		{
			return ProvideValue(serviceProvider);
		}
	}
}
