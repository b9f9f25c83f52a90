// Stand-in for the Java side of JNI, written for this project: the Java classes that the bindings (001, 002) call, by JNI class name.
// JNIEnv asks here first; a class or method not listed gets JNIEnv's handle-table default.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using Android.Runtime;

namespace JavaSide
{
	/// <summary>A Java method of a stand-in class: the instance handle (or the class, for a static method) and the call's arguments in, the JNI result out.</summary>
	internal delegate JValue JavaMethod (IntPtr self, JValue[] args);

	internal static class JavaClasses
	{
		static readonly Dictionary<string, Dictionary<string, JavaMethod>> _classes = new Dictionary<string, Dictionary<string, JavaMethod>> {
			{ "com/lorvodor/mediationsdk/LorvoDor", LorvoDor.Methods },
			{ "com/facebook/login/LoginManager", LoginManager.Methods },
		};
		static readonly Dictionary<IntPtr, Java.Lang.Object> _kept = new Dictionary<IntPtr, Java.Lang.Object> ();

		/// <summary>Answers a call by method name and signature (<c>"name(args)ret"</c>) if the class has a stand-in for it.</summary>
		internal static bool TryCall (string className, string method, IntPtr self, JValue[] args, out JValue result)
		{
			result = default (JValue);
			if (className == null || method == null || !_classes.TryGetValue (className, out var methods) || !methods.TryGetValue (method, out var answer))
				return false;
			result = answer (self, args);
			return true;
		}

		/// <summary>Keeps a handle passed into Java in <paramref name="slot"/> as Java keeps a global reference (its managed peer stays alive), dropping the one held before.</summary>
		internal static JValue Keep (ref IntPtr slot, IntPtr handle)
		{
			lock (_kept) {
				if (slot != IntPtr.Zero) {
					_kept.Remove (slot);
					JNIEnv.DeleteGlobalRef (slot);
				}
				slot = JNIEnv.NewGlobalRef (handle);
				Java.Lang.Object peer = null;
				if (slot != IntPtr.Zero && JNIEnv.Lookup (slot).Peer?.TryGetTarget (out peer) == true)
					_kept [slot] = peer;
			}
			return default (JValue);
		}

		/// <summary>Calls Java method <paramref name="name"/><paramref name="signature"/> on a managed peer as Java does:
		/// through the JNI callback that the [Register] connector of the peer's class or interface names.</summary>
		internal static void CallBack (IntPtr handle, string name, string signature, params object[] args)
		{
			Java.Lang.Object peer = null;
			if (JNIEnv.Lookup (handle)?.Peer?.TryGetTarget (out peer) != true)
				return;
			var flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			var types = new List<Type> ();
			for (var t = peer.GetType (); t != null; t = t.BaseType)
				types.Add (t);
			types.AddRange (peer.GetType ().GetInterfaces ());
			var found = (from t in types
				from m in t.GetMethods (flags)
				let r = m.GetCustomAttribute<RegisterAttribute> (false)
				where r != null && r.Name == name && r.Signature == signature && !string.IsNullOrEmpty (r.Connector)
				select new { Type = t, r.Connector }).FirstOrDefault ();
			if (found == null)
				throw new MissingMethodException (peer.GetType ().FullName, name + signature);
			var connector = found.Connector.Split (new [] { ':' }, 2);
			var declaring = connector.Length == 2 ? Type.GetType (connector [1].Replace ('/', '+'), true) : found.Type;
			var handler = (Delegate) declaring.GetMethod (connector [0], BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke (null, null);
			try {
				handler.DynamicInvoke (new object [] { IntPtr.Zero, handle }.Concat (args).ToArray ());
			} catch (TargetInvocationException e) {
				ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			}
		}
	}
}
