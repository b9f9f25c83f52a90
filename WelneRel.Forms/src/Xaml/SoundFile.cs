/*
 * Sounds numbered from zero in order, passed to ISoundManager's PlayTheme and PlaySound.
 */
namespace WelneRel.Forms.Xaml
{
    public enum SoundFile {
        None, Collect, Warning, UnlockSystem, UseItem, Notification, NBALifeTheme, ScoreCounter,
        BigButton, BigSlide, FadeOut, PopulatingButtons, QuickSlide, LittleButton, LoadExerciseSystem,
        LoadNumberSelection, Close, GameTheme, Pop, ThreePtr, TwoPtr, Dunk, LayUp, Swish, JumpShot, Steal, MadeBuzzer,
        /// <summary>
        /// Final three names alias earlier members, sharing their values instead of adding sounds.
        /// </summary>
        MissedBuzzer, Block, Shoe2, Cheer1, Cheer2, FoulWhistle, MELTANIALifeTheme = NBALifeTheme, NBALife = NBALifeTheme, Game = GameTheme
    }
}
