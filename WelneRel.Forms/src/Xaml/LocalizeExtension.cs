/*
 * Markup extension that returns the localized text for Id and Tag, optionally upper- or
 * lower-cased; the non-generic ProvideValue forwards to the typed one.
 */
using System;
using WelneRel.Core.Extensions;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// The game's text for Id (and Tag); works without a service provider.
	/// </summary>
	[ContentProperty(nameof(Id))]
	[AcceptEmptyServiceProvider]
	public class LocalizeExtension : IMarkupExtension<string>
	{
		public string Id { get; set; }
		public bool ToUpper { get; set; }
		public bool ToLower { get; set; }
		public string Tag { get; set; }

		public string ProvideValue(IServiceProvider serviceProvider)
		{
			var text = Id?.Localize(Tag);

			if (text == null)
				return null;

			// ToUpper is checked first, so with both flags set the text is upper-cased.
			if (ToUpper)
				return text.ToUpper();

			return ToLower ? text.ToLower() : text;
		}

		object IMarkupExtension.ProvideValue(IServiceProvider serviceProvider)
		{
			return ProvideValue(serviceProvider);
		}
	}
}
