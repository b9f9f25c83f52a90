/*
 * Turns calls from the Java interstitial listener into .NET events. The Java peer created in the
 * constructor forwards each of the seven callbacks to the matching On* method. That method raises
 * its handler field with the stored sender. The two failure callbacks wrap their error in their
 * own EventArgs type, and the others send a new, empty EventArgs. __IsEmpty reports whether any
 * handler is attached.
 */
using System;
using Android.Runtime;

using BraneVel.MediationSDK.Logger;

namespace BraneVel.MediationSDK.SDK
{
	/// <summary>
	/// Carries the error from a failed interstitial load, stored exactly as the constructor
	/// receives it.
	/// </summary>
	public class InterstitialAdLoadFailedEventArgs : EventArgs {
		private LorvoDorError loadFailReason;

		public LorvoDorError LoadFailReason { get { return this.loadFailReason; } }

		public InterstitialAdLoadFailedEventArgs (LorvoDorError loadFailReason)
		{
			this.loadFailReason = loadFailReason;
		}
	}

	public class  InterstitialAdShowFailedEventArgs : EventArgs {
		private LorvoDorError adShowFailReason;

		public LorvoDorError AdShowFailReason { get { return this.adShowFailReason; } }

		public InterstitialAdShowFailedEventArgs (LorvoDorError adShowFailReason)
		{
			this.adShowFailReason = adShowFailReason;
		}
	}

	[global::Android.Runtime.Register ("mono/com/lorvodor/mediationsdk/sdk/InterstitialListenerImplementor")]
	internal sealed class IInterstitialListenerImplementor : global::Java.Lang.Object, global::BraneVel.MediationSDK.SDK.IInterstitialListener {
		object sender;

		/// <summary>
		/// Creates the Java peer through its no-argument constructor and takes over the local
		/// reference. Only then does it store sender, which every raised event passes as its
		/// source.
		/// </summary>
		public IInterstitialListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/lorvodor/mediationsdk/sdk/InterstitialListenerImplementor", "()V"), 
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

#pragma warning disable 0169
		/// <summary>
		/// True only when all seven handler fields are null, meaning no callback would reach any
		/// subscriber.
		/// </summary>
		internal static bool __IsEmpty (IInterstitialListenerImplementor value)
		{
			return value.OnInterstitialAdClickedHandler == null && value.OnInterstitialAdClosedHandler == null && value.OnInterstitialAdLoadFailedHandler == null && value.OnInterstitialAdOpenedHandler == null && value.OnInterstitialAdReadyHandler == null && value.OnInterstitialAdShowFailedHandler == null && value.OnInterstitialAdShowSucceededHandler == null;
		}
#pragma warning restore 0169

		public EventHandler OnInterstitialAdClickedHandler;
		public void OnInterstitialAdClicked ()
		{
			// Reading the field once into a local means the null check and the call use the same
			// delegate, even if the field is cleared in between. Every callback below repeats this
			// pattern.
			var __h = OnInterstitialAdClickedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public EventHandler OnInterstitialAdClosedHandler;
		public void OnInterstitialAdClosed ()
		{
			var __h = OnInterstitialAdClosedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public EventHandler<InterstitialAdLoadFailedEventArgs> OnInterstitialAdLoadFailedHandler;
		/// <summary>
		/// Each callback builds a new event args object that holds loadFailReason unchanged.
		/// </summary>
		public void OnInterstitialAdLoadFailed (LorvoDorError loadFailReason)
		{
			var __h = OnInterstitialAdLoadFailedHandler;
			if (__h != null)
				__h (sender, new InterstitialAdLoadFailedEventArgs (loadFailReason));
		}

		public EventHandler OnInterstitialAdOpenedHandler;
		public void OnInterstitialAdOpened ()
		{
			var __h = OnInterstitialAdOpenedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public EventHandler OnInterstitialAdReadyHandler;
		public void OnInterstitialAdReady ()
		{
			var __h = OnInterstitialAdReadyHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public EventHandler<InterstitialAdShowFailedEventArgs> OnInterstitialAdShowFailedHandler;
		public void OnInterstitialAdShowFailed (LorvoDorError adShowFailReason)
		{
			var __h = OnInterstitialAdShowFailedHandler;
			if (__h != null)
				__h (sender, new InterstitialAdShowFailedEventArgs (adShowFailReason));
		}

		public EventHandler OnInterstitialAdShowSucceededHandler;
		public void OnInterstitialAdShowSucceeded ()
		{
			var __h = OnInterstitialAdShowSucceededHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}
	}
}
