using System;
using System.Runtime.InteropServices;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native
{
    /// <summary>
    /// Object which wraps native LicenseSpecification object.
    /// </summary>
    internal class LicenseSpecification : FLEXObject
    {
        #region Constructors

        /// <summary>
        /// Initializes an instance of the LicenseSpecification class.
        /// </summary>
        /// <param name="appLibrary">Already initialized application wrapper.</param>
        public LicenseSpecification(CommonLibrary appLibrary)
            : base(appLibrary, flxActCommonLicSpcDelete)
        {
            // Initialize is virtual and is called from the constructor, so an override runs before
            // any constructor of a derived class has set its own fields.
            Trace.LogEnter("LicenseSpecification", "LicenseSpecification");
            Initialize();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Creation of license specification object.
        /// </summary>
        /// <exception cref="FlexNetLicenseLoadFailedException">When object cannot be created.</exception>
        protected virtual void Initialize()
        {
            Trace.LogEnter("LicenseSpecification", "Initialize");
            // The native create call reports failure with a zero return; the reason is then read
            // from the library's last error, not from the return value.
            if (flxActCommonLicSpcCreate(AppLibrary.Handle, out Handle) == 0)
            {
                throw new FlexNetLicenseLoadFailedException(AppLibrary.GetLastError());
            }
        }

        /// <summary>
        /// Populate information from previously stored license.
        /// </summary>
        /// <exception cref="FlexNetLicenseLoadFailedException">When information cannot be read from storage.</exception>
        public virtual void PopulateFromTrustedStorage()
        {
            Trace.LogEnter("LicenseSpecification", "PopulateFromTrustedStorage");
            // This fills the object from trusted storage, and a zero return is turned into a load
            // failure carrying the library's last error.
            if (flxActCommonLicSpcPopulateFromTS(Handle) == 0)
            {
                throw new FlexNetLicenseLoadFailedException(AppLibrary.GetLastError());
            }
        }

        /// <summary>
        /// Populate information from previously stored license.
        /// </summary>
        /// <exception cref="FlexNetLicenseLoadFailedException">When information cannot be read from storage.</exception>
        public virtual void PopulateAllFromTrustedStorage()
        {
            Trace.LogEnter("LicenseSpecification", "PopulateAllFromTrustedStorage");
            // This follows the same zero-means-failure rule as PopulateFromTrustedStorage, but
            // uses the native call that populates all entries from trusted storage.
            if (flxActCommonLicSpcPopulateAllFromTS(Handle) == 0)
            {
                throw new FlexNetLicenseLoadFailedException(AppLibrary.GetLastError());
            }
        }

        /// <summary>
        /// Gets total number of products stored in object.
        /// </summary>
        /// <returns>Total number of products, menus and suites.</returns>
        public virtual uint GetNumberOfProducts()
        {
            Trace.LogEnter("LicenseSpecification", "GetNumberOfProducts");
            // The count comes straight from the native object and covers products, menus and
            // suites, so it is only meaningful after one of the populate calls.
            return flxActCommonLicSpcGetNumberProducts(Handle);
        }

        /// <summary>
        /// Gets product stored under the specified index.
        /// </summary>
        /// <param name="index">Index from which product is to be returned.</param>
        /// <returns>The ProductLicenseSpecification object.</returns>
        /// <exception cref="FlexNetLicenseLoadFailedException">When no product exists for specified index.</exception>
        public virtual ProductLicenseSpecification GetProduct(int index)
        {
            Trace.LogEnter("LicenseSpecification", "GetProduct", "{0}", index);
            // A zero pointer means there is no product at this index. The returned handle is
            // wrapped without a delete function, so this object stays responsible for freeing it.
            IntPtr productHandle = flxActCommonLicSpcGet(Handle, index);
            if (productHandle == IntPtr.Zero)
            {
                throw new FlexNetLicenseLoadFailedException(AppLibrary.GetLastError());
            }

            // The product wrapper shares this object's native memory, so it must not be used after
            // this LicenseSpecification has been disposed.
            return new ProductLicenseSpecification(AppLibrary, productHandle);
        }

        /// <summary>
        /// Add a trial ASR file to the license specification.
        /// </summary>
        /// <param name="asrPath">The path of the trial ASR file.</param>
        /// <exception cref="FlexNetTrialLicenseOperationFailed">When functions failed.</exception>
        public virtual void AddTrialASR(string asrPath)
        {
            Trace.LogEnter("LicenseSpecification", "AddTrialASR", "{0}", asrPath);
            // A zero return means the trial file could not be added, and it is reported as a trial
            // operation failure rather than a load failure.
            if (flxActCommonLicSpcAddASRs(Handle, asrPath) == 0)
            {
                throw new FlexNetTrialLicenseOperationFailed(AppLibrary.GetLastError());
            }
        }

        /// <summary>
        /// Remove a trial ASR file from the license specification.
        /// </summary>
        /// <param name="asrPath">The path of the trial ASR file.</param>
        /// <returns>true if found and reset else false</returns>
        public virtual bool RemoveTrialASR(string asrPath)
        {
            Trace.LogEnter("LicenseSpecification", "RemoveTrialASR", "{0}", asrPath);
            // Unlike AddTrialASR this never throws; a false result is simply handed back to the
            // caller.
            return flxActCommonResetTrialASRs(Handle, asrPath);
        }

        #endregion Methods

        #region P/Invokes

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern uint flxActCommonLicSpcCreate(IntPtr handle, out IntPtr licenseSpecHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern void flxActCommonLicSpcDelete(IntPtr licenseSpecHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern uint flxActCommonLicSpcPopulateFromTS(IntPtr licenseSpecHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern uint flxActCommonLicSpcPopulateAllFromTS(IntPtr licenseSpecHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern uint flxActCommonLicSpcGetNumberProducts(IntPtr licenseSpecHandle);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern IntPtr flxActCommonLicSpcGet(IntPtr licenseSpecHandle, int index);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern uint flxActCommonLicSpcAddASRs(IntPtr licenseSpecHandle, string asrPath);

        [DllImport("senl.dll", CallingConvention = CallingConvention.Cdecl, CharSet = CharSet.Ansi)]
        private static extern bool flxActCommonResetTrialASRs(IntPtr licenseSpecHandle, string asrPath);

        #endregion P/Invokes
    }
}
