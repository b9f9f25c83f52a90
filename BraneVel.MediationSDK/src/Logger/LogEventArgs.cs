using System;

namespace BraneVel.MediationSDK.Logger
{
	public class LogEventArgs : EventArgs {

		/// <summary>
		/// The three onLog arguments in their Java order: tag, message, log level.
		/// </summary>
		private LorvoDorLogger.LorvoDorTag p0;
		private string p1;
		private int p2;

		public LorvoDorLogger.LorvoDorTag P0 { get { return this.p0; } }

		public string P1 { get { return this.p1; } }

		public int P2 { get { return this.p2; } }

		public LogEventArgs (LorvoDorLogger.LorvoDorTag p0, string p1, int p2)
		{
			this.p0 = p0;
			this.p1 = p1;
			this.p2 = p2;
		}
	}
}
