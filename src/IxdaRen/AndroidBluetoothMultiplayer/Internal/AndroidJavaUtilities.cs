/*
 * Extensions that treat a Java wrapper as null if the C# reference is null or its raw JNI pointer
 * is zero.
 */
namespace IxdaRen.AndroidBluetoothMultiplayer.Internal {
	internal static class AndroidJavaUtilities {
		public static bool IsNull(this UnityEngine.AndroidJavaObject androidJavaObject) {
			// The || short-circuit keeps GetRawObject from being called on a null reference.
			return
				androidJavaObject == null ||
				androidJavaObject.GetRawObject() == System.IntPtr.Zero;
		}

		public static bool IsNull(this UnityEngine.AndroidJavaClass androidJavaClass) {
			return
				androidJavaClass == null ||
				androidJavaClass.GetRawClass() == System.IntPtr.Zero;
		}
	}
}
