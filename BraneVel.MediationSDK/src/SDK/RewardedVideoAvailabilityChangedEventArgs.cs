/*
 * Carries the new rewarded-video availability flag to handlers as read-only P0.
 */
using System;

namespace BraneVel.MediationSDK.SDK
{
	public class RewardedVideoAvailabilityChangedEventArgs : EventArgs {

		private bool p0;

		public bool P0 { get { return this.p0; } }

		public RewardedVideoAvailabilityChangedEventArgs (bool p0)
		{
			this.p0 = p0;
		}
	}
}
