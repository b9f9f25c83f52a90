using WelneRel.Core;

namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// Scales design units by the registered resolution's scale factor, e.g. 50.Scale().
	/// </summary>
	public static class ResolutionExtensions
	{
		public static double Scale(this double value)
		{
			return value * ServiceContainer.Resolve<IResolution>().GetScaleFactor();
		}

		public static double Scale(this int value)
		{
			return Scale((double)value);
		}
	}
}
