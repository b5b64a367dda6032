using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native
{
    /// <summary>
    /// Owns the native library initialisation and one common handle. Activation objects and all
    /// error lookups go through Handle.
    /// </summary>
    internal class CommonLibrary : IDisposable
    {
        // FLEXnet native library specific constants.
        internal const uint FlexFalse = 0;
        /// <summary>
        /// Native calls return FlexFalse on failure. Checks that compare with FlexFalse accept any
        /// nonzero value. Checks that compare with FlexTrue accept only 1.
        /// </summary>
        internal const uint FlexTrue = 1;

        [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
        public delegate uint StatusCallback(IntPtr userData, uint oldStatus, uint newStatus);

        public IntPtr Handle { get; set; } = IntPtr.Zero;

        private bool disposed = false;

        public static CommonLibrary CreateApplicationLibrary()
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(CreateApplicationLibrary));
            // The library must be initialised before a handle can be opened. If OpenHandle throws,
            // the instance is not returned to the caller.
            CommonLibrary commonLibrary = ObjectFactory.GetInstance<CommonLibrary>();
            commonLibrary.InitializeLibrary();
            commonLibrary.OpenHandle(ActivationModes.Application);
            return commonLibrary;
        }

        /// <summary>
        /// Default constructor with initializes class varaibles with default values
        /// </summary>
        public CommonLibrary()
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(CommonLibrary));
        }

        /// <summary>
        /// Calls on FLEXnet lib initializer with no runtime path specified
        /// </summary>
        /// It may throw an exception FlexNetInitializationFailedException, which must be handled by calling function
        public virtual void InitializeLibrary()
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(InitializeLibrary));
            // Any result other than Success throws. The exception carries the init result, not
            // error codes, because no handle exists yet.
            var initResult = flxActCommonLibraryInit(null);

            if (initResult != FlexNetInitResults.Success)
            {
                throw new FlexNetInitializationFailedException(initResult);
            }
        }

        /// <summary>
        /// Initializes a common handle for the selected activation mode
        /// </summary>
        /// It may throw an exception FlexNetInitializationFailedException, which must be handled by calling function
        public virtual void OpenHandle(ActivationModes activationMode)
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(OpenHandle));
            FlexNetErrorCodes error = new FlexNetErrorCodes();
            // The handle is stored only on success. After a failed open Handle stays zero, and
            // Dispose then skips CloseHandle.
            if (flxActCommonHandleOpen(out IntPtr handle, activationMode, out error) == FlexFalse)
            {
                throw new FlexNetInitializationFailedException(error);
            }

            this.Handle = handle;
        }

        /// <summary>
        /// Closes a common handle
        /// </summary>
        /// It may throw an exception FlexNetCloseHandleFailedException, which must be handled by calling function
        public virtual void CloseHandle()
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(CloseHandle));

            // Only exactly FlexTrue counts as closed. The exception carries no error codes.
            if (flxActCommonHandleClose(this.Handle) != FlexTrue)
            {
                throw new FlexNetCloseHandleFailedException();
            }
        }

        /// <summary>
        /// Clean up FLEXnet lib
        /// </summary>
        public virtual void Cleanup()
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(Cleanup));
            flxActCommonLibraryCleanup();
        }

        /// <summary>
        /// Returns any error reported by the latest activation library call
        /// </summary>
        ///<returns>Returns a FlexNetErrorCodes typeobject</returns>
        public virtual FlexNetErrorCodes GetLastError()
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(GetLastError));

            FlexNetErrorCodes flexnetError;
            // Reports the error of the most recent call on this handle. Call it straight after the
            // failing call, before another native call replaces it.
            flxActCommonHandleGetError(this.Handle, out flexnetError);

            return flexnetError;
        }

        /// <summary>
        /// Returns description for the error reported by latest activation library
        /// </summary>
        ///<returns>Returns a description for the error reported by latest activation library</returns>    
        public string GetLastErrorDescription()
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(GetLastErrorDescription));

            string ErrorDescription;
            // The text comes from the Description attribute of the major error enum member. See
            // GetDescriptionForEnum for the fallbacks.
            ErrorDescription = GetDescriptionForEnum(GetLastError().MajorError);
            return ErrorDescription;
        }

        public virtual string GetLastOperationsErrorDescription()
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(GetLastOperationsErrorDescription));

            return Marshal.PtrToStringAnsi(flxActCommonHandleGetLastOpsErrorString(this.Handle));
        }

        public static string GetDescriptionForEnum(Enum value)
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(GetDescriptionForEnum), "{0}", value);
            // ToString gives the number for a value with no named member, so GetField finds no
            // field. For example, 999 becomes "999" and the method returns "Unknown Error".
            FieldInfo field = value.GetType().GetField(value.ToString());

            if (field == null)
            {
                return "Unknown Error";
            }

            DescriptionAttribute[] attributes = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes.Length == 0)
            {
                // A named member without a Description attribute falls back to its own name.
                return value.ToString();
            }

            return attributes[0].Description;
        }

        /// <summary>
        /// Sets the activation server.
        /// Server can be a URL with hostname or IP address,
        /// or a UNC path containing a mapped or fully qualified file name.
        /// </summary>
        /// <param name="serverAddress">The URL or UNC path containing the certificate URL configuration.</param>
        public virtual void SetActivationServer(string serverAddress)
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(SetActivationServer), "{0}", serverAddress);

            if (flxActCommonHandleSetRemoteServer(Handle, serverAddress) == FlexFalse)
            {
                FlexNetErrorCodes error = GetLastError();
                throw new FlexNetOnlineConfigurationFailedException(error);
            }
        }

        /// <summary>
        /// Gets the activation server.
        /// </summary>
        /// <returns>The activation server.</returns>
        public virtual string GetActivationServer()
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(GetActivationServer));

            return Marshal.PtrToStringAnsi(flxActCommonHandleGetRemoteServer(Handle));
        }

        /// <summary>
        /// Sets the communication type to one of the communication methods supported.
        /// </summary>
        public virtual void SetCommunicationType(CommunicationTypes communicationType)
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(SetCommunicationType));

            if (flxActCommonHandleSetCommType(Handle, communicationType) == FlexFalse)
            {
                FlexNetErrorCodes error = GetLastError();
                throw new FlexNetOnlineConfigurationFailedException(error);
            }
        }

        /// <summary>
        /// Fetches the currently used communication type method.
        /// </summary>
        /// <returns> The currently used communication type method</returns>
        public virtual CommunicationTypes GetCommunicationType()
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(GetCommunicationType));

            return flxActCommonHandleGetCommType(Handle);
        }

        /// <summary>
        /// Allows the proxy server details to be specified. If no proxy is used, set the host to null.
        /// </summary>
        /// <param name="host">Name of the proxy server host.</param>
        /// <param name="port">Port that the proxy server listens on.</param>
        /// <param name="userName">Name of the registered user on the proxy server.</param>
        public virtual void SetProxy(string host, int port, string userName, string password)
        {
            // The password is written to the trace as asterisks, so it never reaches the log.
            Trace.LogEnter(nameof(CommonLibrary), nameof(SetProxy), "{0}, {1}, {2}, {3}", host, port, userName, "*****");

            // The port is widened without a check. A negative port such as -1 arrives as
            // 18446744073709551615.
            if (flxActCommonHandleSetProxyDetails(Handle, (ulong)port, host, userName, password) == FlexFalse)
            {
                FlexNetErrorCodes error = GetLastError();
                throw new FlexNetOnlineConfigurationFailedException(error);
            }
        }

        /// <summary>
        /// Repair the local trusted storage (LTS) for the current application.
        /// </summary>
        /// <returns>True when LTS is repaired or if it is not corrupted.</returns>
        public virtual bool RepairLocalTrustedStorage()
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(RepairLocalTrustedStorage));
            // No exception here. The caller gets only true or false, and must call GetLastError
            // for details.
            return (flxActCommonRepairLocalTrustedStorage(Handle) == FlexTrue);
        }

        /// <summary>
        /// Delete all product-specific entries that are stored in the trusted storage on the client device.
        /// </summary>
        /// <param name="productId">The unique product ID whose entries are to be deleted.</param>
        /// <returns>True when product entries are deleted or are not in the storage.</returns>
        public virtual bool DeleteProduct(string productId)
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(DeleteProduct), "{0}", productId);
            // Like the repair call, this reports only true or false and never throws.
            return (flxActCommonHandleDeleteProduct(this.Handle, productId) == FlexTrue);
        }

        /// <summary>
        /// Called by clients via Dispose()
        /// </summary>
        public virtual void Dispose()
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(Dispose));
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Called with true from Dispose() and with false from the finalizer.
        /// </summary>
        private void Dispose(bool disposing)
        {
            Trace.LogEnter(nameof(CommonLibrary), nameof(Dispose), "{0}", disposing);
            // Repeated calls after a completed dispose do nothing.
            if (this.disposed)
            {
                return;
            }

            // if disposing is false, then this destructor has been called by the garbage collector.
            if (disposing)
            {
                if (Handle != IntPtr.Zero)
                {
                    // The handle is closed before Cleanup because it belongs to the library being
                    // torn down. If CloseHandle throws, Cleanup is skipped and disposed stays
                    // false, so a later Dispose tries again.
                    this.CloseHandle();
                }

                this.Cleanup();
            }

            this.disposed = true;
        }

        ~CommonLibrary()
        {
            this.Dispose(false);
        }

        #region DLLImports
        /// <summary>
        /// Same calling convention and string marshalling rules as the activation imports.
        /// </summary>
        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern FlexNetInitResults flxActCommonLibraryInit(string runtimepath);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActCommonHandleOpen(out IntPtr handle, ActivationModes mode, out FlexNetErrorCodes error);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActCommonHandleClose(IntPtr handle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern void flxActCommonLibraryCleanup();

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern void flxActCommonHandleGetError(IntPtr handle, out FlexNetErrorCodes error);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActCommonHandleSetRemoteServer(IntPtr handle, string targetServer);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern IntPtr flxActCommonHandleGetRemoteServer(IntPtr handle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActCommonHandleSetCommType(IntPtr handle, CommunicationTypes communicationType);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern CommunicationTypes flxActCommonHandleGetCommType(IntPtr handle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActCommonHandleSetStatusCallback(IntPtr handle, StatusCallback callback, IntPtr callerData);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActCommonHandleSetProxyDetails(IntPtr handle, ulong port, string host, string userid, string password);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern IntPtr flxActCommonHandleGetLastOpsErrorString(IntPtr handle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActCommonRepairLocalTrustedStorage(IntPtr licenseSpecHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        static extern uint flxActCommonHandleDeleteProduct(IntPtr applicationActivation, string productID);
        #endregion
    }
}
