/*
 * Provides the shared test fixture. Before each test, WorklistTestBase resets the ObjectFactory
 * registrations, the product type, the product information folder, the user settings path and the
 * registry root; Dispose restores or removes them. SyncProcessHelper and FakeDialogDisplayer take
 * the place of background work and dialogs, and UseStorage registers a FakeStorage so the licence
 * controller reads FakeSpec licences. Because these are process-wide statics and machine-wide
 * registry keys, parallel test runs are turned off for the whole assembly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using Microsoft.Win32;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Interfaces;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing.Native;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    /// <summary>
    /// Each test starts with a fresh licence controller, a synchronous background worker, a
    /// recording dialog displayer, its own product information folder and no product keys in the
    /// registry; everything is removed afterwards.
    /// </summary>
    public abstract class WorklistTestBase : IDisposable
    {
        /// <summary>
        /// All product keys live under this HKEY_LOCAL_MACHINE subtree, which both the constructor
        /// and Dispose delete, so no test sees another test's values. Writing there normally needs
        /// administrator rights.
        /// </summary>
        internal const string RegistryRoot = @"SOFTWARE\Zentevik Speech\SpeechExecProductInformation";
        /// <summary>
        /// The PDCO key the test classes use as a valid, common demo key for the PD type.
        /// </summary>
        internal const string ProDictateDemoKey = "PDCO-100-D4FG-26V5-8NWQ-2DFG-6B";
        /// <summary>
        /// Types unregistered both before and after every test, so no controller, storage or
        /// settings instance carries over between tests.
        /// </summary>
        private static readonly Type[] Registered =
        {
            typeof(NewLicController), typeof(ProcessHelper), typeof(IDialogDisplayer), typeof(TrustedStorageAccessor),
            typeof(ActivationPerformer), typeof(EntitlementServiceConnector), typeof(UserSettController)
        };
        private readonly string _productInfoFolder;
        private readonly string _oldProductInfoFolder;

        protected WorklistTestBase()
        {
            foreach (var type in Registered)
                ObjectFactory.UnregisterInstance(type);
            // The fakes are registered only after the clearing loop, so they replace whatever a
            // previous run left.
            Worker = new SyncProcessHelper();
            Dialogs = new FakeDialogDisplayer();
            ObjectFactory.RegisterInstance<ProcessHelper>(Worker);
            ObjectFactory.RegisterInstance<IDialogDisplayer>(Dialogs);
            // PD is the default type; a test needing another type switches it itself, and the next
            // constructor sets PD again.
            WorklistProgram.SetProductType(ProductType.PD);
            // The old path is saved for Dispose. The new GUID-named directory under the temp path
            // is not created here, so it exists only if the code under test writes to it.
            _oldProductInfoFolder = DirectoryHelper.PRODUCT_INFO_FOLDER;
            _productInfoFolder = Path.Combine(Path.GetTempPath(), "wltest-" + Guid.NewGuid().ToString("N"));
            DirectoryHelper.PRODUCT_INFO_FOLDER = _productInfoFolder;
            // User settings go into the same temporary folder, so Dispose deletes them with it.
            UserSettController.I.SettingsFilePath = Path.Combine(_productInfoFolder, "UserSettings.xml");
            // Passing false makes a missing subtree a no-op instead of an error.
            Registry.LocalMachine.DeleteSubKeyTree(RegistryRoot, false);
        }

        internal SyncProcessHelper Worker { get; private set; }

        internal FakeDialogDisplayer Dialogs { get; private set; }

        internal string ProductInfoFolder => _productInfoFolder;

        /// <summary>Writes the product key of the type where the program reads it.</summary>
        internal static void SetRegistryKey(ProductType type, string valueName, string key)
        {
            // The subkey name is the enum member's name, so PD writes under RegistryRoot plus
            // "\PD".
            using (var regKey = Registry.LocalMachine.CreateSubKey(RegistryRoot + @"\" + type))
                regKey.SetValue(valueName, key);
        }

        /// <summary>A licence storage over licences the test gives (real reading logic).</summary>
        internal static FakeStorage UseStorage(params FakeSpec[] licences)
        {
            // The controller sees these licences, in the order given, through
            // FakeStorage.LoadProductSpecifications.
            var storage = new FakeStorage(licences);
            ObjectFactory.RegisterInstance<TrustedStorageAccessor>(storage);
            return storage;
        }

        public virtual void Dispose()
        {
            // Restores the registrations, the folder path and the registry subtree, then deletes
            // the temp folder with its contents. The product type is not restored here but reset
            // by the next constructor.
            foreach (var type in Registered)
                ObjectFactory.UnregisterInstance(type);
            DirectoryHelper.PRODUCT_INFO_FOLDER = _oldProductInfoFolder;
            Registry.LocalMachine.DeleteSubKeyTree(RegistryRoot, false);
            if (Directory.Exists(_productInfoFolder))
                Directory.Delete(_productInfoFolder, true);
        }
    }

    /// <summary>Runs background work at once; the elevated start returns the given code.</summary>
    internal class SyncProcessHelper : ProcessHelper
    {
        /// <summary>
        /// Defaults to 1; a test sets it to choose the exit code StartElevated reports.
        /// </summary>
        public int ElevatedExitCode { get; set; } = 1;

        /// <summary>
        /// Each argument string passed to StartElevated, in call order.
        /// </summary>
        public List<string> ElevatedArguments { get; } = new List<string>();

        /// <summary>
        /// Runs doWork on the calling thread, then always calls workerCompleted. An exception is
        /// passed as the completion error instead of being thrown, with a null result and cancelled
        /// set to false.
        /// </summary>
        public override void StartActionInBackgroundWorker(DoWorkEventHandler doWork, RunWorkerCompletedEventHandler workerCompleted)
        {
            Exception error = null;
            try
            {
                doWork(this, new DoWorkEventArgs(null));
            }
            catch (Exception ex)
            {
                error = ex;
            }
            workerCompleted(this, new RunWorkerCompletedEventArgs(null, error, false));
        }

        public override int StartElevated(string appName, string appDirectory, string args, int timeout)
        {
            ElevatedArguments.Add(args);
            return ElevatedExitCode;
        }
    }

    /// <summary>Records the dialogs shown; the answer per view model type is configurable.</summary>
    internal class FakeDialogDisplayer : IDialogDisplayer
    {
        public List<object> Shown { get; } = new List<object>();

        /// <summary>
        /// Defaults to null for every view model; a test replaces it to answer per view model.
        /// </summary>
        public Func<object, bool?> Answer { get; set; } = vm => null;

        public bool? ShowDialog<TWnd>(object viewModel)
        {
            // The window type is ignored, so both overloads record and answer the same way.
            return ShowDialog(viewModel);
        }

        public bool? ShowDialog(object viewModel)
        {
            Shown.Add(viewModel);
            return Answer(viewModel);
        }
    }

    /// <summary>A licence of the trusted storage with the given fields.</summary>
    internal class FakeSpec : ProductLicenseSpecification
    {
        public FakeSpec(string featureLines, FulfillmentTypes type, DateTime expiration, TrustFlags flags = TrustFlags.FullyTrusted)
            : base(null, IntPtr.Zero)
        {
            FeatureLines = featureLines;
            Type = type;
            Expiration = expiration;
            Flags = flags;
        }

        public string FeatureLines { get; }
        public FulfillmentTypes Type { get; }
        public DateTime Expiration { get; }
        public TrustFlags Flags { get; }

        public override string GetFeatureLines() => FeatureLines;
        public override TrustFlags GetTrustFlags() => Flags;
        public override FulfillmentTypes GetFulfillmentType() => Type;
        public override DateTime GetExpirationDate() => Expiration;
        /// <summary>
        /// Every FakeSpec reports the same fulfilment id and is never disabled.
        /// </summary>
        public override string GetFulfillmentId() => "FID-1";
        public override bool IsDisabled() => false;
    }

    /// <summary>The trusted storage holding the test's licences.</summary>
    internal class FakeStorage : TrustedStorageAccessor
    {
        private readonly FakeSpec[] _licences;

        public FakeStorage(FakeSpec[] licences) : base(null)
        {
            // The base gets null, so the overridden loader is the only source of licences.
            _licences = licences;
        }

        protected override List<ProductLicenseSpecification> LoadProductSpecifications()
        {
            // Copies the array into a new list on each call, so a caller changing the list leaves
            // the test's licences intact.
            return new List<ProductLicenseSpecification>(_licences);
        }
    }
}
