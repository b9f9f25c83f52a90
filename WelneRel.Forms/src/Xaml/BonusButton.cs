namespace WelneRel.Forms.Xaml
{
	/// <summary>
	/// A button for bonus offers; its tutorial arrow fades in slowly instead of appearing at once.
	/// </summary>
	public class BonusButton : Button
	{
		public BonusButton()
		{
			ShouldDelayArrow = true;
		}
	}
}
