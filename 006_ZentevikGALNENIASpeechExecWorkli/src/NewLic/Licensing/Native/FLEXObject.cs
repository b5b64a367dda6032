using System;
using System.Runtime.InteropServices;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native
{
    /// <summary>
    /// Abstract top level object with generic handling for handle references
    /// to the underlying C++ library.
    /// Concrete objects allocate the underlying C++ object and return its handle to this
    /// class for management.  This class also holds a reference to the
    /// common library object.
    /// </summary>
    internal abstract class FLEXObject : IDisposable
    {
        /// <summary>
        /// Derived classes pass their native delete function here. The base calls it with the
        /// handle at most once.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate void CleanupDelegate(IntPtr handle);

        /// <summary>
        /// Pointer to the underlying C++ library object.
        /// </summary>
        protected IntPtr Handle = IntPtr.Zero;

        /// <summary>
        /// Valid only for objects that have objects underlying them - such as ReturnRequest
        /// and ActivationRequest.  Not valid for this parent class.
        /// </summary>
        protected CleanupDelegate HandleDelete;

        /// <summary>
        /// Common library for providing communication channel.
        /// </summary>
        protected CommonLibrary AppLibrary;

        /// <summary>
        /// Common disposed flag
        /// </summary>
        protected bool Disposed = false;

        /// <summary>
        /// Constructor
        /// Links this object to the underlying C++ object via the handle
        /// created by the concrete class.
        /// </summary>
        public FLEXObject(CommonLibrary appLibrary, CleanupDelegate cleanup)
        {
            Trace.LogEnter(nameof(FLEXObject), nameof(FLEXObject));
            this.AppLibrary = appLibrary;
            this.HandleDelete = cleanup;
        }

        /// <summary>
        /// Returns the pointer to the underlying C++ object.
        /// Getting this pointer is not needed for this class, customized derived classes
        /// may need to use it.
        /// </summary>
        public IntPtr GetHandle()
        {
            Trace.LogEnter(nameof(FLEXObject), nameof(GetHandle));
            return this.Handle;
        }

        /// <summary>
        /// Destructor.  Called by GC for all classes once they are no longer in use.
        /// </summary>
        ~FLEXObject()
        {
            // Also runs the native delete, so the object is freed even when Dispose is never
            // called.
            this.Dispose(false);
        }

        /// <summary>
        /// Called by clients via Dispose()
        /// </summary>
        public virtual void Dispose()
        {
            Trace.LogEnter(nameof(FLEXObject), nameof(Dispose));
            // Finalization is suppressed only after the release, so the native delete does not run
            // a second time.
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called once by clients and automatically by the destructor
        /// Cleans up the memory used by the C++ objects underlying this object
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            Trace.LogEnter(nameof(FLEXObject), nameof(Dispose), "{0}", disposing);

            if (this.Disposed)
            {
                return;
            }

            // Handle is zeroed right after the delete, so a later call cannot free the same object
            // twice. With no delegate, nothing native is released.
            if (this.Handle != IntPtr.Zero && this.HandleDelete != null)
            {
                this.HandleDelete(this.Handle);
                this.Handle = IntPtr.Zero;
            }

            this.Disposed = true;
        }
    }
}
