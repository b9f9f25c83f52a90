/*
 * Fills the report grid in code. For each of 14 attribute names it appends an Auto row with a
 * localized bold name in column 0 and an italic level in column 1. The level's text and its text
 * color both bind to the same scout element; the color goes through ScoutReportColorConverter with
 * the attribute name as parameter.
 */
using WelneRel.Core.Extensions;
using WelneRel.Forms.Xaml;
using Xamarin.Forms;

namespace WelneRel.Forms.Views
{
	/// <summary>
	/// The next opponent's scout report: a level per skill and fame attribute, red where the
	/// opponent is ahead of the player and green where behind.
	/// </summary>
	public partial class ScoutReportView : Border
	{
		private const string ScoutPath = "UI.Systems.LockerRoom.Scout.";

		private static readonly string[] Attributes =
		{
			"SlamDunk", "HookShot", "Fadeaway", "ThreePointShot", "JumpShot",
			"Blocking", "LowPost", "Pressure", "CloseOut", "Slides",
			"FanBase", "Athleticism", "Marketability", "Experience"
		};

		public ScoutReportView()
		{
			InitializeComponent();

			var color = new ScoutReportColorConverter();
			foreach (var attribute in Attributes)
			{
				// Count is read before adding, so it is the new row's index; rows therefore stack
				// after any rows the markup already defines.
				var row = _report.RowDefinitions.Count;
				_report.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

				var name = new Label { Text = attribute.Localize().ToUpper(), FontSize = 10.Scale() };
				Fonts.SetFontType(name, FontType.Bold);
				Grid.SetRow(name, row);
				_report.Children.Add(name);

				var level = new Label { FontSize = 12.Scale(), HorizontalTextAlignment = TextAlignment.End };
				Fonts.SetFontType(level, FontType.Italic);
				level.SetBinding(Label.TextProperty, Bind(new ElementExtension { Path = "Value", Id = ScoutPath + attribute }));
				level.SetBinding(Label.TextColorProperty, Bind(new ElementExtension { Converter = color, ConverterParameter = attribute, Id = ScoutPath + attribute }));
				Grid.SetRow(level, row);
				Grid.SetColumn(level, 1);
				_report.Children.Add(level);
			}
		}

		private static BindingBase Bind(ElementExtension element)
		{
			// ProvideValue gets no service provider here, and the ids passed in are absolute scout
			// paths.
			return ((Xamarin.Forms.Xaml.IMarkupExtension<BindingBase>)element).ProvideValue(null);
		}
	}
}
