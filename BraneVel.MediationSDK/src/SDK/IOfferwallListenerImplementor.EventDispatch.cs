/*
 * Lets managed code receive offerwall events through delegate fields. An instance is created
 * together with its Java peer, Java calls its listener methods, and each method forwards to the
 * matching handler with the sender given at construction. An event whose handler field is null is
 * dropped.
 */
using Android.Runtime;
using BraneVel.MediationSDK.Logger;
using System;

namespace BraneVel.MediationSDK.SDK
{
	[Register ("mono/com/lorvodor/mediationsdk/sdk/OfferwallListenerImplementor")]
	internal sealed class IOfferwallListenerImplementor : global::Java.Lang.Object, global::BraneVel.MediationSDK.SDK.IOfferwallListener {
		private object sender;
		public EventHandler<GetOfferwallCreditsFailedEventArgs> OnGetOfferwallCreditsFailedHandler;
		public EventHandler<OfferwallAdCreditedEventArgs> OnOfferwallAdCreditedHandler;
		public EventHandler<OfferwallAvailableEventArgs> OnOfferwallAvailableHandler;
		public EventHandler OnOfferwallClosedHandler;
		public EventHandler OnOfferwallOpenedHandler;
		public EventHandler<OfferwallShowFailedEventArgs> OnOfferwallShowFailedHandler;
		/// <summary>
		/// Returns true only when all six handler fields are null; any single assigned handler
		/// makes it false.
		/// </summary>
		internal static bool __IsEmpty (IOfferwallListenerImplementor value)
		{
			return value.OnGetOfferwallCreditsFailedHandler  == null && value.OnOfferwallAdCreditedHandler  == null && value.OnOfferwallAvailableHandler  == null && value.OnOfferwallClosedHandler  == null && value.OnOfferwallOpenedHandler  == null && value.OnOfferwallShowFailedHandler  == null;
		}
		/// <summary>
		/// The Java peer is built with its no-argument constructor (signature ()V), and the
		/// returned local reference is handed to the base object to own. FinishCreateInstance
		/// completes construction on that handle before the sender is saved for use as the event
		/// source.
		/// </summary>
		public IOfferwallListenerImplementor (object sender)
			: base (
				global::Android.Runtime.JNIEnv.StartCreateInstance ("mono/com/lorvodor/mediationsdk/sdk/OfferwallListenerImplementor", "()V"),
				JniHandleOwnership.TransferLocalRef)
		{
			global::Android.Runtime.JNIEnv.FinishCreateInstance (((global::Java.Lang.Object) this).Handle, "()V");
			this.sender = sender;
		}

		public void OnGetOfferwallCreditsFailed (global::BraneVel.MediationSDK.Logger.LorvoDorError p0)
		{
			// Copying the field into a local means a handler removed on another thread between the
			// null check and the call cannot cause a null dereference.
			EventHandler<GetOfferwallCreditsFailedEventArgs> __h = OnGetOfferwallCreditsFailedHandler;
			if (__h != null)
				__h (sender, new GetOfferwallCreditsFailedEventArgs (p0));
		}

		/// <summary>
		/// With handlers attached, the result is whatever Handled holds after they run; all
		/// subscribers of the multicast delegate share one args object, so later ones can overwrite
		/// what earlier ones set. With no handler, false is returned.
		/// </summary>
		public bool OnOfferwallAdCredited (int p0, int p1, bool p2)
		{
			EventHandler<OfferwallAdCreditedEventArgs> __h = OnOfferwallAdCreditedHandler;
			if (__h != null) {
				var __e = new OfferwallAdCreditedEventArgs (true, p0, p1, p2);
				__h (sender, __e);
				return __e.Handled;
			}
			return false;
		}

		public void OnOfferwallAvailable (bool p0)
		{
			EventHandler<OfferwallAvailableEventArgs> __h = OnOfferwallAvailableHandler;
			if (__h != null)
				__h (sender, new OfferwallAvailableEventArgs (p0));
		}

		public void OnOfferwallClosed ()
		{
			EventHandler __h = OnOfferwallClosedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public void OnOfferwallOpened ()
		{
			EventHandler __h = OnOfferwallOpenedHandler;
			if (__h != null)
				__h (sender, new EventArgs ());
		}

		public void OnOfferwallShowFailed (global::BraneVel.MediationSDK.Logger.LorvoDorError p0)
		{
			EventHandler<OfferwallShowFailedEventArgs> __h = OnOfferwallShowFailedHandler;
			if (__h != null)
				__h (sender, new OfferwallShowFailedEventArgs (p0));
		}
	}
}
