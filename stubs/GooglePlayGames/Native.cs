// Stand-in for Google Play Games' native layer. The native library is not here: a capture-
// capabilities response is kept in native memory (its status, then its capabilities pointer),
// answered from there and freed on dispose.
using System;
using System.Runtime.InteropServices;

namespace GooglePlayGames.Native.Cwrapper
{
    public static class CommonErrorStatus
    {
        /// <summary>Positive is success.</summary>
        public enum ResponseStatus
        {
            Valid = 1,
            ValidButStale = 2,
            ErrorInternal = -1,
            ErrorTimeout = -2,
        }
    }

    public static class VideoManager
    {
        /// <summary>Responses made and not yet freed.</summary>
        internal static int LiveResponses;

        /// <summary>Host side: a response as the native layer would hand it over.</summary>
        internal static IntPtr MakeCaptureCapabilitiesResponse(CommonErrorStatus.ResponseStatus status, IntPtr capabilities)
        {
            IntPtr response = Marshal.AllocHGlobal(2 * IntPtr.Size);
            Marshal.WriteInt32(response, (int)status);
            Marshal.WriteIntPtr(response, IntPtr.Size, capabilities);
            LiveResponses++;
            return response;
        }

        public static CommonErrorStatus.ResponseStatus VideoManager_GetCaptureCapabilitiesResponse_GetStatus(HandleRef self) =>
            (CommonErrorStatus.ResponseStatus)Marshal.ReadInt32(self.Handle);

        public static IntPtr VideoManager_GetCaptureCapabilitiesResponse_GetVideocapabilities(HandleRef self) =>
            Marshal.ReadIntPtr(self.Handle, IntPtr.Size);

        public static void VideoManager_GetCaptureCapabilitiesResponse_Dispose(HandleRef self)
        {
            Marshal.FreeHGlobal(self.Handle);
            LiveResponses--;
        }
    }
}

namespace GooglePlayGames.Native.PInvoke
{
    /// <summary>Holds a native pointer and frees it once, through CallDispose.</summary>
    public abstract class BaseReferenceHolder : IDisposable
    {
        readonly HandleRef selfPointer;
        bool disposed;

        protected BaseReferenceHolder(IntPtr pointer)
        {
            selfPointer = new HandleRef(this, pointer);
        }

        protected abstract void CallDispose(HandleRef selfPointer);

        protected HandleRef SelfPtr() => selfPointer;

        public void Dispose()
        {
            if (disposed) return;
            CallDispose(selfPointer);
            disposed = true;
        }
    }

    public class NativeVideoCapabilities
    {
        internal readonly IntPtr pointer;

        NativeVideoCapabilities(IntPtr pointer) { this.pointer = pointer; }

        public static NativeVideoCapabilities FromPointer(IntPtr pointer) => pointer == IntPtr.Zero ? null : new NativeVideoCapabilities(pointer);
    }
}
