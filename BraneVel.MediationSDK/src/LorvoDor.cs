using System;
using Android.Runtime;

namespace BraneVel.MediationSDK
{
	// Metadata.xml XPath class reference: path="/api/package[@name='com.lorvodor.mediationsdk']/class[@name='LorvoDor']"
	[global::Android.Runtime.Register ("com/lorvodor/mediationsdk/LorvoDor", DoNotGenerateAcw=true)]
	internal class LorvoDorInvoker : LorvoDor {

		/// <summary>
		/// Wraps an existing Java LorvoDor object handed to managed code. Whether the handle is
		/// adopted or copied follows transfer.
		/// </summary>
		public LorvoDorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer)
		{
		}

		protected override global::System.Type ThresholdType {
			get { return typeof (LorvoDorInvoker); }
		}

	}
}
