// Stand-in for Mono.Android (the Android host), written for this project: Java.Util, Java.IO and Org.Json.
using System;
using Android.Runtime;

namespace Java.Util
{
	[Register ("java/util/Calendar", DoNotGenerateAcw = true)]
	public class Calendar : Java.Lang.Object
	{
		Calendar () { TimeInMillis = Java.Lang.JavaSystem.CurrentTimeMillis (); }

		/// <summary>A calendar set to now.</summary>
		public static Calendar Instance => new Calendar ();

		public virtual long TimeInMillis { get; set; }
	}
}

namespace Java.IO
{
	/// <summary>An open file, named by its path.</summary>
	[Register ("java/io/FileDescriptor", DoNotGenerateAcw = true)]
	public sealed class FileDescriptor : Java.Lang.Object
	{
		public FileDescriptor (string path) { Path = path; }

		public string Path { get; }
	}

	/// <summary>A file or folder, named by its path.</summary>
	[Register ("java/io/File", DoNotGenerateAcw = true)]
	public class File : Java.Lang.Object
	{
		/// <summary>
		/// Path.GetFullPath resolves against the .NET current directory and collapses .. segments,
		/// which Java's getAbsolutePath leaves in place; an empty path throws here but gives the
		/// working directory in Java.
		/// </summary>
		public File (string path) { AbsolutePath = System.IO.Path.GetFullPath (path); }

		public string AbsolutePath { get; }
	}

	[Register ("java/io/IOException", DoNotGenerateAcw = true)]
	public class IOException : Java.Lang.Exception
	{
		public IOException (string message) : base (message) { }
	}

	[Register ("java/io/FileNotFoundException", DoNotGenerateAcw = true)]
	public class FileNotFoundException : IOException
	{
		public FileNotFoundException (string message) : base (message) { }
	}
}

namespace Org.Json
{
	[Register ("org/json/JSONObject", DoNotGenerateAcw = true)]
	public class JSONObject : Java.Lang.Object
	{
		public JSONObject () { }
		protected JSONObject (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}

	[Register ("org/json/JSONArray", DoNotGenerateAcw = true)]
	public class JSONArray : Java.Lang.Object
	{
		public JSONArray () { }
		protected JSONArray (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}
}
