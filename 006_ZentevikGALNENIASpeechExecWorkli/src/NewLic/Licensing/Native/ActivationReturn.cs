using System;
using System.Runtime.InteropServices;
using Zentevik.GALNENIA.SpeechExec.Worklist;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native
{
    /// <summary>
    /// Wraps a Flexnet "Activation Return" object
    /// </summary>
    /// <remarks>
    /// <para>
    /// This file wraps the FlexNet library API functions for an ActivationReturn object. These routines are
    /// used to generate and process requests and responses when returning (deactivating) a license.
    /// </para>
    /// <para>
    /// The configuration functions for this object are all in the base class FLEXObject.
    /// </para>
    /// </remarks>
    /// <seealso cref="FLEXObject"/>
    internal class ActivationReturn : FLEXObject
    {
        #region Native methods

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint flxActAppReturnCreate(IntPtr handle, out IntPtr returnHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void flxActAppReturnDelete(IntPtr returnHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void flxActAppReturnVendorDataSet(IntPtr returnHandle, String key, String value);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void flxActAppReturnProdLicSpcSet(IntPtr returnHandle, IntPtr prodLicenseSpec);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint flxActAppReturnSend(IntPtr returnHandle, out FlexNetErrorCodes error);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint flxActAppReturnShortCodeGenerate(IntPtr returnHandle, String filename, out IntPtr shortCode);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint flxActAppReturnShortCodePending(IntPtr returnHandle, String filename, out IntPtr pendingShortCode);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint flxActAppReturnShortCodeCancel(IntPtr returnHandle, String filename);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint flxActAppReturnRespProcess(IntPtr returnHandle, String xmlString, out uint isConfig);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern uint flxActAppReturnReqCreate(IntPtr returnHandle, out IntPtr xmlString);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl)]
        private static extern void flxActAppReturnFRIdSet(IntPtr returnHanlde, String fullfillmentId);
        #endregion

        /// <summary>
        /// Create a new ActivationReturn object.
        /// </summary>
        /// <param name="appLibrary">The application library.</param>
        public ActivationReturn(CommonLibrary appLibrary)
            : base(appLibrary, flxActAppReturnDelete)
        {
            Trace.LogEnter("ActivationReturn", "ActivationReturn");
            Initialize(appLibrary);
        }

        /// <summary>
        /// Initializes the ActivationReturn object.
        /// </summary>
        /// <param name="appLibrary">The application library.</param>
        protected virtual void Initialize(CommonLibrary appLibrary)
        {
            Trace.LogEnter("ActivationReturn", "Initialize");
            // A zero return means failure, and so does every uint result in this class. Creation
            // needs the library handle to be valid already.
            if (flxActAppReturnCreate(AppLibrary.Handle, out Handle) == 0)
                throw new FlexNetRevocationFailedException(appLibrary.GetLastError());
        }

        /// <summary>
        /// Sets the vendor data.
        /// </summary>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        public void SetVendorData(String key, String value)
        {
            // Both the key and the value are written to the trace log.
            Trace.LogEnter("ActivationReturn", "SetVendorData", "{0}, {1}", key, value);
            flxActAppReturnVendorDataSet(Handle, key, value);
        }

        /// <summary>
        /// Sets the product license specification.
        /// </summary>
        /// <param name="prodLicenseSpec">Product license spec to be sent back.</param>
        public virtual void SetProductLicenseSpecification(ProductLicenseSpecification prodLicenseSpec)
        {
            Trace.LogEnter("ActivationReturn", "SetProductLicenseSpecification");
            flxActAppReturnProdLicSpcSet(Handle, prodLicenseSpec.GetHandle());
        }

        /// <summary>
        /// Sets the fulfillment id.
        /// </summary>
        /// <param name="fulfillmentId">The fulfillment id.</param>
        public void SetFulfillmentId(String fulfillmentId)
        {
            Trace.LogEnter("ActivationReturn", "SetFulfillmentId", "{0}", fulfillmentId);
            flxActAppReturnFRIdSet(Handle, fulfillmentId);
        }

        /// <summary>
        /// Sends an activation return to the server.
        /// </summary>
        public virtual void SendActivationReturn()
        {
            Trace.LogEnter("ActivationReturn", "SendActivationReturn");
            FlexNetErrorCodes error;
            // For operations errors the library's own description is preferred when one exists.
            // Otherwise the exception carries only the error code.
            if (flxActAppReturnSend(Handle, out error) == 0)
            {
                if (error.MajorError == FlexNetMajorErrors.OperationsError)
                {
                    String error_desc = AppLibrary.GetLastOperationsErrorDescription();
                    if (string.IsNullOrEmpty(error_desc))
                        throw new FlexNetRevocationFailedException(error);

                    else
                        throw new FlexNetRevocationFailedException(error, error_desc);

                }
                else
                    throw new FlexNetRevocationFailedException(error);
            }
        }


        /// <summary>
        /// Generates a short code for the activation return.
        /// </summary>
        /// <param name="filename">The filename.</param>
        /// <returns></returns>
        public String ShortCodeGenerate(String filename)
        {
            Trace.LogEnter("ActivationReturn", "ShortCodeGenerate", "{0}", filename);
            IntPtr ptr;
            // The short-code methods raise FlexNetShortCodeException, while the request and
            // response methods raise FlexNetRevocationFailedException, so callers can tell the two
            // paths apart.
            if (flxActAppReturnShortCodeGenerate(Handle, filename, out ptr) == 0)
                throw new FlexNetShortCodeException(AppLibrary.GetLastError());

            // The native string is copied as ANSI, and the pointer is not freed here. A zero
            // pointer would give null.
            return Marshal.PtrToStringAnsi(ptr);
        }

        /// <summary>
        /// Checks for a pending activation request.
        /// </summary>
        /// <param name="filename">File to check.</param>
        /// <returns>Pending activation response value.</returns>
        public String ShortCodePending(String filename)
        {
            Trace.LogEnter("ActivationReturn", "ShortCodePending", "{0}", filename);
            IntPtr ptr;
            if (flxActAppReturnShortCodePending(Handle, filename, out ptr) == 0)
                throw new FlexNetShortCodeException(AppLibrary.GetLastError());

            return Marshal.PtrToStringAnsi(ptr);
        }

        /// <summary>
        /// Cancels a pendnig activation returns file.
        /// </summary>
        /// <param name="filename">File to cancel.</param>
        public void ShortCodeCancel(String filename)
        {
            Trace.LogEnter("ActivationReturn", "ShortCodeCancel", "{0}", filename);
            if (flxActAppReturnShortCodeCancel(Handle, filename) == 0)
                throw new FlexNetShortCodeException(AppLibrary.GetLastError());
        }

        /// <summary>
        /// Processes an activation response.
        /// </summary>
        /// <param name="response">Response XML to process.</param>
        /// <returns>True if the native call reports a configuration response.</returns>
        public bool ProcessResponse(String response)
        {
            // The whole response XML is written to the trace log.
            Trace.LogEnter("ActivationReturn", "ProcessResponse", "{0}", response);
            uint isConfig;

            if (flxActAppReturnRespProcess(Handle, response, out isConfig) == 0)
                throw new FlexNetRevocationFailedException(AppLibrary.GetLastError());

            // Any non-zero flag counts as true.
            return isConfig != 0;
        }

        /// <summary>
        /// Creates an activation request.
        /// </summary>
        /// <returns></returns>
        public String CreateRequest()
        {
            Trace.LogEnter("ActivationReturn", "CreateRequest");
            IntPtr xml;
            if (flxActAppReturnReqCreate(Handle, out xml) == 0)
                throw new FlexNetRevocationFailedException(AppLibrary.GetLastError());

            return Marshal.PtrToStringAnsi(xml);
        }

    }
}
