/*
 * Wraps a native pointer to a capture-capabilities response. It releases the pointer through the
 * video manager's dispose call and reads the status and video capabilities through the same native
 * API. FromPointer returns null for a zero pointer instead of wrapping it.
 */
namespace GooglePlayGames.Native.PInvoke
{
    using System;
    using GooglePlayGames.Native.Cwrapper;
    using System.Runtime.InteropServices;

    internal class GetCaptureCapabilitiesResponse : BaseReferenceHolder
    {
      internal GetCaptureCapabilitiesResponse(IntPtr selfPointer) : base(selfPointer)
      {

      }

        protected override void CallDispose(HandleRef selfPointer)
        {
            VideoManager.VideoManager_GetCaptureCapabilitiesResponse_Dispose(SelfPtr());
        }


        internal GooglePlayGames.Native.Cwrapper.CommonErrorStatus.ResponseStatus GetStatus() {
            return VideoManager.VideoManager_GetCaptureCapabilitiesResponse_GetStatus(SelfPtr());
        }

        internal bool RequestSucceeded() {
            // Any status value above zero counts as success.
            return GetStatus() > 0;
        }

        internal NativeVideoCapabilities GetData() {
            return NativeVideoCapabilities.FromPointer(VideoManager.VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(SelfPtr()));
        }

        internal static GetCaptureCapabilitiesResponse FromPointer(IntPtr pointer) {
            if(pointer.Equals(IntPtr.Zero)) {
                return null;
            }
            return new GetCaptureCapabilitiesResponse(pointer);
        }
    }
}
