/*
 * Drives product licensing through a single controller reached via I. The controller first checks
 * the license DLL against a stored value and opens the shared library handle. It then routes
 * activation, revocation, offline short-code work and license queries to short-lived accessor and
 * performer objects built around that handle. Initialize must run before any method that uses
 * _appLibrary or _sfCommunication. Background activation and revocation report through an
 * IProgressHandler and then refresh product, base-feature and SR state. Checking out a base
 * feature creates a named mutex and publishes its name to AudioManager; ReleaseBaseFeature and
 * disposal undo that and turn the codec off.
 */
using System;
using System.Reflection;
using Zentevik.GALNENIA.SpeechExec.Core.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Shared.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Exceptions.FlexNetExceptions;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.NewLic.RegistryManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Versioning;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Resources;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.Core.IO;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using System.ComponentModel;
using System.Threading;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.SalesForce;
using Zentevik.GALNENIA.SpeechExec.AudioManager;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model.XmlModel;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing
{
    public class NewLicController : IDisposable
    {
        /// <summary>
        /// Server endpoint passed to every online Activate and Revoke call in this class, including
        /// the retry inside Activate.
        /// </summary>
        internal const string ActivationServerAddress = "http://activation.example/flexnet/services/ActivationService?wsdl";
        internal const string OfflineActivationWebsiteUrl = "http://activation.example/";
        /// <summary>
        /// Activate skips its retry without customer data when the exception message contains this
        /// text.
        /// </summary>
        internal const string InvalidActivationIDMessageContent = "Invalid activation ID";

        private static NewLicController _instance;
        private CommonLibrary _appLibrary;
        private bool _disposed;
        /// <summary>
        /// Non-null only between a successful CheckOutBaseFeature and a successful
        /// ReleaseBaseFeature; its name is the value published to AudioManager.
        /// </summary>
        private Mutex _newLicMutex;
        private SalesForceCommunication _sfCommunication;

        /// <summary>
        /// Returns the instance registered in ObjectFactory, creating and registering one on first
        /// use, so all callers share it. It never calls Initialize, which must be done separately
        /// before any licensing call.
        /// </summary>
        public static NewLicController I
        {
            get
            {
                if (ObjectFactory.ContainsInstance<NewLicController>())
                    _instance = ObjectFactory.GetInstance<NewLicController>(false);
                else
                {
                    _instance = new NewLicController();
                    ObjectFactory.RegisterInstance<NewLicController>(_instance);
                }
                return _instance;
            }
        }

        protected NewLicController()
        {
            // Avoid call to Initialize() due to cyclic reference between this and TrustedStorageAccessor!
            Trace.LogEnter("NewLicController", "NewLicController");
        }

        /// <summary>
        /// The finalizer path still releases the base-feature mutex and disables the codec, but
        /// leaves _appLibrary alone.
        /// </summary>
        ~NewLicController()
        {
            this.Dispose(false);
        }

        /// <summary>
        /// Checks the license DLL before anything else; any failure throws ExInvalidLicense and
        /// leaves _appLibrary and _sfCommunication unset. Only after the check passes is the shared
        /// library initialized and its handle opened.
        /// </summary>
        public virtual void Initialize()
        {
            Trace.LogEnter("NewLicController", "Initialize");

            //integrity check of ourselves
            Encryption librarymultiplechecker = new Encryption();
            byte[] result = null;
            Byte[] hashcode = null;
            String strPath = System.IO.Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            String strHashfile = System.IO.Path.Combine(strPath, "SENL.dll");
            String strHashcodefile = System.IO.Path.Combine(strPath, "SENL.dat");
            // If the DLL is not next to this assembly, both the DLL and the .dat file are taken
            // from the system directory, so the pair always comes from the same folder.
            if (!(DirectoryHelper.CommonFastFileExists(strHashfile)))
            {
                strHashfile = System.IO.Path.Combine(Environment.SystemDirectory, "SENL.dll");
                strHashcodefile = System.IO.Path.Combine(Environment.SystemDirectory, "SENL.dat");
            }

            // HashFile fills result with the DLL's hash; a false return stops startup before any
            // library is opened.
            if (false == librarymultiplechecker.HashFile(strHashfile, ref result))
            {
                Trace.LogError("Error in calculating the hash of the SENL.dll");
                throw new Shared.Exceptions.ExInvalidLicense(Common.Resources.CommonErrorStrings.SPX_E_INVALIDLICENSE);
            }
            // The computed hash is encrypted before comparison because the .dat file holds the
            // value in that encrypted form.
            byte[] resultHash = librarymultiplechecker.EncryptByteArray(result);
            if (!DirectoryHelper.CommonFastFileExists(strHashcodefile))
            {
                Trace.LogError("SENL.dat not found.");
                throw new Shared.Exceptions.ExInvalidLicense(Common.Resources.CommonErrorStrings.SPX_E_INVALIDLICENSE);
            }
            System.IO.FileStream hashfileStream = new System.IO.FileStream(strHashcodefile, System.IO.FileMode.Open,
                                                                           System.IO.FileAccess.Read);

            if (hashfileStream == null)
            {
                Trace.LogError("Hash code file not found");
                throw new Shared.Exceptions.ExInvalidLicense(Common.Resources.CommonErrorStrings.SPX_E_INVALIDLICENSE);
            }
            // The .dat file starts with one length byte followed by the stored value; for example,
            // a first byte of 32 means the next 32 bytes are read into hashcode.
            int iHackLength = hashfileStream.ReadByte();
            hashcode = new byte[iHackLength];
            hashfileStream.Read(hashcode, 0, iHackLength);
            hashfileStream.Close();
            // A mismatch between the encrypted hash and the stored bytes rejects the license, the
            // same as a missing file.
            if (librarymultiplechecker.CompareEncryptedHash(resultHash, hashcode) == false)
            {
                Trace.LogError("Hash of installed license dll does not match.");
                throw new Shared.Exceptions.ExInvalidLicense(Common.Resources.CommonErrorStrings.SPX_E_INVALIDLICENSE);
            }

            // The library is initialized before its handle is opened in Application mode, and
            // every accessor and performer created later receives this same _appLibrary.
            _appLibrary = ObjectFactory.GetInstance<CommonLibrary>(false);
            _appLibrary.InitializeLibrary();
            _appLibrary.OpenHandle(ActivationModes.Application);

            // Created here, so the registration sending in ActivateInBackground and
            // StartDownloadingSalesForceXml depend on Initialize having run.
            _sfCommunication = new SalesForceCommunication();

        }

        public void Deinitialize()
        {
            Trace.LogEnter("NewLicController", "Deinitialize");
            this.Dispose();
        }

        public void Dispose()
        {
            Trace.LogEnter("NewLicController", "Dispose");
            this.Dispose(true);
        }

        /// <summary>
        /// Runs at most once because the flag is set before any cleanup, so a second Dispose or the
        /// later finalizer returns at once.
        /// </summary>
        private void Dispose(bool disposing)
        {
            Trace.LogEnter("NewLicController", "Dispose", "{0}", disposing);

            if (_disposed)
                return;

            _disposed = true;
            ReleaseBaseFeature();

            // Only an explicit Dispose disposes _appLibrary, because other managed objects may
            // already be finalized when the finalizer runs.
            if (disposing)
            {
                if (_appLibrary != null)
                    _appLibrary.Dispose();
            }
        }

        /// <summary>
        /// Undoes CheckOutBaseFeature: withdraws the published mutex name, releases and closes the
        /// mutex, and then turns the codec off.
        /// </summary>
        internal void ReleaseBaseFeature()
        {
            Trace.LogEnter("NewLicController", "ReleaseBaseFeature");
            // The null check lets this run safely on disposal or revocation when no base feature
            // was ever checked out.
            if (_newLicMutex != null) // used this line to avoid the dead lock problem if we don't have a base feature from registry.
            {
                // Any exception from the reflection call or from the mutex release is swallowed,
                // and _newLicMutex is then left set.
                try
                {
                    // the advantage with this setter is a) it checks if it was set before, and b) it fires an event that we need to do something.
                    var ifo = typeof(AudioManager.AudioManager).GetProperty("Reserved", BindingFlags.NonPublic | BindingFlags.Static);
                    ifo.SetValue(null, string.Empty, null);

                    // The mutex was created owned in CheckOutBaseFeature, so it is released before
                    // it is closed, and the field is cleared so a repeated call skips this block.
                    _newLicMutex.ReleaseMutex();
                    _newLicMutex.Close();
                    _newLicMutex = null;
                }
                catch { }

            }
            // Runs whether or not a mutex was held, so every call turns the codec off.
            ObjectFactory.GetInstance<Feature>(true).DisableCodec();
        }

        /// <summary>
        /// Uses a TrustedStorageAccessor registered in ObjectFactory when there is one, passing
        /// _appLibrary as its argument, and otherwise constructs one. Callers dispose it after each
        /// operation.
        /// </summary>
        internal TrustedStorageAccessor GetNewTrustedStorageAccessor()
        {
            Trace.LogEnter("NewLicController", "GetNewTrustedStorageAccessor");
            TrustedStorageAccessor accessor;
            if (ObjectFactory.ContainsInstance<TrustedStorageAccessor>())
                accessor = ObjectFactory.GetInstance<TrustedStorageAccessor>(false, _appLibrary);
            else
                accessor = new TrustedStorageAccessor(_appLibrary);
            return accessor;
        }

        /// <summary>
        /// Same lookup-or-construct pattern for the activation performer; this class does not
        /// dispose performers.
        /// </summary>
        private ActivationPerformer GetNewActivationPerformer()
        {
            Trace.LogEnter("NewLicController", "GetNewActivationPerformer");
            ActivationPerformer performer;
            if (ObjectFactory.ContainsInstance<ActivationPerformer>())
                performer = ObjectFactory.GetInstance<ActivationPerformer>(false, _appLibrary);
            else
                performer = new ActivationPerformer(_appLibrary);
            return performer;
        }

        /// <summary>
        /// Same pattern as GetNewActivationPerformer, for revocation.
        /// </summary>
        private RevocationPerformer GetNewRevocationPerformer()
        {
            Trace.LogEnter("NewLicController", "GetNewRevocationPerformer");
            RevocationPerformer performer;
            if (ObjectFactory.ContainsInstance<RevocationPerformer>())
                performer = ObjectFactory.GetInstance<RevocationPerformer>(false, _appLibrary);
            else
                performer = new RevocationPerformer(_appLibrary);
            return performer;
        }

        #region Public methods
        /// <summary>
        /// Wraps the product in a one-element array, so the state changes made by UpdateProducts
        /// land on the object the caller passed.
        /// </summary>
        internal virtual void UpdateProduct(ProductInfo productInfo)
        {
            Trace.LogEnter("NewLicController", "UpdateProduct");
            UpdateProducts(new[] { productInfo });
        }

        /// <summary>
        /// Refreshes product states from storage, then marks products that have an outstanding
        /// offline request as ActivationPending.
        /// </summary>
        internal virtual void UpdateProducts(ProductInfo[] productInfos)
        {
            Trace.LogEnter("NewLicController", "UpdateProducts");
            // All products are refreshed first, and the accessor is disposed before any pending
            // short code is checked.
            using (var accessor = GetNewTrustedStorageAccessor())
            {
                accessor.UpdateProducts(productInfos);
            }

            foreach (var productInfo in productInfos)
            {
                LicenseState state = productInfo.State;
                // Only the four states below are checked for a pending offline request; other
                // states stay as storage reported them. For example, a Trial product whose pending
                // short code is non-empty becomes ActivationPending.
                switch (state)
                {
                    case LicenseState.Demo:
                    case LicenseState.Expired:
                    case LicenseState.Trial:
                    case LicenseState.NonExisting:
                        var performer = GetNewActivationPerformer();
                        var shortCodeFile = ObjectFactory.GetInstance<LicenseRelatedFileCreator>(true).GenerateTempShortCodeAsrForProduct(productInfo);
                        try
                        {
                            // Each check writes its own temporary short-code file and uses a fresh
                            // performer, the same pattern as
                            // GetPendingShortCodeForOfflineActivation.
                            if (!string.IsNullOrEmpty(performer.GetPendingShortCode(shortCodeFile)))
                                productInfo.State = LicenseState.ActivationPending;
                        }
                        catch
                        {
                            // A failed check does not stop the loop; it is recorded on the product
                            // with the current time, and the state stays as read.
                            productInfo.Errors.Add(DateTime.Now, LicenseError.CheckPendingShortCodeFailed);
                        }
                        finally
                        {
                            // The temporary file is deleted whether the check succeeded or failed.
                            ObjectFactory.GetInstance<CoreIOOperation>(true).TryDeleteFile(shortCodeFile);
                        }
                        break;


                }
            }
        }


        /// <summary>
        /// Each query opens and disposes its own accessor.
        /// </summary>
        public virtual bool IsDemoProduct(ProductInfo product)
        {
            Trace.LogEnter("NewLicController", "IsDemoProduct");
            using (TrustedStorageAccessor ts = GetNewTrustedStorageAccessor())
                return ts.IsDemoProduct(product);
        }

        /// <summary>
        /// Returns the base-feature product for the type, plus its SR product when that is a
        /// different object. For example, PDBI with a valid SR key gives [PDBI, PDSR], while PDCO
        /// gives [PDCO] because a CO product is its own SR product. Any exception, including an
        /// invalid base key, yields an empty array.
        /// </summary>
        internal virtual ProductInfo[] GetProductsByProductTypeFromRegistry(ProductType productType)
        {
            Trace.LogEnter("NewLicController", "GetProductsByProductTypeFromRegistry", "{0}", productType);
            try
            {
                // Goes through I, so the instance registered in ObjectFactory performs the lookup.
                var basefeatureproduct = I.GetProductWithBaseFeatureByRegistryProductKey(productType);
                var srproduct = GetSRProductByBaseProductFromRegistry(basefeatureproduct);
                // A reference comparison: the CO case returns the same object, so it is listed
                // only once.
                if (srproduct == null || basefeatureproduct == srproduct)
                    return new[] { basefeatureproduct };
                return new[] { basefeatureproduct, srproduct };
            }
            catch
            {
                return new ProductInfo[0];
            }
        }

        /// <summary>
        /// The SD and ST types return null at once. For other types, the SR key from the registry
        /// must have a supported version and validate for PDSR (PD) or PTSR (any other type);
        /// otherwise the result is null.
        /// </summary>
        internal virtual ProductInfo GetSRProductByProductTypeFromRegistry(ProductType productType)
        {
            Trace.LogEnter("NewLicController", "GetSROfProductTypeFromRegistry");

            if (productType == ProductType.SD || productType == ProductType.ST)
                return null;

            // Every type other than PD falls to PTSR here.
            var productName = (productType == ProductType.PD) ? ProductName.PDSR : ProductName.PTSR;
            string srKey = NewLicRegistryManager.I.GetProductSpecificSRActivationKey(productType);
            var srProductKey = ObjectFactory.GetInstance<ProductKey>(false, srKey);
            if (ExistingVersionsOfProducts.I.IsLicenseVersionSupported(srProductKey.Version)
                && srProductKey.IsValidForProduct(productName) == ProductKeyValidationResult.Valid)
            {
                var srProduct = ExistingVersionsOfProducts.I.GetProductByVersionAndName(srProductKey.Version, productName);
                // The SR product's state is refreshed from storage before it is returned.
                UpdateProduct(srProduct);
                return srProduct;
            }
            return null;
        }

        internal virtual ProductInfo GetSRProductByBaseProductFromRegistry(ProductInfo product)
        {
            Trace.LogEnter("NewLicController", "GetSRProductOfBaseProductFromRegistry");
            // CO products carry SR themselves and are returned unchanged, BI products look up a
            // separate SR key, and any other name gives null.
            switch (product.Name)
            {
                case ProductName.PDCO:
                case ProductName.PTCO:
                    return product;
                case ProductName.PDBI:
                case ProductName.PTBI:
                    return GetSRProductByProductTypeFromRegistry(product.ProductType);
                default:
                    return null;
            }
        }

        internal virtual void LoadTrialAsrForProduct(ProductInfo product)
        {
            Trace.LogEnter("NewLicController", "LoadTrialAsrForProduct");

            using (TrustedStorageAccessor ts = GetNewTrustedStorageAccessor())
                ts.LoadTrialAsrForProduct(product);
        }

        /// <summary>
        /// Runs Activate on a background worker and shows progress and the result through
        /// progressHandler. On success it also cancels a pending offline request, re-checks out the
        /// base feature for an expired product, refreshes SR state and sends registration data when
        /// requested.
        /// </summary>
        internal virtual void ActivateInBackground(ProductInfo product, CustomerInfo customerInfo, bool loadTrialForCommonDemoProduct, IProgressHandler progressHandler)
        {
            Trace.LogEnter("NewLicController", "ActivateInBackground");

            // The placeholder last name is set on the caller's CustomerInfo before the worker
            // starts, so it goes out with the activation request.
            if (!customerInfo.NeedToRegister)
                customerInfo.LastName = "[NOT REGISTERED]";

            // These values are captured before activation because Activate refreshes the product,
            // and the completion callback needs the earlier state.
            LicenseState originalState = product.State;
            bool isOriginallyActivationPending = originalState == LicenseState.ActivationPending;
            bool isOriginallyExpired = product.IsExpired || originalState == LicenseState.Expired;
            // These flags are written by the worker delegate and read by the completion delegate.
            bool isOnlyOneActivationLeft = false;
            bool noMoreActivationsLeft = false;

            ObjectFactory.GetInstance<ProcessHelper>(true).StartActionInBackgroundWorker(
                delegate
                {
                    // The worker thread takes the application's UI culture so the localized
                    // progress strings match the rest of the UI.
                    Thread.CurrentThread.CurrentUICulture = CultureInfoManager.CurrentSpeechExecCultureInfo;

                    string productName = product.LocalizedName;

                    // For CO products, the name shown comes from the supported product for the
                    // same key.
                    if (product.Name == ProductName.PDCO || product.Name == ProductName.PTCO)
                        productName = ExistingVersionsOfProducts.I.GetSupportedProductByKey(product.ProductKey.Key).LocalizedName;

                    progressHandler.SetAdvancedUI(true);
                    progressHandler.SetProgressText(String.Format(Strings.TextActivatingProduct, productName));
                    progressHandler.SetProgressVisibility(true);
                    progressHandler.SetProgressIndeterminateState(true);

                    // optional: request and cache an ASR code for a trial feature, if available for the Common Offering product
                    // In case of failure, it is just not loaded.
                    try
                    {
                        if (loadTrialForCommonDemoProduct)
                        {
                            LoadTrialAsrForProduct(product);
                        }
                    }
                    catch { }
                    // perform actual activation
                    Activate(product, customerInfo);

                    // obtain the remaining license information
                    try
                    {
                        // This is the count of activations still available: 1 and 0 trigger the
                        // warning messages below, and any other value adds none. A failed query is
                        // only logged, so the activation still counts as successful.
                        var queryResult = ObjectFactory.GetInstance<EntitlementServiceConnector>(false).QueryActivatableItems(product.ProductKey);
                        switch (queryResult)
                        {
                            case 1:
                                isOnlyOneActivationLeft = true;
                                break;
                            case 0:
                                noMoreActivationsLeft = true;
                                break;
                            default:
                                break;
                        }
                    }
                    catch (Exception ex) { Trace.LogDebug(ex); }

                },
                delegate(object o, RunWorkerCompletedEventArgs e)
                {
                    // e.Error carries any exception thrown in the worker, for example from
                    // Activate; the success branch runs only when there is none.
                    if (e.Error == null)
                    {
                        Thread.CurrentThread.CurrentUICulture = CultureInfoManager.CurrentSpeechExecCultureInfo;
                        string message = "";

                        if (isOnlyOneActivationLeft)
                        {
                            message = Strings.TextEmergencyLicenseInfo;
                        }
                        else if (noMoreActivationsLeft)
                        {
                            message = Strings.TextNoMoreActivationsAvailable;
                        }

                        // For example, a standalone SR product with one activation left shows the
                        // emergency text, a blank line, and then the SR enable-location text.
                        if (product.Name.IsStandaloneSRProduct())
                        {
                            if (!string.IsNullOrEmpty(message))
                                message += "\n\n";
                            message += Strings.TextSREnableLocation;
                        }

                        var infoMessage = "";
                        // The advanced title is set only when a warning or SR message replaces the
                        // plain success text.
                        if(string.IsNullOrEmpty(message))
                        {
                            infoMessage = Strings.TextProductActivated;
                        }
                        else
                        {
                            infoMessage = message;
                            progressHandler.SetProgressAdvancedTitle(Strings.TitleProductActivated);
                        }

                        progressHandler.SetProgressFinishedSuccessfully(infoMessage);

                        // A product that was waiting on an offline request is now activated
                        // online, so that pending short-code request is cancelled.
                        if (isOriginallyActivationPending)
                            CancelOfflineActivation(product);

                        // Only a product that was expired and is not standalone SR checks out the
                        // base feature again, which creates the mutex and may enable the codec.
                        if (!product.Name.IsStandaloneSRProduct() && isOriginallyExpired)
                        {
                            //Initialize the base feature.
                            CheckOutBaseFeature(product.ProductType, product.LicenseVersion);
                        }

                        if (product.Name.IsContainingSRFeature())
                        {
                            UserSettController.I.UpdateAndReturnSrLicenseState();
                            SRController.UpdateSRRelatedUI(true);
                        }

                        // Registration data is sent only when the customer chose to register.
                        if (customerInfo.NeedToRegister)
                            _sfCommunication.TrySending(product.ProductKey);
                    }
                    else
                    {
                        // Localized exceptions show their localized message; any other exception
                        // shows its raw message.
                        var ex = e.Error as SpeechExecLocalizedException;
                        Trace.LogError(e.Error);
                        progressHandler.SetProgressFailed(ex != null ? ex.LocalizedMessage : e.Error.Message);
                    }
                }
            );
        }

        /// <summary>
        /// Activates online with an accent-free copy of the customer data. It retries once without
        /// customer data only for one specific rejection, and then refreshes the product.
        /// </summary>
        internal virtual void Activate(ProductInfo product, CustomerInfo customerInfo)
        {
            Trace.LogEnter("NewLicController", "Activate");

            var activationPerformer = GetNewActivationPerformer();
            try
            {
                activationPerformer.Activate(ActivationServerAddress, product, customerInfo.CreateCopyWithoutAccents());
            }
            catch (FlexNetActivationFailedException ex)
            {
                // The retry happens only for this exact combination of major, minor and system
                // error, and only when the message does not contain
                // InvalidActivationIDMessageContent; every other failure is rethrown unchanged.
                if (ex.ErrorCodes.MajorError == FlexNetMajorErrors.OperationsError &&
                    ex.ErrorCodes.MinorError == FlexNetMinorErrors.ActivationInfoRejected && ex.ErrorCodes.SystemError == 14 &&
                    !ex.Message.Contains(InvalidActivationIDMessageContent))
                {
                    activationPerformer.Activate(ActivationServerAddress, product, null);
                }
                else
                    throw;
            }

            // This line is reached only after the first or the retried activation succeeds, and it
            // refreshes the product's state in place.
            UpdateProduct(product);
        }

        /// <summary>
        /// Runs Revoke on a background worker; on success it refreshes the product and, if no
        /// usable license remains, releases the base feature and switches SR off.
        /// </summary>
        internal virtual void RevokeInBackground(ProductInfo product, IProgressHandler progressHandler)
        {
            Trace.LogEnter("NewLicController", "RevokeInBackground");
            ObjectFactory.GetInstance<ProcessHelper>(true).StartActionInBackgroundWorker(
                delegate
                {
                    Thread.CurrentThread.CurrentUICulture = CultureInfoManager.CurrentSpeechExecCultureInfo;

                    progressHandler.SetAdvancedUI(true);
                    progressHandler.SetProgressText(String.Format(Strings.TextRevokingProduct, product.LocalizedName));
                    progressHandler.SetProgressVisibility(true);
                    progressHandler.SetProgressIndeterminateState(true);

                    Revoke(product);
                },
                delegate(object o, RunWorkerCompletedEventArgs e)
                {
                    if (e.Error == null)
                    {
                        progressHandler.SetProgressFinishedSuccessfully(Strings.TextProductRevoked);
                        // The state is refreshed first so the checks below see the state after
                        // revocation.
                        UpdateProduct(product);
                        // A product that is now NonExisting or expired gives up whatever it
                        // carried: the base-feature mutex and codec, SR state and the SR UI.
                        if (product.State == LicenseState.NonExisting || product.State == LicenseState.Expired || product.IsExpired)
                        {
                            if (product.Name.IsContainingBaseFeature())
                            {
                                // Goes through I, so the registered instance, which holds the
                                // mutex from CheckOutBaseFeature, does the release.
                                I.ReleaseBaseFeature();
                            }
                            if (product.Name.IsContainingSRFeature())
                            {
                                UserSettController.I.UpdateAndReturnSrLicenseState();
                                SRController.I.SRLicenseRevoked();
                                SRController.UpdateSRRelatedUI(false);
                            }
                        }
                    }
                    else
                    {
                        var ex = e.Error as SpeechExecLocalizedException;
                        progressHandler.SetProgressFailed(ex != null ? ex.LocalizedMessage : e.Error.Message);
                    }
                }
            );
        }

        /// <summary>
        /// Reads the product's license specification from storage and sends it to the server; the
        /// accessor stays open until revocation returns. The product state is not refreshed here;
        /// RevokeInBackground does that on completion.
        /// </summary>
        internal virtual void Revoke(ProductInfo product)
        {
            Trace.LogEnter("NewLicController", "Revoke");

            using (var ts = GetNewTrustedStorageAccessor())
            {
                var pls = ts.GetProductLicenseSpecificationForProduct(product);

                GetNewRevocationPerformer().Revoke(ActivationServerAddress, pls);
            }
        }

        /// <summary>
        /// The three offline short-code methods share one pattern: write a temporary short-code
        /// file for the product, pass its path to a fresh activation performer, and delete the file
        /// in finally, even when the performer throws. This one returns the pending code, which
        /// UpdateProducts treats as absent when null or empty.
        /// </summary>
        internal virtual string GetPendingShortCodeForOfflineActivation(ProductInfo product)
        {
            Trace.LogEnter("NewLicController", "GetPendingShortCodeForOfflineActivation");
            string shortCodeFile = ObjectFactory.GetInstance<LicenseRelatedFileCreator>(true).GenerateTempShortCodeAsrForProduct(product);
            try
            {
                var pls = GetNewActivationPerformer();
                return pls.GetPendingShortCode(shortCodeFile);
            }
            finally
            {
                ObjectFactory.GetInstance<CoreIOOperation>(true).TryDeleteFile(shortCodeFile);
            }
        }

        /// <summary>
        /// Same temporary-file pattern, returning the performer's GenerateShortCode result for the
        /// offline request.
        /// </summary>
        internal virtual string GenerateShortCodeForOfflineActivation(ProductInfo product)
        {
            Trace.LogEnter("NewLicController", "GenerateShortCodeForOfflineActivation");
            string shortCodeFile = ObjectFactory.GetInstance<LicenseRelatedFileCreator>(true).GenerateTempShortCodeAsrForProduct(product);
            try
            {
                var pls = GetNewActivationPerformer();
                return pls.GenerateShortCode(shortCodeFile);
            }
            finally
            {
                ObjectFactory.GetInstance<CoreIOOperation>(true).TryDeleteFile(shortCodeFile);
            }
        }

        /// <summary>
        /// Same temporary-file pattern; ActivateInBackground calls this after a product that was
        /// ActivationPending has been activated online.
        /// </summary>
        internal virtual void CancelOfflineActivation(ProductInfo product)
        {
            Trace.LogEnter("NewLicController", "CancelOfflineActivation");
            string shortCodeFile = ObjectFactory.GetInstance<LicenseRelatedFileCreator>(true).GenerateTempShortCodeAsrForProduct(product);
            try
            {
                var pls = GetNewActivationPerformer();
                pls.CancelPendingShortCode(shortCodeFile);
            }
            finally
            {
                ObjectFactory.GetInstance<CoreIOOperation>(true).TryDeleteFile(shortCodeFile);
            }
        }

        /// <summary>
        /// Hands the code straight to a new performer; no product is refreshed here, so states
        /// change only on a later UpdateProduct.
        /// </summary>
        internal virtual void ProcessResponseCode(string responseCode)
        {
            Trace.LogEnter("NewLicController", "ProcessResponseCode", "{0}", responseCode);
            var pls = GetNewActivationPerformer();
            pls.ProcessResponseCode(responseCode);
        }

        internal virtual int GetRemainingTrialDaysForProduct(ProductInfo product)
        {
            Trace.LogEnter("NewLicController", "GetRemainingTrialDaysForProduct");

            using (var ts = GetNewTrustedStorageAccessor())
             return ts.GetRemainingTrialDaysForProduct(product);

        }

        #endregion

        #region Internal methods
        /// <summary>
        /// Validates the base feature for the type and version, then creates an owned mutex under a
        /// fresh GUID name and publishes that name to AudioManager. For the PD and PT types it also
        /// enables the codec. ReleaseBaseFeature undoes these steps.
        /// </summary>
        internal virtual void CheckOutBaseFeature(ProductType productType, LicenseVersion version)
        {
            Trace.LogEnter("NewLicController", "CheckOutBaseFeature", "{0}", productType);

            var feature = ObjectFactory.GetInstance<Feature>(true);
            FeatureName featureName = ExistingVersionsOfProducts.I.GetBaseFeatureNameForProductType(productType);
            try
            {
                // This call throws when the feature is not valid for this version, and then none
                // of the steps below run.
                feature.CheckIfFeatureValid(featureName, version);
                // Each checkout gets a new name, and the mutex is created already owned by the
                // calling thread.
                string mutexName = ObjectFactory.GetInstance<IdentifierGenerator>(true).GenerateGuid().ToString();

                _newLicMutex = new Mutex(true, mutexName);
                // the advantage with this setter is a) it checks if it was set before, and b) it fires an event that we need to do something.
                var ifo = typeof(AudioManager.AudioManager).GetProperty("Reserved", BindingFlags.NonPublic | BindingFlags.Static);
                // Publishes the name through AudioManager's non-public static Reserved property,
                // the same property ReleaseBaseFeature clears.
                ifo.SetValue(null, mutexName, null);

                // The SD and ST types pass the check but leave the codec unchanged.
                if (productType == ProductType.PD || productType == ProductType.PT)
                    feature.EnableCodec();
            }
            catch (FlexNetFeatureMissingException)
            {
                // Only the missing-feature exception disables the codec before being rethrown;
                // other exceptions propagate with the codec untouched.
                feature.DisableCodec();
                throw;
            }
        }

        /// <summary>
        /// Validates the SR feature against the first registry product whose feature list contains
        /// it, using that product's license version. If no product has it, including when the
        /// registry lookup returned an empty array, a missing-feature exception is thrown.
        /// </summary>
        internal virtual void CheckOutSRFeature(ProductType productType)
        {
            Trace.LogEnter("NewLicController", "CheckOutSRFeature", "{0}", productType);

            FeatureName featureName = ExistingVersionsOfProducts.I.GetSRFeatureNameForProductType(productType);

            foreach (var prod in GetProductsByProductTypeFromRegistry(productType))
            {
                if (prod.Features.Any(x => x == featureName))
                {
                    ObjectFactory.GetInstance<Feature>(true).CheckIfFeatureValid(featureName, prod.LicenseVersion);
                    return;
                }
            }
            throw new FlexNetFeatureMissingException(featureName);
        }

        /// <summary>
        /// Same search as CheckOutSRFeature, for the feature name returned by this method's own
        /// ExistingVersionsOfProducts lookup.
        /// </summary>
        internal virtual void CheckOutDragonSDKFeature(ProductType productType)
        {
            Trace.LogEnter("NewLicController", "CheckOutDragonSDKFeature", "{0}", productType);

            FeatureName featureName = ExistingVersionsOfProducts.I.GetDragonSDKFeatureNameForProductType(productType);

            foreach (var prod in GetProductsByProductTypeFromRegistry(productType))
            {
                if (prod.Features.Any(x => x == featureName))
                {
                    ObjectFactory.GetInstance<Feature>(true).CheckIfFeatureValid(featureName, prod.LicenseVersion);
                    return;
                }
            }
            throw new FlexNetFeatureMissingException(featureName);
        }

        /// <summary>
        /// Reads the base activation key for the type from the registry, trims surrounding
        /// whitespace, and accepts it only if it maps to a supported product of the same type that
        /// contains the base feature. The accepted product is refreshed before it is returned. Any
        /// other key throws InvalidProductKeyException with a localized startup message, which
        /// GetProductsByProductTypeFromRegistry turns into an empty result.
        /// </summary>
        internal virtual ProductInfo GetProductWithBaseFeatureByRegistryProductKey(ProductType productType)
        {
            Trace.LogEnter("NewLicController", "GetProductWithBaseFeatureByRegistryProductKey");
            string productKey = NewLicRegistryManager.I.GetProductSpecificBaseActivationKey(productType);
            productKey = productKey.Trim();
            var productInfo = ExistingVersionsOfProducts.I.GetSupportedProductByKey(productKey);

            if (productInfo != null && productInfo.ProductType == productType && productInfo.Name.IsContainingBaseFeature())
            {
                UpdateProduct(productInfo);
                return productInfo;
            }
            else
                throw new InvalidProductKeyException(
                    String.Format("The product key '{0}' found in the registry for product type '{1}' does not exist or is not valid, so no relevant data can be loaded from the trusted storage.", productKey, productType), Strings.ErrorInvalidKeyFoundAtStartup);
        }

        /// <summary>
        /// Only PDCO and PTCO products reach storage. Any failure is swallowed, and the accessor is
        /// disposed in finally whenever one was created.
        /// </summary>
        internal virtual void LoadBITrialAsrForCODemoProductIfNecessary(ProductInfo productInfo)
        {
            TrustedStorageAccessor ts = null;
            try
            {
                if (productInfo.Name == ProductName.PDCO || productInfo.Name == ProductName.PTCO)
                {
                    ts = GetNewTrustedStorageAccessor();
                    ts.LoadBITrialAsrForCODemoProductIfNecessary(productInfo);
                }
            }
            catch { }
            finally
            {
                if (ts != null)
                    ts.Dispose();
            }

        }

        /// <summary>
        /// Starts the downloading of the latest Sales Force XML.
        /// </summary>
        internal void StartDownloadingSalesForceXml()
        {
            Trace.LogEnter("NewLicController", "StartDownloadingSalesForceXml");
            // Relies on Initialize having run, since _sfCommunication is created there and is null
            // before that.
            _sfCommunication.StartDownload();
        }
        #endregion
    }
}
