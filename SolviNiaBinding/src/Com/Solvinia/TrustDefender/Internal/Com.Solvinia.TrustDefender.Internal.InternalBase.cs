/*
 * Registers InternalBaseInvoker under the same Java class name as the managed type InternalBase.
 * Its Process(int, bool) override calls the Java method "if" with signature (IZ)V on the wrapped
 * object.
 */
using Android.Runtime;
using System;

namespace Com.Solvinia.TrustDefender.Internal
{
	[Register("com/solvinia/TrustDefender/internal/CO", DoNotGenerateAcw=true)]
	internal class InternalBaseInvoker : InternalBase
	{
		public InternalBaseInvoker(IntPtr handle, JniHandleOwnership transfer) : base(handle, transfer)
		{
		}

		protected override Type ThresholdType
		{
			get { return typeof(InternalBaseInvoker); }
		}

		static IntPtr id_if_IZ;

		[Register ("if", "(IZ)V", "GetIf_IZHandler")]
		public override unsafe void Process (int p0, bool p1)
		{
			if (id_if_IZ == IntPtr.Zero)
				id_if_IZ = JNIEnv.GetMethodID (class_ref, "if", "(IZ)V");
			// The arguments are packed in signature order, the int first and then the bool, and
			// live on the stack only for this call.
			JValue* __args = stackalloc JValue [2];
			__args [0] = new JValue (p0);
			__args [1] = new JValue (p1);
			JNIEnv.CallVoidMethod  (Handle, id_if_IZ, __args);
		}

	}
}
