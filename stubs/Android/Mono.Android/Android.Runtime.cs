// Stand-in for Mono.Android (the Android host), written for this project: the JNI runtime layer.
// JNIEnv is a handle table with no JVM behind it: a call on a class that has a Java-side stand-in (stubs/Android/Java) is answered by it;
// any other call that returns an object gives a new handle, one that returns a value gives its default.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Android.Runtime
{
	public interface IJavaObject : IDisposable
	{
		IntPtr Handle { get; }
	}

	public enum JniHandleOwnership
	{
		DoNotTransfer = 0,
		TransferLocalRef = 1,
		TransferGlobalRef = 2,
	}

	public struct JValue
	{
		/// <summary>
		/// Every value is widened into one long, and there are no float, double, char or short
		/// forms, unlike Mono.Android's JValue, whose fields overlay one another as a union.
		/// </summary>
		public readonly long Value;

		public JValue (bool value) { Value = value ? 1 : 0; }
		public JValue (int value) { Value = value; }
		public JValue (long value) { Value = value; }
		public JValue (IntPtr value) { Value = (long) value; }
		public JValue (IJavaObject value) { Value = value == null ? 0 : (long) value.Handle; }
	}

	[AttributeUsage (AttributeTargets.Class | AttributeTargets.Interface | AttributeTargets.Method | AttributeTargets.Constructor | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Struct, AllowMultiple = false)]
	public sealed class RegisterAttribute : Attribute
	{
		public RegisterAttribute (string name) { Name = name; }
		public RegisterAttribute (string name, string signature, string connector) { Name = name; Signature = signature; Connector = connector; }

		public string Name { get; }
		public string Signature { get; set; }
		public string Connector { get; set; }
		public bool DoNotGenerateAcw { get; set; }
	}

	public static class JNINativeWrapper
	{
		/// <summary>
		/// Gives back the same delegate, where Mono.Android wraps it so that an exception thrown in
		/// managed code is caught and passed on rather than crossing into Java.
		/// </summary>
		public static Delegate CreateDelegate (Delegate dlg) => dlg;
	}

	public static class Extensions
	{
		public static TResult JavaCast<TResult> (this IJavaObject instance) where TResult : class, IJavaObject
		{
			if (instance == null || instance is TResult result)
				return (TResult) instance;
			// No type check is made, so any non-null object casts, while Mono.Android throws
			// InvalidCastException when the Java object is not an instance of the target type.
			return Java.Lang.Object.CreatePeer<TResult> (instance.Handle);
		}
	}

	/// <summary>What a JNI handle points at: a Java object stood in for by its class name, its managed peer and any value it carries.</summary>
	internal sealed class JniRef
	{
		public string ClassName;
		public object Value;
		public WeakReference<Java.Lang.Object> Peer;
		public Dictionary<string, IntPtr> Fields;
	}

	public static class JNIEnv
	{
		static readonly object _lock = new object ();
		static readonly Dictionary<IntPtr, JniRef> _refs = new Dictionary<IntPtr, JniRef> ();
		static readonly Dictionary<string, IntPtr> _classes = new Dictionary<string, IntPtr> ();
		static readonly Dictionary<string, IntPtr> _members = new Dictionary<string, IntPtr> ();
		static long _next = 0x10000;

		internal static IntPtr Add (JniRef r)
		{
			lock (_lock) {
				var handle = new IntPtr (_next += 4);
				_refs [handle] = r;
				return handle;
			}
		}

		internal static JniRef Lookup (IntPtr handle)
		{
			lock (_lock)
				return _refs.TryGetValue (handle, out var r) ? r : null;
		}

		internal static IntPtr NewValue (string className, object value) => Add (new JniRef { ClassName = className, Value = value });

		static string ClassOfSignature (string signature)
		{
			if (signature == null)
				return "java/lang/Object";
			var ret = signature.Substring (signature.LastIndexOf (')') + 1);
			return ret.StartsWith ("L") ? ret.Substring (1, ret.Length - 2) : ret;
		}

		static IntPtr NewResult (IntPtr member) => Add (new JniRef { ClassName = ClassOfSignature (Lookup (member)?.Value as string) });

		static void Remove (IntPtr handle)
		{
			lock (_lock)
				_refs.Remove (handle);
		}

		internal static string JniNameOf (Type type)
		{
			for (; type != null; type = type.BaseType) {
				var register = type.GetCustomAttribute<RegisterAttribute> (false);
				if (register != null)
					return register.Name;
			}
			return "java/lang/Object";
		}

		// classes and members
		public static IntPtr FindClass (string classname)
		{
			lock (_lock) {
				// Any class name resolves, and the same name always gives the same handle, whereas
				// JNI throws ClassNotFoundException for a class it cannot find.
				if (!_classes.TryGetValue (classname, out var handle))
					_classes [classname] = handle = Add (new JniRef { ClassName = "java/lang/Class", Value = classname });
				return handle;
			}
		}

		public static IntPtr FindClass (string classname, ref IntPtr cachedJniClassHandle)
		{
			if (cachedJniClassHandle == IntPtr.Zero)
				cachedJniClassHandle = FindClass (classname);
			return cachedJniClassHandle;
		}

		public static IntPtr GetObjectClass (IntPtr jobject) => FindClass (GetClassNameFromInstance (jobject) ?? "java/lang/Object");
		public static string GetClassNameFromInstance (IntPtr jobject) => Lookup (jobject)?.ClassName;
		/// <summary>
		/// True for any two non-zero handles, whatever their classes, while JNI checks that the
		/// object really is an instance of the class.
		/// </summary>
		public static bool IsInstanceOf (IntPtr obj, IntPtr clazz) => obj != IntPtr.Zero && clazz != IntPtr.Zero;

		// a member ID stands for its name and signature (a method's) or name (an instance field's): that is all the table needs
		static IntPtr Member (string kind, string value)
		{
			lock (_lock) {
				if (!_members.TryGetValue (kind + value, out var handle))
					_members [kind + value] = handle = NewValue (kind, value);
				return handle;
			}
		}

		/// <summary>
		/// The class handle is ignored and any name resolves, so all classes share one ID per name
		/// and signature, while JNI throws NoSuchMethodError for a method the class lacks.
		/// </summary>
		public static IntPtr GetMethodID (IntPtr kls, string name, string signature) => Member ("method", name + signature);
		public static IntPtr GetStaticMethodID (IntPtr kls, string name, string signature) => Member ("method", name + signature);
		public static IntPtr GetFieldID (IntPtr kls, string name, string signature) => Member ("field", name);
		public static IntPtr GetStaticFieldID (IntPtr kls, string name, string signature) => Member ("field", ":" + signature);

		// references
		public static IntPtr NewGlobalRef (IntPtr jobject)
		{
			var r = Lookup (jobject);
			return r == null ? IntPtr.Zero : Add (r);
		}

		public static void DeleteGlobalRef (IntPtr jobject) => Remove (jobject);
		public static void DeleteLocalRef (IntPtr jobject) => Remove (jobject);

		public static IntPtr ToLocalJniHandle (IJavaObject value) => value == null ? IntPtr.Zero : NewGlobalRef (value.Handle);

		// objects
		public static IntPtr StartCreateInstance (Type type, string jniCtorSignature, params JValue[] parameters) => NewValue (JniNameOf (type), null);
		public static unsafe IntPtr StartCreateInstance (Type type, string jniCtorSignature, JValue* parameters) => NewValue (JniNameOf (type), null);
		public static IntPtr StartCreateInstance (string jniClassName, string jniCtorSignature, params JValue[] parameters) => NewValue (jniClassName, null);
		public static IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, params JValue[] parameters) => NewValue (Lookup (jclass)?.Value as string, null);
		public static unsafe IntPtr StartCreateInstance (IntPtr jclass, IntPtr constructorId, JValue* parameters) => NewValue (Lookup (jclass)?.Value as string, null);

		/// <summary>
		/// Constructor arguments are dropped and no constructor body runs, unlike Mono.Android,
		/// which invokes the Java constructor here.
		/// </summary>
		public static void FinishCreateInstance (IntPtr instance, string jniCtorSignature, params JValue[] parameters) { }
		public static unsafe void FinishCreateInstance (IntPtr instance, string jniCtorSignature, JValue* parameters) { }
		public static void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, params JValue[] parameters) { }
		public static unsafe void FinishCreateInstance (IntPtr instance, IntPtr jclass, IntPtr constructorId, JValue* parameters) { }

		public static IntPtr NewObject (IntPtr jclass, IntPtr jmethod, params JValue[] parameters) => NewValue (Lookup (jclass)?.Value as string, null);

		// calls: the Java-side stand-in of the target's class answers, if it has the method; else the table's default
		static string ClassOf (IntPtr target)
		{
			var r = Lookup (target);
			return r?.ClassName == "java/lang/Class" ? r.Value as string : r?.ClassName;
		}

		static bool Answer (IntPtr target, IntPtr jmethod, JValue[] parms, out JValue result)
			=> JavaSide.JavaClasses.TryCall (ClassOf (target), Lookup (jmethod)?.Value as string, target, parms ?? new JValue [0], out result);

		static unsafe JValue[] Args (IntPtr jmethod, JValue* parms)
		{
			var method = Lookup (jmethod)?.Value as string ?? "()";
			var args = new List<JValue> ();
			for (int i = method.IndexOf ('(') + 1; method [i] != ')'; i++) {
				while (method [i] == '[')
					i++;
				if (method [i] == 'L')
					i = method.IndexOf (';', i);
				args.Add (parms [args.Count]);
			}
			return args.ToArray ();
		}

		static IntPtr CallObject (IntPtr target, IntPtr jmethod, JValue[] parms) => Answer (target, jmethod, parms, out var r) ? new IntPtr (r.Value) : NewResult (jmethod);
		static bool CallBoolean (IntPtr target, IntPtr jmethod, JValue[] parms) => Answer (target, jmethod, parms, out var r) && r.Value != 0;
		static int CallInt (IntPtr target, IntPtr jmethod, JValue[] parms) => Answer (target, jmethod, parms, out var r) ? (int) r.Value : 0;
		static void CallVoid (IntPtr target, IntPtr jmethod, JValue[] parms) => Answer (target, jmethod, parms, out _);

		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod) => CallObject (jobject, jmethod, null);
		public static IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms) => CallObject (jobject, jmethod, parms);
		public static unsafe IntPtr CallObjectMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => CallObject (jobject, jmethod, Args (jmethod, parms));
		/// <summary>
		/// The jclass argument is ignored and the target's own class answers, as in a virtual call,
		/// while JNI runs the implementation of jclass itself.
		/// </summary>
		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => CallObject (jobject, jmethod, null);
		public static IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallObject (jobject, jmethod, parms);
		public static unsafe IntPtr CallNonvirtualObjectMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallObject (jobject, jmethod, Args (jmethod, parms));
		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod) => CallObject (jclass, jmethod, null);
		public static IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallObject (jclass, jmethod, parms);
		public static unsafe IntPtr CallStaticObjectMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => CallObject (jclass, jmethod, Args (jmethod, parms));

		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod) => CallBoolean (jobject, jmethod, null);
		public static bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms) => CallBoolean (jobject, jmethod, parms);
		public static unsafe bool CallBooleanMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => CallBoolean (jobject, jmethod, Args (jmethod, parms));
		public static bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => CallBoolean (jobject, jmethod, null);
		public static bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallBoolean (jobject, jmethod, parms);
		public static unsafe bool CallNonvirtualBooleanMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallBoolean (jobject, jmethod, Args (jmethod, parms));
		public static bool CallStaticBooleanMethod (IntPtr jclass, IntPtr jmethod) => CallBoolean (jclass, jmethod, null);
		public static bool CallStaticBooleanMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallBoolean (jclass, jmethod, parms);
		public static unsafe bool CallStaticBooleanMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => CallBoolean (jclass, jmethod, Args (jmethod, parms));

		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod) => CallInt (jobject, jmethod, null);
		public static int CallIntMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms) => CallInt (jobject, jmethod, parms);
		public static unsafe int CallIntMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => CallInt (jobject, jmethod, Args (jmethod, parms));
		public static int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => CallInt (jobject, jmethod, null);
		public static int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallInt (jobject, jmethod, parms);
		public static unsafe int CallNonvirtualIntMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallInt (jobject, jmethod, Args (jmethod, parms));

		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod) => CallVoid (jobject, jmethod, null);
		public static void CallVoidMethod (IntPtr jobject, IntPtr jmethod, params JValue[] parms) => CallVoid (jobject, jmethod, parms);
		public static unsafe void CallVoidMethod (IntPtr jobject, IntPtr jmethod, JValue* parms) => CallVoid (jobject, jmethod, Args (jmethod, parms));
		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod) => CallVoid (jobject, jmethod, null);
		public static void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallVoid (jobject, jmethod, parms);
		public static unsafe void CallNonvirtualVoidMethod (IntPtr jobject, IntPtr jclass, IntPtr jmethod, JValue* parms) => CallVoid (jobject, jmethod, Args (jmethod, parms));
		public static void CallStaticVoidMethod (IntPtr jclass, IntPtr jmethod) => CallVoid (jclass, jmethod, null);
		public static void CallStaticVoidMethod (IntPtr jclass, IntPtr jmethod, params JValue[] parms) => CallVoid (jclass, jmethod, parms);
		public static unsafe void CallStaticVoidMethod (IntPtr jclass, IntPtr jmethod, JValue* parms) => CallVoid (jclass, jmethod, Args (jmethod, parms));

		// fields
		static string FieldName (IntPtr jfieldID) => Lookup (jfieldID)?.Value as string;

		/// <summary>
		/// Nothing is read from any field: each call gives a fresh handle to an object with no
		/// value, where JNI gives the static field's current value.
		/// </summary>
		public static IntPtr GetStaticObjectField (IntPtr jclass, IntPtr jfieldID) => Add (new JniRef { ClassName = ClassOfSignature (FieldName (jfieldID)) });

		public static IntPtr GetObjectField (IntPtr jobject, IntPtr jfieldID)
		{
			var r = Lookup (jobject);
			lock (_lock)
				return r?.Fields != null && r.Fields.TryGetValue (FieldName (jfieldID), out var value) ? NewGlobalRef (value) : IntPtr.Zero;
		}

		public static void SetField (IntPtr jobject, IntPtr jfieldID, IntPtr val)
		{
			var r = Lookup (jobject);
			if (r == null)
				return;
			var kept = NewGlobalRef (val);
			lock (_lock)
				(r.Fields ?? (r.Fields = new Dictionary<string, IntPtr> ())) [FieldName (jfieldID)] = kept;
		}

		// strings and arrays
		public static IntPtr NewString (string text) => text == null ? IntPtr.Zero : NewValue ("java/lang/String", text);
		public static string GetString (IntPtr value, JniHandleOwnership transfer)
		{
			var text = Lookup (value)?.Value as string;
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef (value);
			return text;
		}

		public static IntPtr NewArray<T> (T[] array) => array == null ? IntPtr.Zero : NewValue ("[", array.Clone ());
		public static IntPtr NewArray (int[] array) => NewArray<int> (array);

		public static void CopyArray<T> (IntPtr src, T[] dest)
		{
			if (Lookup (src)?.Value is Array source)
				Array.Copy (source, dest, Math.Min (source.Length, dest.Length));
		}

		public static Array GetArray (IntPtr array_ptr, JniHandleOwnership transfer, Type element_type)
		{
			if (array_ptr == IntPtr.Zero)
				return null;
			var source = Lookup (array_ptr)?.Value as Array;
			var result = Array.CreateInstance (element_type, source?.Length ?? 0);
			if (source != null)
				Array.Copy (source, result, source.Length);
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef (array_ptr);
			return result;
		}

		internal static T Take<T> (IntPtr handle, JniHandleOwnership transfer) where T : class
		{
			var value = Lookup (handle)?.Value as T;
			if (transfer == JniHandleOwnership.TransferLocalRef)
				DeleteLocalRef (handle);
			return value;
		}
	}

	// Java collections: a handle made from a managed collection carries it; one from a Java call reads as empty.
	public class JavaList<T> : List<T>
	{
		public JavaList () { }
		public JavaList (IEnumerable<T> items) : base (items) { }

		public static IList<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			var items = JNIEnv.Take<IEnumerable> (handle, transfer);
			// The result is a copy, so edits to it never reach the handle's list, unlike
			// Mono.Android's JavaList, which reads and writes the Java list through JNI.
			return new JavaList<T> (items?.Cast<T> () ?? Enumerable.Empty<T> ());
		}

		public static IntPtr ToLocalJniHandle (IList<T> items) => items == null ? IntPtr.Zero : JNIEnv.NewValue ("java/util/ArrayList", new List<T> (items));
	}

	public class JavaCollection : List<object>
	{
		public JavaCollection (IEnumerable items) : base (items.Cast<object> ()) { }

		public static ICollection FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			return new JavaCollection (JNIEnv.Take<IEnumerable> (handle, transfer) ?? new object [0]);
		}
	}

	public class JavaCollection<T> : List<T>
	{
		public JavaCollection (IEnumerable<T> items) : base (items) { }

		public static ICollection<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			var items = JNIEnv.Take<IEnumerable> (handle, transfer);
			return new JavaCollection<T> (items?.Cast<T> () ?? Enumerable.Empty<T> ());
		}

		public static IntPtr ToLocalJniHandle (ICollection<T> items) => items == null ? IntPtr.Zero : JNIEnv.NewValue ("java/util/ArrayList", new List<T> (items));
	}

	public class JavaSet<T> : HashSet<T>
	{
		public JavaSet (IEnumerable<T> items) : base (items) { }

		public static ICollection<T> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			var items = JNIEnv.Take<IEnumerable> (handle, transfer);
			return new JavaSet<T> (items?.Cast<T> () ?? Enumerable.Empty<T> ());
		}

		public static IntPtr ToLocalJniHandle (ICollection<T> items) => items == null ? IntPtr.Zero : JNIEnv.NewValue ("java/util/HashSet", new HashSet<T> (items));
	}

	public class JavaDictionary<K, V> : Dictionary<K, V>
	{
		public JavaDictionary () { }
		public JavaDictionary (IDictionary<K, V> items) : base (items) { }

		public static IDictionary<K, V> FromJniHandle (IntPtr handle, JniHandleOwnership transfer)
		{
			if (handle == IntPtr.Zero)
				return null;
			var items = JNIEnv.Take<IDictionary<K, V>> (handle, transfer);
			return items == null ? new JavaDictionary<K, V> () : new JavaDictionary<K, V> (items);
		}

		public static IntPtr ToLocalJniHandle (IDictionary<K, V> items) => items == null ? IntPtr.Zero : JNIEnv.NewValue ("java/util/HashMap", new Dictionary<K, V> (items));
	}
}
