/*
 * Plays short sound effects through a SoundPool and looping background music through a
 * MediaPlayer, each gated by its own flag, HasSoundFX or HasMusic. PlaySound maps a SoundFile to a
 * fixed resource id and loads it into the pool on first use. It caches the pool's id in _soundIds,
 * so later calls replay the sound without loading it again. PlayTheme replaces any current theme
 * with a looping asset track and records it in _theme, which RestartTheme replays later. StopTheme
 * releases the theme player and also stops the pool using the id of the last effect played.
 */
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Media;
using WelneRel.Core;
using WelneRel.Core.Models;
using WelneRel.Forms.Xaml;
namespace WelneRel.Forms.Droid
{
    public class AndroidSoundManager : ISoundManager
    {
        /// <summary>
        /// Shared by all effects; at most three streams play at once, as set in the constructor for
        /// both API paths.
        /// </summary>
        SoundPool _soundPool;
        MediaPlayer _themeMusic;
        Context _context;
        SoundFile _theme;
        private readonly Logger _logger = ServiceContainer.Resolve<Logger>();
        /// <summary>
        /// Maps each effect to the id returned by SoundPool.Load, so each resource is loaded once
        /// per manager.
        /// </summary>
        Dictionary<SoundFile, int> _soundIds = new Dictionary<SoundFile, int>();
        /// <summary>
        /// -1 means no effect has been played yet, and StopTheme then skips the pool.
        /// </summary>
        int _playingSoundId = -1;

        public AndroidSoundManager(Context context)
        {
            // API level 21 added SoundPool.Builder and AudioAttributes; older devices use the
            // constructor with the music stream type instead.
            if ((int)Android.OS.Build.VERSION.SdkInt >= 21)
            {
                AudioAttributes attributes = new AudioAttributes.Builder()
                    .SetUsage(AudioUsageKind.Media)
                    .SetContentType(AudioContentType.Music)
                    .Build();
                _soundPool = new SoundPool.Builder()
                    .SetMaxStreams(3)
                    .SetAudioAttributes(attributes)
                    .Build();
            }
            else
            {
                _soundPool = new SoundPool(3, Stream.Music, 0);
            }
            _context = context;
        }

        public bool HasMusic { get; set; }
        public bool HasSoundFX { get; set; }

        public void PlaySound(SoundFile file)
        {
            if (!HasSoundFX)
            {
                return;
            }

            try
            {
                int soundId = -1;
                if (!_soundIds.TryGetValue(file, out soundId))
                {
                    var rawId = GetRawResource(file);
                    // Files with no mapped resource, including None, get -1 and play nothing.
                    if (rawId == -1)
                    {
                        return;
                    }
                    soundId = _soundPool.Load(_context, rawId, 1);
                    _soundIds[file] = soundId;
                }
                // Plays at 60% volume on both channels with priority 0, no looping and normal
                // rate.
                _soundPool.Play(soundId, .6f, .6f, 0, 0, 1f);
                _playingSoundId = soundId;
            }
            catch (Exception)
            {
            }
        }

        public void PlayTheme(SoundFile file)
        {
            if (!HasMusic || file == SoundFile.None)
            {
                return;
            }

            // A request for the theme that is already playing does nothing, so repeated calls
            // don't restart the track from the start.
            if (_themeMusic != null && _themeMusic.IsPlaying && file == _theme)
            {
                return;
            }

            try
            {
                StopTheme();
                _themeMusic = new MediaPlayer();
                Android.Content.Res.AssetFileDescriptor fd = null;
                if (file == SoundFile.NBALife)
                {
                    fd = _context.Assets.OpenFd("NBALifeTheme.mp3");
                }
                else if (file == SoundFile.Game)
                {
                    fd = _context.Assets.OpenFd("GameTheme.mp3");
                }
                else
                {
                    return;
                }
                // The offset and length pick out the asset's bytes within the package file.
                _themeMusic.SetDataSource(fd.FileDescriptor, fd.StartOffset, fd.Length);
                fd.Close();
                // Prepare is synchronous, so Start can follow directly on the same thread.
                _themeMusic.Prepare();
                _themeMusic.SetVolume(.6f, .6f);
                _themeMusic.Looping = true;
                _themeMusic.Start();
                // Set only after playback starts, so a failed load keeps the previous value for
                // RestartTheme.
                _theme = file;
            }
            catch (Exception)
            {
            }
        }

        public void RestartTheme()
        {
            // Because PlayTheme ignores a theme that is still playing, this only starts the track
            // again once it has stopped.
            PlayTheme(_theme);
        }

        public void StopTheme()
        {
            // The player is stopped, released and dropped only while it is playing.
            if (_themeMusic != null && _themeMusic.IsPlaying)
            {
                _themeMusic.Stop();
                _themeMusic.Release();
                _themeMusic.Dispose();
                _themeMusic = null;
            }
            if (_playingSoundId != -1)
            {
                _soundPool.Stop(_playingSoundId);
            }
        }

        public void SuspendTheme()
        {
        }

        /// <summary>
        /// Returns a fixed raw resource id for each listed effect, and -1 for None or any value not
        /// listed.
        /// </summary>
        private int GetRawResource(SoundFile file)
        {
            var soundId = -1;
            switch (file)
            {
            case SoundFile.Pop:
                soundId = 0x7F080003;
                break;
            case SoundFile.ThreePtr:
                soundId = 0x7F08000E;
                break;
            case SoundFile.TwoPtr:
                soundId = 0x7F08000C;
                break;
            case SoundFile.Dunk:
                soundId = 0x7F08000D;
                break;
            case SoundFile.LayUp:
                soundId = 0x7F080008;
                break;
            case SoundFile.Swish:
                soundId = 0x7F08000B;
                break;
            case SoundFile.JumpShot:
                soundId = 0x7F080000;
                break;
            case SoundFile.Steal:
                soundId = 0x7F080001;
                break;
            case SoundFile.MadeBuzzer:
                soundId = 0x7F080004;
                break;
            case SoundFile.MissedBuzzer:
                soundId = 0x7F080009;
                break;
            case SoundFile.Block:
                soundId = 0x7F08000A;
                break;
            case SoundFile.Shoe2:
                soundId = 0x7F080005;
                break;
            case SoundFile.Cheer1:
                soundId = 0x7F080002;
                break;
            case SoundFile.Cheer2:
                soundId = 0x7F080006;
                break;
            case SoundFile.FoulWhistle:
                soundId = 0x7F080007;
                break;
            case SoundFile.None:
                break;
            }
            return soundId;
        }
    }
}
