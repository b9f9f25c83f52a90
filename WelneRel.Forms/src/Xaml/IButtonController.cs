namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// Button controller interface to handle press and click events.
    /// </summary>
    public interface IButtonController
    {
        /// <summary>
        /// Called when the button is pressed down.
        /// </summary>
        void Down();

        /// <summary>
        /// Called when the button is released.
        /// </summary>
        void Up();

        /// <summary>
        /// Called when the button is clicked.
        /// </summary>
        void Clicked();
    }
}
