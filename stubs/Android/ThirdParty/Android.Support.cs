// Stand-in for the Android Support libraries v4/v7 (Xamarin.Android.Support.*), written for this project.
using System;
using Android.App;
using Android.Content;
using Android.Graphics;
using Android.Runtime;

namespace Android.Support.V4.App
{
	[Register ("android/support/v4/app/FragmentActivity", DoNotGenerateAcw = true)]
	public class FragmentActivity : Activity
	{
		public FragmentActivity () { }
		protected FragmentActivity (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	[Register ("android/support/v4/app/NotificationCompat", DoNotGenerateAcw = true)]
	public class NotificationCompat : Java.Lang.Object
	{
		public const int DefaultAll = -1;

		/// <summary>Builds a notification; the stand-in's Notification keeps its title, text and tap intent.</summary>
		[Register ("android/support/v4/app/NotificationCompat$Builder", DoNotGenerateAcw = true)]
		public class Builder : Java.Lang.Object
		{
			string _title, _text;
			PendingIntent _contentIntent;

			public Builder (Context context) { }

			public virtual Builder SetContentTitle (string title) { _title = title; return this; }
			public virtual Builder SetContentText (string text) { _text = text; return this; }
			public virtual Builder SetContentIntent (PendingIntent intent) { _contentIntent = intent; return this; }
			/// <summary>
			/// The large and small icon, colour, auto-cancel and defaults are ignored, so the built
			/// notification has none of them, unlike the support library's builder.
			/// </summary>
			public virtual Builder SetLargeIcon (Bitmap icon) => this;
			public virtual Builder SetSmallIcon (int icon) => this;
			public virtual Builder SetColor (int argb) => this;
			public virtual Builder SetAutoCancel (bool autoCancel) => this;
			public virtual Builder SetDefaults (int defaults) => this;

			public virtual Notification Build () => new Notification { Title = _title, Text = _text, ContentIntent = _contentIntent };
		}
	}
}

namespace Android.Support.V4.Content
{
	/// <summary>Marks the namespace that 005 imports; nothing in it is called.</summary>
	internal static class NamespaceMarker { }
}

namespace Android.Support.V7.App
{
	[Register ("android/support/v7/app/AppCompatActivity", DoNotGenerateAcw = true)]
	public class AppCompatActivity : Android.Support.V4.App.FragmentActivity
	{
		public AppCompatActivity () { }
		protected AppCompatActivity (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	[Register ("android/support/v7/app/NotificationCompat", DoNotGenerateAcw = true)]
	public class NotificationCompat : Android.Support.V4.App.NotificationCompat
	{
		[Register ("android/support/v7/app/NotificationCompat$Builder", DoNotGenerateAcw = true)]
		public new class Builder : Android.Support.V4.App.NotificationCompat.Builder
		{
			public Builder (Context context) : base (context) { }
		}
	}
}
