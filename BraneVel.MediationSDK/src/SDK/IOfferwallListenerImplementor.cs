/*
 * Event argument types for offerwall callbacks. Each holds the values passed to one callback under
 * the positional names P0, P1 and P2.
 */
using System;
using Android.Runtime;

using BraneVel.MediationSDK.Logger;

namespace BraneVel.MediationSDK.SDK
{
	public class GetOfferwallCreditsFailedEventArgs : EventArgs {
		LorvoDorError p0;

		public LorvoDorError P0 { get { return this.p0; } }

		public GetOfferwallCreditsFailedEventArgs (LorvoDorError p0)
		{
			this.p0 = p0;
		}
	}

	/// <summary>
	/// Handled is the only settable member, so an event handler can change it after construction;
	/// P0, P1 and P2 keep the values given to the constructor.
	/// </summary>
	public class OfferwallAdCreditedEventArgs : EventArgs {
		private bool handled;
		private int p0;
		private int p1;
		private bool p2;

		public bool Handled { get { return this.handled; } set { this.handled = value; } }

		public int P0 { get { return this.p0; } }

		public int P1 { get { return this.p1; } }

		public bool P2 { get { return this.p2; } }

		public OfferwallAdCreditedEventArgs (bool handled, int p0, int p1, bool p2)
		{
			this.handled = handled;
			this.p0 = p0;
			this.p1 = p1;
			this.p2 = p2;
		}
	}

	public class OfferwallAvailableEventArgs : EventArgs {
		bool p0;

		public bool P0 { get { return this.p0; } }

		public OfferwallAvailableEventArgs (bool p0)
		{
			this.p0 = p0;
		}
	}

	public class OfferwallShowFailedEventArgs : EventArgs {
		LorvoDorError p0;

		public LorvoDorError P0 { get { return this.p0; } }

		public OfferwallShowFailedEventArgs (LorvoDorError p0)
		{
			this.p0 = p0;
		}
	}
}
