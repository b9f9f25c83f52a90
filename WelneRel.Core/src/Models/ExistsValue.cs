/*
 * Turns the target's computed value into 1 or 0: 0 when it is null or an empty string, and 1
 * otherwise. The ConversionType setter ignores assignments, so the base type always applies.
 */
namespace WelneRel.Core.Models
{
	using System.Collections.Generic;
    using Extensions;

    public class ExistsValue : TargetValue
	{
		public override object Calculate(Dictionary<string, ParameterValue> parameters)
		{
			var value = base.Calculate(parameters);

			var text = value as string;
			if (text != null)
			{
				return text == string.Empty ? 0 : 1;
			}

			return value == null ? 0 : 1;
		}

		public override object Clone()
		{
			return new ExistsValue
				{
					Target = Target.CloneIfNeeded()
				};
		}

		public override string ToString()
		{
			return "{Exists " + Target + "}";
		}

		public override DataType? ConversionType
		{
			get { return base.ConversionType; }
			set { }
		}
	}
}
