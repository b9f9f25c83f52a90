// Stand-in for Mono.Android (the Android host), written for this project: Android.Media. Players keep their state and play no sound.
using System;
using System.Collections.Generic;
using Android.Content;
using Android.Runtime;

namespace Android.Media
{
	public enum AudioContentType { Music = 2 }
	public enum AudioUsageKind { Media = 1 }
	public enum Stream { Music = 3 }

	[Register ("android/media/AudioAttributes", DoNotGenerateAcw = true)]
	public sealed class AudioAttributes : Java.Lang.Object
	{
		AudioAttributes (AudioContentType contentType, AudioUsageKind usage) { ContentType = contentType; Usage = usage; }

		public AudioContentType ContentType { get; }
		public AudioUsageKind Usage { get; }

		public class Builder : Java.Lang.Object
		{
			AudioContentType _contentType;
			AudioUsageKind _usage;

			public virtual Builder SetContentType (AudioContentType contentType) { _contentType = contentType; return this; }
			public virtual Builder SetUsage (AudioUsageKind usage) { _usage = usage; return this; }
			public virtual AudioAttributes Build () => new AudioAttributes (_contentType, _usage);
		}
	}

	/// <summary>Loads sounds by resource id and hands out stream ids for the ones played.</summary>
	[Register ("android/media/SoundPool", DoNotGenerateAcw = true)]
	public class SoundPool : Java.Lang.Object
	{
		/// <summary>Raised for each sound played (its resource id and left volume): the device's speaker.</summary>
		public static event Action<int, float> Played;

		readonly HashSet<int> _playing = new HashSet<int> ();
		readonly Dictionary<int, int> _sounds = new Dictionary<int, int> ();
		int _nextStream;

		[Obsolete ("Use SoundPool.Builder")]
		public SoundPool (int maxStreams, Stream streamType, int srcQuality) { MaxStreams = maxStreams; }
		SoundPool (int maxStreams, AudioAttributes attributes) { MaxStreams = maxStreams; }

		public int MaxStreams { get; }

		/// <summary>
		/// Loads at once and ignores context and priority, numbering sounds 1, 2, 3 in load order,
		/// while Android decodes in the background and reports completion through its load-complete
		/// listener.
		/// </summary>
		public virtual int Load (Context context, int resId, int priority)
		{
			lock (_sounds) {
				var soundId = _sounds.Count + 1;
				_sounds [soundId] = resId;
				return soundId;
			}
		}

		public int Play (int soundID, float leftVolume, float rightVolume, int priority, int loop, float rate)
		{
			lock (_sounds) {
				if (!_sounds.ContainsKey (soundID))
					return 0;
				// MaxStreams is never enforced and streams stay listed until stopped, while
				// Android stops a lower-priority stream once the limit is reached.
				_playing.Add (++_nextStream);
				Played?.Invoke (_sounds [soundID], leftVolume);
				return _nextStream;
			}
		}

		public void Stop (int streamID)
		{
			lock (_sounds)
				_playing.Remove (streamID);
		}

		public class Builder : Java.Lang.Object
		{
			int _maxStreams = 1;
			AudioAttributes _attributes;

			public virtual Builder SetMaxStreams (int maxStreams) { _maxStreams = maxStreams; return this; }
			public virtual Builder SetAudioAttributes (AudioAttributes attributes) { _attributes = attributes; return this; }
			public virtual SoundPool Build () => new SoundPool (_maxStreams, _attributes);
		}
	}

	/// <summary>A player's state machine (data source, prepared, started, stopped, released) without sound.</summary>
	[Register ("android/media/MediaPlayer", DoNotGenerateAcw = true)]
	public class MediaPlayer : Java.Lang.Object
	{
		enum State { Idle, Initialized, Prepared, Started, Stopped, Released }

		State _state;

		/// <summary>Raised as a player starts: the device's speaker.</summary>
		public static event Action<MediaPlayer> Started;

		/// <summary>The file played (the asset's path).</summary>
		public string DataSource { get; private set; }

		public virtual bool IsPlaying => _state == State.Started;
		public virtual bool Looping { get; set; }
		public float LeftVolume { get; private set; } = 1f;
		public float RightVolume { get; private set; } = 1f;

		public virtual void SetDataSource (Java.IO.FileDescriptor fd, long offset, long length)
		{
			Move (State.Initialized, State.Idle);
			DataSource = fd.Path;
		}

		public virtual void Prepare () => Move (State.Prepared, State.Initialized, State.Stopped);

		public virtual void Start ()
		{
			Move (State.Started, State.Prepared, State.Started);
			Started?.Invoke (this);
		}

		public virtual void Stop () => Move (State.Stopped, State.Prepared, State.Started, State.Stopped);
		public virtual void Release () => _state = State.Released;
		public virtual void SetVolume (float leftVolume, float rightVolume) { LeftVolume = leftVolume; RightVolume = rightVolume; }

		void Move (State to, params State[] from)
		{
			if (Array.IndexOf (from, _state) < 0)
				throw new Java.Lang.IllegalStateException ($"MediaPlayer: {to} called in state {_state}");
			_state = to;
		}
	}
}
