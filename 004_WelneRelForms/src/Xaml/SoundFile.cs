namespace WelneRel.Forms.Xaml
{
    /// <summary>
    /// None is first, so an unset SoundFile is None; values come from position, so reordering
    /// renumbers members.
    /// </summary>
    public enum SoundFile {
        None, Collect, Warning, UnlockSystem, UseItem, Notification, NBALifeTheme, ScoreCounter,
        BigButton, BigSlide, FadeOut, PopulatingButtons, QuickSlide, LittleButton, LoadExerciseSystem,
        LoadNumberSelection, Close, GameTheme, MELTANIALifeTheme = NBALifeTheme
    }
}
