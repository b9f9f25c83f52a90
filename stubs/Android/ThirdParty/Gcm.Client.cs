// Stand-in for the Gcm.Client component (Google Cloud Messaging), written for this project: the device has no Google services, so nothing registers.
using System;
using Android.App;
using Android.Content;

namespace Gcm.Client
{
	public static class GcmClient
	{
		public static void CheckDevice (Context context) => throw new InvalidOperationException ("This device has no Google services framework (com.google.android.gsf).");
		public static void CheckManifest (Context context) { }
		public static void Register (Context context, params string[] senderIds) { }
	}

	/// <summary>Hands each GCM broadcast to the intent service <typeparamref name="TIntentService"/>.</summary>
	public abstract class GcmBroadcastReceiverBase<TIntentService> : BroadcastReceiver where TIntentService : IntentService
	{
		protected GcmBroadcastReceiverBase () { }

		public override void OnReceive (Context context, Intent intent)
			=> ((IntentService) Activator.CreateInstance (typeof (TIntentService))).PerformHandleIntent (intent);
	}

	/// <summary>Dispatches GCM intents: registration results and received messages.</summary>
	public abstract class GcmServiceBase : IntentService
	{
		protected GcmServiceBase (params string[] senderIds) : base ("GCMIntentService") { }

		protected override void OnHandleIntent (Intent intent)
		{
			switch (intent.Action) {
			case "com.google.android.c2dm.intent.RECEIVE":
				OnMessage (this, intent);
				break;
			case "com.google.android.c2dm.intent.REGISTRATION":
				string error = intent.GetStringExtra ("error"), unregistered = intent.GetStringExtra ("unregistered");
				if (error != null)
					OnError (this, error);
				else if (unregistered != null)
					OnUnRegistered (this, unregistered);
				else
					OnRegistered (this, intent.GetStringExtra ("registration_id"));
				break;
			}
		}

		protected abstract void OnMessage (Context context, Intent intent);
		protected abstract void OnError (Context context, string errorId);
		protected abstract void OnRegistered (Context context, string registrationId);
		protected abstract void OnUnRegistered (Context context, string registrationId);
	}
}
