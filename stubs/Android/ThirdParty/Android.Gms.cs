// Stand-in for Google Play Services Base/Games (Xamarin.GooglePlayServices.*), written for this project: the device has no Play services, so sign-in fails and nothing connects.
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Gms.Common.Apis;
using Android.OS;
using Android.Runtime;

namespace Android.Gms.Common
{
	[Register ("com/google/android/gms/common/ConnectionResult", DoNotGenerateAcw = true)]
	public class ConnectionResult : Java.Lang.Object
	{
		public const int Success = 0;
		public const int ServiceMissing = 1;
		public const int SignInRequired = 4;

		public ConnectionResult (int statusCode, PendingIntent pendingIntent = null, string message = null)
		{
			// The status code is not kept, unlike the Play services class, whose ErrorCode returns
			// it.
			Resolution = pendingIntent;
			ErrorMessage = message;
		}

		public PendingIntent Resolution { get; }
		public string ErrorMessage { get; }
		public bool HasResolution => Resolution != null;

		/// <summary>Starts the resolution activity; its outcome comes back to <paramref name="activity"/> with <paramref name="requestCode"/>.</summary>
		public void StartResolutionForResult (Activity activity, int requestCode)
		{
			if (HasResolution)
				activity.StartActivityForResult (Resolution.Intent, requestCode);
		}
	}

	[Register ("com/google/android/gms/common/GoogleApiAvailability", DoNotGenerateAcw = true)]
	public class GoogleApiAvailability : Java.Lang.Object
	{
		public static GoogleApiAvailability Instance { get; } = new GoogleApiAvailability ();

		/// <summary>
		/// Always answers SERVICE_MISSING without looking at the device; the Play services call
		/// reports what is actually installed.
		/// </summary>
		public virtual int IsGooglePlayServicesAvailable (Context context) => ConnectionResult.ServiceMissing;
	}
}

namespace Android.Gms.Common.Apis
{
	[Register ("com/google/android/gms/common/api/Api", DoNotGenerateAcw = true)]
	public sealed class Api : Java.Lang.Object
	{
		internal Api (string name) { Name = name; }

		public string Name { get; }
	}

	[Register ("com/google/android/gms/common/api/Scope", DoNotGenerateAcw = true)]
	public sealed class Scope : Java.Lang.Object
	{
		/// <summary>
		/// The scope URI is dropped; the Play services class keeps it.
		/// </summary>
		public Scope (string scopeUri) { }
	}

	public interface IResult : IJavaObject
	{
		Statuses Status { get; }
	}

	[Register ("com/google/android/gms/common/api/Status", DoNotGenerateAcw = true)]
	public sealed class Statuses : Java.Lang.Object, IResult
	{
		public Statuses (int statusCode, string statusMessage = null)
		{
			StatusCode = statusCode;
			StatusMessage = statusMessage;
		}

		public int StatusCode { get; }
		public string StatusMessage { get; }
		public bool IsSuccess => StatusCode <= ConnectionResult.Success;
		public Statuses Status => this;
	}

	[Register ("com/google/android/gms/common/api/PendingResult", DoNotGenerateAcw = true)]
	public class PendingResult : Java.Lang.Object
	{
		internal PendingResult (IResult result) { Task = System.Threading.Tasks.Task.FromResult (result); }

		internal Task<IResult> Task { get; }
	}

	public static class PendingResultExtensions
	{
		public static TaskAwaiter<IResult> GetAwaiter (this PendingResult self) => self.Task.GetAwaiter ();
	}

	[Register ("com/google/android/gms/common/api/GoogleApiClient", DoNotGenerateAcw = true)]
	public abstract class GoogleApiClient : Java.Lang.Object
	{
		public abstract bool IsConnected { get; }
		public abstract bool IsConnecting { get; }
		public abstract void Connect ();
		public abstract void Disconnect ();

		public interface IConnectionCallbacks : IJavaObject
		{
			void OnConnected (Bundle connectionHint);
			void OnConnectionSuspended (int cause);
		}

		public interface IOnConnectionFailedListener : IJavaObject
		{
			void OnConnectionFailed (Android.Gms.Common.ConnectionResult result);
		}

		[Register ("com/google/android/gms/common/api/GoogleApiClient$Builder", DoNotGenerateAcw = true)]
		public sealed class Builder : Java.Lang.Object
		{
			readonly IConnectionCallbacks _callbacks;
			readonly IOnConnectionFailedListener _failed;

			public Builder (Context context, IConnectionCallbacks connectedListener, IOnConnectionFailedListener connectionFailedListener)
			{
				_callbacks = connectedListener;
				_failed = connectionFailedListener;
			}

			/// <summary>
			/// The API, scope and gravity are not recorded, unlike the Play services builder, which
			/// passes them on to the client it builds.
			/// </summary>
			public Builder AddApi (Api api) => this;
			public Builder AddScope (Scope scope) => this;
			public Builder SetGravityForPopups (int gravity) => this;
			/// <summary>
			/// Gives a client that never connects, and the connection callbacks handed to the
			/// constructor are never called; the Play services builder makes a client that can
			/// connect.
			/// </summary>
			public GoogleApiClient Build () => new UnavailableClient (_failed);
		}

		/// <summary>A client on a device without Play services: each connect fails with SERVICE_MISSING, reported on the main thread.</summary>
		sealed class UnavailableClient : GoogleApiClient
		{
			readonly IOnConnectionFailedListener _failed;

			public UnavailableClient (IOnConnectionFailedListener failed) { _failed = failed; }

			public override bool IsConnected => false;
			public override bool IsConnecting => false;

			public override void Connect ()
				=> new Handler (Looper.MainLooper).Post (() => _failed?.OnConnectionFailed (new Android.Gms.Common.ConnectionResult (Android.Gms.Common.ConnectionResult.ServiceMissing, null, "Google Play services are missing on this device.")));

			public override void Disconnect () { }
		}
	}
}

namespace Android.Gms.Games
{
	using Android.Gms.Games.Achievement;

	public interface IPlayers : IJavaObject
	{
		string GetCurrentPlayerId (GoogleApiClient apiClient);
	}

	/// <summary>Play Games calls; none reaches a signed-in player here, so each answers SIGN_IN_REQUIRED.</summary>
	[Register ("com/google/android/gms/games/Games", DoNotGenerateAcw = true)]
	public static class GamesClass
	{
		public static Api API { get; } = new Api ("Games.API");
		public static Scope ScopeGames { get; } = new Scope ("https://www.googleapis.com/auth/games");
		public static IAchievements Achievements { get; } = new NotSignedIn ();
		public static IPlayers Players { get; } = (IPlayers) Achievements;

		public static PendingResult SignOut (GoogleApiClient apiClient) => NotSignedIn.Result ();

		sealed class NotSignedIn : Java.Lang.Object, IAchievements, IPlayers
		{
			internal static PendingResult Result () => new PendingResult (new Statuses (Android.Gms.Common.ConnectionResult.SignInRequired, "Not signed in to Google Play Games."));

			public Intent GetAchievementsIntent (GoogleApiClient apiClient) => throw new InvalidOperationException ("GoogleApiClient is not connected yet.");
			public PendingResult UnlockImmediate (GoogleApiClient apiClient, string id) => Result ();
			public string GetCurrentPlayerId (GoogleApiClient apiClient) => null;
		}
	}
}

namespace Android.Gms.Games.Achievement
{
	public interface IAchievements : IJavaObject
	{
		Intent GetAchievementsIntent (GoogleApiClient apiClient);
		PendingResult UnlockImmediate (GoogleApiClient apiClient, string id);
	}
}
