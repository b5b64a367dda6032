/*
 * Wraps one native activation object that is created from an open common library handle and freed
 * through the base class, which receives the native delete function as its cleanup delegate. The
 * constructor creates the native object at once, so the passed library must already hold an open
 * handle. Setters push product, activation ID, expiration, duration and vendor data into the
 * object, and getters copy strings back out. The object is then used either online through
 * SendActivationRequest or offline through the short-code calls and ProcessResponseCode. A native
 * call that reports failure becomes an exception, usually carrying the error that the library
 * reports for its last call.
 */
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions;
using System;
using System.Runtime.InteropServices;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native
{
    internal class ApplicationActivation : FLEXObject
    {
        /// <summary>
        /// The native delete function is converted to a CleanupDelegate, and FLEXObject.Dispose
        /// calls it once on a non-zero Handle, so the native object lives until disposal or
        /// finalization.
        /// </summary>
        public ApplicationActivation(CommonLibrary appLibrary) : base(appLibrary, flxActAppActivationDelete)
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(ApplicationActivation));
            // This virtual call runs during construction, so an override executes before any
            // derived constructor body has run.
            CreateActivationHandle(appLibrary);
        }

        public virtual void CreateActivationHandle(CommonLibrary appLibrary)
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(CreateActivationHandle));

            // The native call writes the new pointer straight into the inherited Handle field; a
            // FlexFalse result aborts construction with the library's last error.
            if (flxActAppActivationCreate(appLibrary.Handle, out this.Handle) == CommonLibrary.FlexFalse)
            {
                // AppLibrary was already set by the base constructor to the same object as
                // appLibrary.
                throw new FlexNetActivationFailedException(this.AppLibrary.GetLastError());
            }
        }

        public ulong GetDuration()
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(GetDuration));
            return flxActAppActivationDurationGet(this.Handle);
        }

        public void SetDuration(ulong duration)
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(SetDuration));
            flxActAppActivationDurationSet(this.Handle, duration);
        }

        public string GetActivationId()
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(GetActivationId));
            // PtrToStringAnsi copies the native ANSI string into a managed string, and a zero
            // pointer yields null. The same holds for the other string getters.
            return Marshal.PtrToStringAnsi(flxActAppActivationEntitlementIdGet(this.Handle));
        }

        public virtual void SetActivationId(string activationId)
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(SetActivationId));
            // With CharSet.Ansi the managed string is converted to a single-byte copy for the
            // duration of the call.
            flxActAppActivationEntitlementIdSet(this.Handle, activationId);
        }

        public string GetExpirationDate()
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(GetExpirationDate));
            return Marshal.PtrToStringAnsi(flxActAppActivationExpDateGet(this.Handle));
        }

        public virtual void SetExpirationDate(string expirationDate)
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(SetExpirationDate));
            flxActAppActivationExpDateSet(this.Handle, expirationDate);
        }

        public string GetProductId()
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(GetProductId));
            return Marshal.PtrToStringAnsi(flxActAppActivationProductIdGet(this.Handle));
        }

        public void SetProductId(string productId)
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(SetProductId));
            flxActAppActivationProductIdSet(this.Handle, productId);
        }

        public virtual void SetVendorData(string key, string value)
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(SetVendorData));
            // Vendor data is stored per key, and GetVendorData reads it back with the same key.
            flxActAppActivationVendorDataSet(this.Handle, key, value);
        }

        public string GetVendorData(string key)
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(GetVendorData));
            return Marshal.PtrToStringAnsi(flxActAppActivationVendorDataGet(this.Handle, key));
        }

        public virtual void SendActivationRequest()
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(SendActivationRequest));

            // This call fills its own error structure instead of relying on GetLastError
            // afterwards.
            if (flxActAppActivationSend(this.Handle, out FlexNetErrorCodes error) == CommonLibrary.FlexFalse)
            {
                // Only operations errors have a separate text description, which is read from the
                // common library handle.
                if (error.MajorError == Worklist.NewLic.Enums.FlexNetMajorErrors.OperationsError)
                {
                    string errorString = this.AppLibrary.GetLastOperationsErrorDescription();

                    // A null or empty description falls back to the code-only exception, so the
                    // message never carries blank text.
                    if (string.IsNullOrEmpty(errorString))
                    {
                        throw new FlexNetActivationFailedException(error);
                    }

                    throw new FlexNetActivationFailedException(error, errorString);
                }

                // Every other major error is thrown with its codes alone.
                throw new FlexNetActivationFailedException(error);
            }
        }

        public virtual string ShortCodePending(string filename)
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(ShortCodePending), "{0}", filename);

            // The file name is passed to the native library together with the activation object.
            // On success the pending short code comes back as a native string that is copied here.
            if (flxActAppActivationShortCodePending(this.Handle, filename, out IntPtr pendingShortCode) == CommonLibrary.FlexFalse)
            {
                throw new FlexNetShortCodeException(this.AppLibrary.GetLastError());
            }

            return Marshal.PtrToStringAnsi(pendingShortCode);
        }

        public virtual string ShortCodeGenerate(string filename)
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(ShortCodeGenerate), "{0}", filename);

            // On success this produces the short code for the given file, returned as a copied
            // string. On failure it throws a short-code exception with the library's last error.
            if (flxActAppActivationShortCodeGenerate(this.Handle, filename, out IntPtr shortCode) == CommonLibrary.FlexFalse)
            {
                throw new FlexNetShortCodeException(this.AppLibrary.GetLastError());
            }

            return Marshal.PtrToStringAnsi(shortCode);
        }

        public virtual void ShortCodeCancel(string filename)
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(ShortCodeCancel), "{0}", filename);

            // Cancelling reports only success or failure; failure throws like the other short-code
            // calls.
            if (flxActAppActivationShortCodeCancel(this.Handle, filename) == CommonLibrary.FlexFalse)
            {
                throw new FlexNetShortCodeException(this.AppLibrary.GetLastError());
            }
        }

        public virtual bool ProcessResponseCode(string response)
        {
            Trace.LogEnter(nameof(ApplicationActivation), nameof(ProcessResponseCode));

            // The response text is handed to the native library as an ANSI string. The native call
            // also sets a flag saying whether the response was a configuration response.
            if (flxActAppActivationRespProcess(this.Handle, response, out uint isConfig) == CommonLibrary.FlexFalse)
            {
                throw new FlexNetShortCodeException(this.AppLibrary.GetLastError());
            }

            // Any non-zero flag counts as true. For example, isConfig 1 returns true and 0 returns
            // false.
            return isConfig != CommonLibrary.FlexFalse;
        }

        #region DllImports
        /// <summary>
        /// All imports use Cdecl and ANSI strings. Functions returning uint signal failure with
        /// FlexFalse (0), which the methods above check.
        /// </summary>
        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActAppReturnCreate(IntPtr handle, out IntPtr applicationReturn);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActAppActivationCreate(IntPtr handle, out IntPtr applicationActivation);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern void flxActAppActivationDelete(IntPtr applicationActivation);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActAppActivationDurationGet(IntPtr applicationActivation);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern void flxActAppActivationDurationSet(IntPtr applicationActivation, ulong duration);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern IntPtr flxActAppActivationEntitlementIdGet(IntPtr applicationActivation);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern void flxActAppActivationEntitlementIdSet(IntPtr applicationActivation, string entitlementId);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern IntPtr flxActAppActivationExpDateGet(IntPtr applicationActivation);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern void flxActAppActivationExpDateSet(IntPtr applicationActivation, string expDate);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern IntPtr flxActAppActivationProductIdGet(IntPtr applicationActivation);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern void flxActAppActivationProductIdSet(IntPtr applicationActivation, string productId);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern void flxActAppActivationVendorDataSet(IntPtr applicationActivation, string key, string value);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern IntPtr flxActAppActivationVendorDataGet(IntPtr applicationActivation, string key);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActAppActivationReqCreate(IntPtr applicationActivation, out IntPtr xmlString);

        /// <summary>
        /// The error structure is passed by reference, so its field order (major, minor, system)
        /// must match what the native library writes.
        /// </summary>
        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActAppActivationSend(IntPtr applicationActivation, out FlexNetErrorCodes error);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActAppActivationShortCodePending(IntPtr applicationActivation, string filename, out IntPtr pendingShortCode);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActAppActivationShortCodeGenerate(IntPtr applicationActivation, string filename, out IntPtr shortCode);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActAppActivationShortCodeCancel(IntPtr applicationActivation, string filename);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActAppActivationRespProcess(IntPtr applicationActivation, string xmlString, out uint isConfig);
        #endregion
    }
}
