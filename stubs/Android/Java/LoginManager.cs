// Stand-in for the Java side of the Facebook SDK's login (com.facebook.login.LoginManager), written for this project:
// a sign-in that nobody completes. Every login ends in the registered FacebookCallback's onCancel.
using System;
using System.Collections.Generic;
using Android.Runtime;

namespace JavaSide
{
	internal static class LoginManager
	{
		static IntPtr _instance;
		static IntPtr _callback;

		internal static readonly Dictionary<string, JavaMethod> Methods = new Dictionary<string, JavaMethod> {
			{ "getInstance()Lcom/facebook/login/LoginManager;", (self, args) => new JValue (JNIEnv.NewGlobalRef (Instance)) },
			{ "registerCallback(Lcom/facebook/CallbackManager;Lcom/facebook/FacebookCallback;)V", (self, args) => JavaClasses.Keep (ref _callback, new IntPtr (args [1].Value)) },
			{ "logInWithReadPermissions(Landroid/app/Activity;Ljava/util/Collection;)V", LogIn },
			{ "logInWithReadPermissions(Landroid/app/Fragment;Ljava/util/Collection;)V", LogIn },
			{ "logInWithReadPermissions(Landroid/support/v4/app/Fragment;Ljava/util/Collection;)V", LogIn },
			{ "logInWithPublishPermissions(Landroid/app/Activity;Ljava/util/Collection;)V", LogIn },
			{ "logInWithPublishPermissions(Landroid/app/Fragment;Ljava/util/Collection;)V", LogIn },
			{ "logInWithPublishPermissions(Landroid/support/v4/app/Fragment;Ljava/util/Collection;)V", LogIn },
		};

		/// <summary>The one LoginManager; each getInstance hands out a new reference to it, as the caller releases the one it gets.</summary>
		static IntPtr Instance => _instance != IntPtr.Zero ? _instance : (_instance = JNIEnv.NewValue ("com/facebook/login/LoginManager", null));

		static JValue LogIn (IntPtr self, JValue[] args)
		{
			JavaClasses.CallBack (_callback, "onCancel", "()V");
			return default (JValue);
		}
	}
}
