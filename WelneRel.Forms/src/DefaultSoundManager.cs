using WelneRel.Forms.Xaml;

namespace WelneRel.Forms
{
	/// <summary>
	/// Sound manager for a host without audio: it keeps the settings and plays nothing. The
	/// platform registers a playing one before App starts.
	/// </summary>
	public class DefaultSoundManager : ISoundManager
	{
		public bool HasSoundFX { get; set; }
		public bool HasMusic { get; set; }

		public void PlayTheme(SoundFile sound)
		{
		}

		public void StopTheme()
		{
		}

		public void SuspendTheme()
		{
		}

		public void RestartTheme()
		{
		}

		public void PlaySound(SoundFile sound)
		{
		}
	}
}
