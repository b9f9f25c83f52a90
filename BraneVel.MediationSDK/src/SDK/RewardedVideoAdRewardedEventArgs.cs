/*
 * Carries the placement from a rewarded-video reward callback to handlers as P0.
 */
using System;
using BraneVel.MediationSDK.Model;

namespace BraneVel.MediationSDK.SDK
{
	public class RewardedVideoAdRewardedEventArgs : EventArgs {

		private Placement p0;

		public Placement P0 { get { return this.p0; } }

		public RewardedVideoAdRewardedEventArgs (Placement p0)
		{
			this.p0 = p0;
		}
	}
}
