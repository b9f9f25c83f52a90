/*
 * Holds the error object from a failed rewarded-video show, exposed read-only as P0.
 */
using System;
using BraneVel.MediationSDK.Logger;

namespace BraneVel.MediationSDK.SDK
{
	public class RewardedVideoAdShowFailedEventArgs : EventArgs {

		private LorvoDorError p0;

		public LorvoDorError P0 { get { return this.p0; } }

		public RewardedVideoAdShowFailedEventArgs (LorvoDorError p0)
		{
			this.p0 = p0;
		}
	}
}
