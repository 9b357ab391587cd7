// Stand-in for the Play Games native library and its reference holders. The native functions
// read the response that the pointer points to: its status (an int), then, one pointer size on,
// its capabilities' pointer. The response's memory belongs to the library, which frees it on
// dispose, so the caller allocates it with Marshal.AllocHGlobal.
using System;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.Cwrapper {

    internal static class CommonErrorStatus {
        internal enum ResponseStatus { Failed = -1, Valid = 1 }
    }

    internal static class VideoManager {
        internal static CommonErrorStatus.ResponseStatus VideoManager_GetCaptureCapabilitiesResponse_GetStatus(HandleRef self) {
            return (CommonErrorStatus.ResponseStatus)Marshal.ReadInt32(self.Handle);
        }

        internal static IntPtr VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(HandleRef self) {
            return Marshal.ReadIntPtr(self.Handle, IntPtr.Size);
        }

        internal static void VideoManager_GetCaptureCapabilitiesResponse_Dispose(HandleRef self) {
            Marshal.FreeHGlobal(self.Handle);
        }
    }
}

namespace GooglePlayGames.Native.PInvoke {

    internal abstract class BaseReferenceHolder : IDisposable {
        IntPtr selfPointer;

        internal BaseReferenceHolder(IntPtr pointer) {
            selfPointer = pointer;
        }

        protected abstract void CallDispose(HandleRef selfPointer);

        internal HandleRef SelfPtr() {
            return new HandleRef(this, selfPointer);
        }

        public void Dispose() {
            if (selfPointer != IntPtr.Zero) {
                CallDispose(SelfPtr());
                selfPointer = IntPtr.Zero;
            }
        }
    }

    internal class NativeVideoCapabilities : BaseReferenceHolder {
        internal NativeVideoCapabilities(IntPtr pointer) : base(pointer) {
        }

        // The capabilities belong to their response, which frees them.
        protected override void CallDispose(HandleRef selfPointer) {
        }

        internal static NativeVideoCapabilities FromPointer(IntPtr pointer) {
            return pointer == IntPtr.Zero ? null : new NativeVideoCapabilities(pointer);
        }
    }
}
