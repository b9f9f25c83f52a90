// Stand-in for Mono.Android (the Android host), written for this project: Java.Lang and Java.Interop.
using System;
using System.Reflection;
using Android.Runtime;

namespace Java.Lang
{
	/// <summary>A managed peer of a Java object; its handle lives in the JNIEnv stand-in's table.</summary>
	[Register ("java/lang/Object", DoNotGenerateAcw = true)]
	public class Object : IJavaObject, IDisposable
	{
		IntPtr _handle;

		public Object ()
		{
			SetHandle (JNIEnv.StartCreateInstance (GetType (), "()V"), JniHandleOwnership.TransferLocalRef);
		}

		public Object (IntPtr handle, JniHandleOwnership transfer)
		{
			SetHandle (handle, transfer);
		}

		public IntPtr Handle => _handle;

		protected virtual IntPtr ThresholdClass => JNIEnv.FindClass ("java/lang/Object");
		protected virtual Type ThresholdType => typeof (Object);

		protected void SetHandle (IntPtr value, JniHandleOwnership transfer)
		{
			if (value == IntPtr.Zero)
				return;
			_handle = transfer == JniHandleOwnership.TransferGlobalRef ? value : JNIEnv.NewGlobalRef (value);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				JNIEnv.DeleteLocalRef (value);
			var r = JNIEnv.Lookup (_handle);
			if (r != null)
				r.Peer = new WeakReference<Object> (this);
		}

		public static T GetObject<T> (IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
		{
			if (handle == IntPtr.Zero)
				return null;
			var r = JNIEnv.Lookup (handle);
			T result = null;
			if (r?.Peer != null && r.Peer.TryGetTarget (out var peer))
				result = peer as T;
			if (result == null && r?.Value is string text && typeof (T).IsAssignableFrom (typeof (String)))
				result = new String (text) as T;
			if (result == null)
				result = CreatePeer<T> (handle);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				JNIEnv.DeleteLocalRef (handle);
			return result;
		}

		public static T GetObject<T> (IntPtr jnienv, IntPtr handle, JniHandleOwnership transfer) where T : class, IJavaObject
			=> GetObject<T> (handle, transfer);

		/// <summary>Makes the wrapper of <typeparamref name="T"/> (its Invoker for an interface or abstract class), as the runtime does for a handle without a peer.</summary>
		internal static T CreatePeer<T> (IntPtr handle) where T : class, IJavaObject
		{
			var type = typeof (T);
			if (type.IsInterface || type.IsAbstract)
				type = type.Assembly.GetType (type.FullName + "Invoker", true);
			var ctor = type.GetConstructor (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new [] { typeof (IntPtr), typeof (JniHandleOwnership) }, null);
			if (ctor == null)
				throw new InvalidCastException ($"No (IntPtr, JniHandleOwnership) constructor on {type}.");
			return (T) ctor.Invoke (new object [] { handle, JniHandleOwnership.DoNotTransfer });
		}

		public void Dispose ()
		{
			Dispose (true);
			if (_handle != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (_handle);
			_handle = IntPtr.Zero;
			GC.SuppressFinalize (this);
		}

		protected virtual void Dispose (bool disposing)
		{
		}

		~Object ()
		{
			if (_handle != IntPtr.Zero)
				JNIEnv.DeleteGlobalRef (_handle);
		}
	}

	[Register ("java/lang/Enum", DoNotGenerateAcw = true)]
	public abstract class Enum : Object
	{
		protected Enum (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	public interface ICharSequence : IJavaObject
	{
		int Length ();
	}

	[Register ("java/lang/String", DoNotGenerateAcw = true)]
	public sealed class String : Object, ICharSequence
	{
		readonly string _value;

		public String (string value) : base (JNIEnv.NewString (value), JniHandleOwnership.TransferLocalRef) { _value = value; }

		public int Length () => _value?.Length ?? 0;
		public override string ToString () => _value;
	}

	[Register ("java/lang/Integer", DoNotGenerateAcw = true)]
	public sealed class Integer : Object
	{
		public Integer (int value) { Value = value; }
		public Integer (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }

		public int Value { get; }
	}

	[Register ("java/lang/Throwable", DoNotGenerateAcw = true)]
	public class Throwable : System.Exception, IJavaObject
	{
		IntPtr _handle;

		public Throwable () : this ((string) null) { }
		public Throwable (string message) : base (message) { _handle = JNIEnv.StartCreateInstance (GetType (), "()V"); }
		/// <summary>
		/// A throwable made from a handle carries no message in this stub, unlike Xamarin.Android,
		/// which reads it from the Java object.
		/// </summary>
		public Throwable (IntPtr handle, JniHandleOwnership transfer)
		{
			_handle = transfer == JniHandleOwnership.TransferGlobalRef ? handle : JNIEnv.NewGlobalRef (handle);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				JNIEnv.DeleteLocalRef (handle);
		}

		public IntPtr Handle => _handle;

		protected virtual IntPtr ThresholdClass => JNIEnv.FindClass ("java/lang/Throwable");
		protected virtual Type ThresholdType => typeof (Throwable);

		public void Dispose ()
		{
			JNIEnv.DeleteGlobalRef (_handle);
			_handle = IntPtr.Zero;
		}
	}

	[Register ("java/lang/Exception", DoNotGenerateAcw = true)]
	public class Exception : Throwable
	{
		public Exception () { }
		public Exception (string message) : base (message) { }
		public Exception (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	[Register ("java/lang/RuntimeException", DoNotGenerateAcw = true)]
	public class RuntimeException : Exception
	{
		public RuntimeException () { }
		public RuntimeException (string message) : base (message) { }
		public RuntimeException (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	public static class JavaSystem
	{
		public static long CurrentTimeMillis () => DateTimeOffset.UtcNow.ToUnixTimeMilliseconds ();
		public static void Exit (int status) => Environment.Exit (status);
	}
}

namespace Java.Interop
{
	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method, AllowMultiple = false)]
	public sealed class JavaTypeParametersAttribute : Attribute
	{
		public JavaTypeParametersAttribute (string[] typeParameters) { TypeParameters = typeParameters; }

		public string[] TypeParameters { get; }
	}

	/// <summary>Keeps one listener implementor per event source, made on the first handler and dropped with the last.</summary>
	public static class EventHelper
	{
		public static void AddEventHandler<TInterface, TImplementor> (ref WeakReference implementor, Func<TImplementor> creator, Action<TInterface> setListener, Action<TImplementor> add)
			where TImplementor : Java.Lang.Object, TInterface
		{
			var impl = implementor?.Target as TImplementor;
			if (impl == null) {
				impl = creator ();
				implementor = new WeakReference (impl, true);
				setListener (impl);
			}
			add (impl);
		}

		public static void RemoveEventHandler<TInterface, TImplementor> (ref WeakReference implementor, Func<TImplementor, bool> empty, Action<TInterface> unsetListener, Action<TImplementor> remove)
			where TImplementor : Java.Lang.Object, TInterface
		{
			var impl = implementor?.Target as TImplementor;
			if (impl == null)
				return;
			remove (impl);
			if (empty (impl)) {
				implementor = null;
				unsetListener (impl);
				impl.Dispose ();
			}
		}
	}
}

namespace Bolts
{
	/// <summary>Marks the Bolts namespace (the Facebook SDK's task library) that 001 imports; nothing in it is called.</summary>
	internal static class NamespaceMarker { }
}

namespace Java.Lang
{
	[Register ("java/lang/IllegalArgumentException", DoNotGenerateAcw = true)]
	public class IllegalArgumentException : RuntimeException
	{
		public IllegalArgumentException (string message) : base (message) { }
	}

	[Register ("java/lang/IllegalStateException", DoNotGenerateAcw = true)]
	public class IllegalStateException : RuntimeException
	{
		public IllegalStateException (string message) : base (message) { }
	}

	[Register ("java/lang/IndexOutOfBoundsException", DoNotGenerateAcw = true)]
	public class IndexOutOfBoundsException : RuntimeException
	{
		public IndexOutOfBoundsException (string message) : base (message) { }
	}
}
