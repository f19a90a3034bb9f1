// Stand-in for Java.Util and Java.Util.Concurrent of Mono.Android (peers of java.util classes): not the real library.
using System;
using Android.Runtime;

namespace Java.Util
{
	[Register ("java/util/HashMap", DoNotGenerateAcw = true)]
	public partial class HashMap : Java.Lang.Object
	{
		/// <summary>
		/// Only the handle constructor is here, where Mono.Android's HashMap also has public
		/// constructors and the java.util.Map methods.
		/// </summary>
		protected HashMap (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/util/HashSet", DoNotGenerateAcw = true)]
	public partial class HashSet : Java.Lang.Object
	{
		protected HashSet (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}

namespace Java.Util.Concurrent
{
	[Register ("java/util/concurrent/TimeUnit", DoNotGenerateAcw = true)]
	public sealed partial class TimeUnit : Java.Lang.Enum
	{
		internal TimeUnit (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}

	[Register ("java/util/concurrent/Executor", "", "Java.Util.Concurrent.IExecutorInvoker")]
	public partial interface IExecutor : IJavaObject
	{
	}

	internal sealed class IExecutorInvoker : Java.Lang.Object, IExecutor
	{
		public IExecutorInvoker (IntPtr handle, JniHandleOwnership transfer) : base (handle, transfer) { }
	}
}
