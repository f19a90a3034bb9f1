// Stand-in for Android.Content and Android.Content.PM of Mono.Android (Context, Intent, flags): not the real library.
// Context.StartActivity(intent) starts the intent's activity on the main looper (see Android.App.cs); an
// intent naming no activity of this app (view, dial, send-to) is for another app, and none is installed here.
using System;
using Android.Runtime;

namespace Android.Content
{
	[Register ("android/content/Context", DoNotGenerateAcw = true)]
	public partial class Context : Java.Lang.Object
	{
		protected Context () { }

		protected Context (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		public virtual void StartActivity (Intent intent)
		{
			if (intent.ComponentType != null)
				Android.App.Application.StartActivityOnMainLooper (intent);
		}
	}

	[Register ("android/content/Intent", DoNotGenerateAcw = true)]
	public partial class Intent : Java.Lang.Object
	{
		public Intent (Context packageContext, Type type)
		{
			ComponentType = type;
		}

		protected Intent (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }

		/// <summary>The activity class the intent names.</summary>
		internal Type ComponentType { get; }

		public ActivityFlags Flags { get; set; }

		public Intent AddFlags (ActivityFlags flags)
		{
			Flags |= flags;
			return this;
		}
	}

	[Flags]
	public enum ActivityFlags
	{
		ClearTop = 0x04000000,
		NewTask = 0x10000000,
	}

	[Register ("android/content/ContentResolver", DoNotGenerateAcw = true)]
	public partial class ContentResolver : Java.Lang.Object
	{
		protected ContentResolver (IntPtr javaReference, JniHandleOwnership transfer) : base (javaReference, transfer) { }
	}
}

namespace Android.Content.PM
{
	[Flags]
	public enum ConfigChanges
	{
		Orientation = 0x0080,
		ScreenSize = 0x0400,
	}
}
