using Xamarin.Forms.Xaml;
using WelneRel.Forms.Xaml;

namespace WelneRel.Forms
{
    /// <summary>
    /// Sound manager interface. Provides the calls to playback
    /// sounds into the device play settings.
    /// </summary>
    public interface ISoundManager
    {
        /// <summary>
        /// Sets if the sound FX are enabled.
        /// </summary>
        bool HasSoundFX { get; set; }

        /// <summary>
        /// Sets if the background theme music is playing.
        /// </summary>
        bool HasMusic { get; set; }

        /// <summary>
        /// Play the specified theme.
        /// </summary>
        /// <param name="sound">Sound.</param>
        void PlayTheme(SoundFile sound);

        /// <summary>
        /// Stops the theme.
        /// </summary>
        void StopTheme();

        /// <summary>
        /// Suspends the theme.
        /// </summary>
        void SuspendTheme();

        /// <summary>
        /// Restarts the theme.
        /// </summary>
        void RestartTheme();

        /// <summary>
        /// Play the specified sound FX.
        /// </summary>
        /// <param name="sound">Sound.</param>
        void PlaySound(SoundFile sound);




    } // ISoundManager
} // WelneRel.Forms
