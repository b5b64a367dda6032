using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Win32;
using SELiveServer;
using SpExec.WebDrive.Client.Broker;
using SpExec.WebDrive.Client.Controllers;
using SpExec.WebDrive.Client.Interfaces;
using SpExec.WebDrive.Client.ViewModels.MultipleDictationOperations;
using SpExec.WebDrive.Client.WebDriveServer;
using SpExec.WebDrive.Examples;
using SpExec.WebDrive.LocalCache;
using SpExec.WebDrive.LocalCache.Interfaces;
using SpExec.WebDrive.LocalCache.Repositories;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Enums;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;

// The client finds its collaborators through the process-wide ObjectFactory.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpExec.WebDrive.Client.Tests
{
    /// <summary>
    /// One client against the stand-in service registered in-process (as AzureController allows),
    /// with blobs in azurite on 127.0.0.1:10000 and the local cache in a temporary folder.
    /// </summary>
    public abstract class ClientTestBase : IDisposable
    {
        public const string BlobPassword = "0123456789abcdef0123456789ABCDEF";
        public const int BrokerPort = 18731;

        protected readonly string Root;
        protected readonly ServerState State;
        protected readonly BlobStore Blobs;
        protected readonly FakeView View;
        protected string InboxPath;

        static ClientTestBase()
        {
            // Read once by AzureController's static constructor: the broker and the blob store on this machine.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(AzureController.WEBDRIVE_URL_REGKEY))
            {
                key.SetValue("SpeechDriveBrokerURL", "http://127.0.0.1:" + BrokerPort);
                key.SetValue("SpeechDriveBlobURLFormat", SELiveServer.Program.DefaultBlobEndpoint);
            }
        }

        protected ClientTestBase()
        {
            // Mono's WCF client leaves an ambient transaction on the thread that opened a channel.
            System.Transactions.Transaction.Current = null;
            Root = Path.Combine(Path.GetTempPath(), "wdc-tests-" + Guid.NewGuid().ToString("N"));
            State = SELiveServer.Program.CreateDemoState("http://127.0.0.1:" + BrokerPort + "/regional");
            Blobs = new BlobStore(SELiveServer.Program.DefaultAccount, SELiveServer.Program.DefaultKey, SELiveServer.Program.DefaultBlobEndpoint);
            View = new FakeView();
            StartClient("A");
        }

        protected static Guid Inbox
        {
            get { return SELiveServer.Program.DemoInbox; }
        }

        /// <summary>Starts a client with its own cache, as the worklist does when the drive starts.</summary>
        protected void StartClient(string name)
        {
            string root = Path.Combine(Root, name);
            ObjectFactory.RegisterInstance<LocalCacheFolderPathProvider>(new RootedPathProvider(root));
            var repository = new LocalCacheRepository();
            repository.Initialize();
            ObjectFactory.RegisterInstance<ILocalCacheRepository>(repository);
            ObjectFactory.RegisterInstance(new ConnectionManager());
            ObjectFactory.RegisterInstance<SELiveService>(new SELiveServiceStandIn(State, Blobs, new UserAccount(View.SubscriptionId, View.UserName, Zentevik.GALNENIA.SpeechExec.Common.Utility.Encryption.I.EncryptString(SELiveServer.Program.DemoPassword), UserRole.Author)));
            ObjectFactory.RegisterInstance<ISELiveBroker>(new SELiveBrokerStandIn(State));
            ObjectFactory.RegisterInstance(new AzureController(null, null, View.SubscriptionId));
            InboxPath = ObjectFactory.GetInstance<LocalCacheFolderPathProvider>().GetLocalCacheDictationsFolderForSubscriptionIDFolderId(View.SubscriptionId, Inbox);
            Directory.CreateDirectory(InboxPath);
        }

        protected void StopClient()
        {
            var repository = ObjectFactory.GetInstance<ILocalCacheRepository>();
            ObjectFactory.UnregisterInstance(typeof(ILocalCacheRepository));
            ((IDisposable)repository).Dispose();
            foreach (Type type in new[] { typeof(LocalCacheFolderPathProvider), typeof(ConnectionManager), typeof(SELiveService), typeof(ISELiveBroker), typeof(AzureController), typeof(MainController), typeof(Helpers.LocalCacheHelper), typeof(WebDriveUtility) })
            {
                ObjectFactory.UnregisterInstance(type);
            }
        }

        /// <summary>Writes a dictation (audio and XML) into the inbox of the current client.</summary>
        protected string WriteDictation(string name, int audioLength = 1000, string state = "Dictated")
        {
            string audio = Path.Combine(InboxPath, name);
            File.WriteAllBytes(audio, Enumerable.Range(0, audioLength).Select(i => (byte)(i * 31 + name.Length)).ToArray());
            TestDictationProperty.Write(audio + ".xml", state, "");
            return audio;
        }

        /// <summary>Writes a dictation and copies it into the drive.</summary>
        protected string UploadNewDictation(string name, int audioLength = 1000, string state = "Dictated")
        {
            string audio = WriteDictation(name, audioLength, state);
            Assert.True(new CopyDictationVM(View).DoCopy(audio, false), View.Errors);
            return audio;
        }

        /// <summary>What the host's upload queue worker does for a queued dictation.</summary>
        protected void PushQueued(string audio)
        {
            Guid dictationId = State.Files.Single(f => f.Name == Path.GetFileName(audio) + ".xml").DictationId;
            Assert.True(new Helpers.SynchronizationHelper().SynchronizeDictationFromUploadQueue(dictationId, View), View.Errors);
        }

        protected string[] ServerFileNames()
        {
            return State.Files.Select(f => f.Name).OrderBy(n => n).ToArray();
        }

        protected ILocalCacheRepository Repository
        {
            get { return ObjectFactory.GetInstance<ILocalCacheRepository>(); }
        }

        public virtual void Dispose()
        {
            StopClient();
            try
            {
                Directory.Delete(Root, true);
            }
            catch (IOException)
            {
            }
        }
    }

    /// <summary>
    /// Dictation properties kept in the dictation's XML file
    /// (NewDataSet/DictationProperties(PropertyIdentifier, PropertyValue)).
    /// </summary>
    public class TestDictationProperty : IDictationProperty
    {
        public TestDictationProperty(string audioFileName)
        {
            DictationFileName = audioFileName;
            XMLFileName = audioFileName + ".xml";
            XDocument doc = XDocument.Load(XMLFileName);
            State = (enDictationState)Enum.Parse(typeof(enDictationState), Get(doc, "State") ?? "Dictated");
            MainDocumentFileName = Get(doc, "MainDocumentFileName") ?? "";
        }

        public string DictationFileName { get; private set; }
        public string XMLFileName { get; private set; }
        public string MainDocumentFileName { get; set; }
        public enDictationState State { get; set; }

        public void SaveDictationProperties()
        {
            Write(XMLFileName, State.ToString(), MainDocumentFileName);
        }

        public void SaveDictationProperties(enPropertySaveMode saveMode)
        {
            SaveDictationProperties();
        }

        public static void Write(string xmlFile, string state, string mainDocument)
        {
            new XDocument(new XElement("NewDataSet",
                Property("State", state), Property("MainDocumentFileName", mainDocument))).Save(xmlFile);
        }

        private static XElement Property(string id, string value)
        {
            return new XElement("DictationProperties", new XElement("PropertyIdentifier", id), new XElement("PropertyValue", value));
        }

        private static string Get(XDocument doc, string id)
        {
            return doc.Root.Elements("DictationProperties").Where(e => (string)e.Element("PropertyIdentifier") == id).Select(e => (string)e.Element("PropertyValue")).FirstOrDefault();
        }
    }

    /// <summary>
    /// The caller's side of every operation: records what the client shows and asks.
    /// </summary>
    public class FakeView : IRefreshFolderView, IRecordOrTranscribeDictationView, IEditDictationPropertiesView, IDeleteDictationView, IChangeDictationStateView, IAttachDetachDocumentView
    {
        public readonly List<string> Progress = new List<string>();
        public readonly List<string> ErrorDialogs = new List<string>();
        public readonly List<Exception> Exceptions = new List<Exception>();
        public readonly List<string> Calls = new List<string>();
        private readonly EventManager _eventManager = new EventManager();

        public int SubscriptionId { get { return SELiveServer.Program.DemoSubscriptionId; } }
        public string UserName { get { return SELiveServer.Program.DemoUser; } }
        public string BlobPassword { get { return ClientTestBase.BlobPassword; } }
        public string DictationFileSpec { get; set; }
        public bool IsProgressAborted { get; set; }
        public bool ExcludeBackgroundProcessedItems { get { return false; } }
        public bool IsSRQueueRunning { get { return false; } }
        public EventManager EventManager { get { return _eventManager; } }
        public bool SimplePlayerRequested { get; set; }
        public bool IsCheckOutStopped { get; set; }
        public string[] OpenedDictations { get; set; }

        /// <summary>The document AttachDocument attaches (a file name beside the dictation).</summary>
        public string DocumentToAttach;

        public string Errors
        {
            get { return string.Join(" | ", ErrorDialogs.Concat(Exceptions.Select(e => e.ToString()))); }
        }

        public void UpdateProgressText(string text) { Progress.Add(text); }
        public void UpdateProgressPercent(int percent) { }
        public void ShowErrorDialog(string message) { ErrorDialogs.Add(message); }
        public void HandleExceptions(Exception ex) { Exceptions.Add(ex); }
        public void SetDictationFileSpec(string dictationFileSpec) { Calls.Add("SetDictationFileSpec " + Path.GetFileName(dictationFileSpec)); DictationFileSpec = dictationFileSpec; }

        public IDictationProperty GetDictationPropertyObject(string dictationFilePath)
        {
            return new TestDictationProperty(dictationFilePath.EndsWith(".xml") ? dictationFilePath.Substring(0, dictationFilePath.Length - 4) : dictationFilePath);
        }

        public IDictationProperty CreateWebDriveDictationFromXml(string xmlFilePath)
        {
            return WebDriveDictationProperty.CreateFromXml(xmlFilePath);
        }

        public IDictationProperty GetDictationPropertyObjectWithoutCaching(string dictationFilePath)
        {
            return GetDictationPropertyObject(dictationFilePath);
        }

        public string[] GetXmlFilesInFolder(string localFolderPath)
        {
            return Directory.Exists(localFolderPath) ? Directory.GetFiles(localFolderPath, "*.xml", SearchOption.AllDirectories) : new string[0];
        }

        public void RenameDictation(string dictationFilePath, string newDictationFilePath)
        {
            Calls.Add("RenameDictation " + Path.GetFileName(newDictationFilePath));
            File.Move(dictationFilePath, newDictationFilePath);
            File.Move(dictationFilePath + ".xml", newDictationFilePath + ".xml");
        }

        public void DeleteDictationEntryFromFolder(string dictationFilePath) { Calls.Add("DeleteDictationEntryFromFolder " + Path.GetFileName(dictationFilePath)); }
        public void InterruptBackgroundSynchronizationAndWaitForExitIfRunning() { }
        public void ClearAttachedDocument(string dictationFilePath) { Calls.Add("ClearAttachedDocument"); }
        public void DeleteNonProxySettingsAndRestartUploadQueue() { Calls.Add("DeleteNonProxySettingsAndRestartUploadQueue"); }
        public void ExportDictationLocally() { Calls.Add("ExportDictationLocally"); }
        public void SwitchOffWebDrive() { Calls.Add("SwitchOffWebDrive"); }
        public void SetDictationPropertiesReadOnly() { Calls.Add("SetDictationPropertiesReadOnly"); }

        public DequeueForDeleteResult DequeueDictation(string dictationFilePath) { return DequeueForDeleteResult.NotQueued; }

        public void DeleteDictation(string dictationFilePath)
        {
            Calls.Add("DeleteDictation " + Path.GetFileName(dictationFilePath));
            File.Delete(dictationFilePath);
            File.Delete(dictationFilePath + ".xml");
        }

        public void SetDictationState(string dictationFilePath)
        {
            Calls.Add("SetDictationState " + Path.GetFileName(dictationFilePath));
            var property = GetDictationPropertyObject(dictationFilePath);
            property.State = enDictationState.Transcribed;
            property.SaveDictationProperties();
        }

        public bool AttachDocument(string dictationFilePath)
        {
            Calls.Add("AttachDocument");
            var property = GetDictationPropertyObject(dictationFilePath);
            File.WriteAllText(Path.Combine(Path.GetDirectoryName(dictationFilePath), DocumentToAttach), "the letter");
            property.MainDocumentFileName = DocumentToAttach;
            property.SaveDictationProperties();
            return true;
        }

        public void DetachDocument(string dictationFilePath)
        {
            Calls.Add("DetachDocument");
            var property = GetDictationPropertyObject(dictationFilePath);
            File.Delete(Path.Combine(Path.GetDirectoryName(dictationFilePath), property.MainDocumentFileName));
            property.MainDocumentFileName = "";
            property.SaveDictationProperties();
        }
    }
}
