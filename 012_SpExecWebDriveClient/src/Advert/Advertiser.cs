/*
 * Keeps the advert images shown in the application's screens. It fetches an advert descriptor XML
 * in the background, downloads the images it lists into a per-application cache folder, and serves
 * them per placement in rotation. StartDownload chains DownloadAdvertXml, ProcessAdvertXml and
 * CompareAdvertXmls as tasks. CompareAdvertXmls fills the adverts dictionary that
 * GetCurrentAdImage reads, while OpenAdUrl launches an ad's link or a placement default. The saved
 * copy of the previous descriptor tells which cached images can be reused and which are obsolete
 * and deleted.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Linq;

using Microsoft.Win32;

using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;
using SpExec.Common.Environment;

namespace SpExec.WebDrive.Client.Advert
{    
    public class Advertiser
    {
        #region Constants
        /// <summary>
        /// Public interval, in seconds, for switching images; nothing in this class reads it.
        /// </summary>
        public const int AdvertImageSwitchIntervalSeconds = 5;

        /// <summary>
        /// registry key name to override default advert xml URL
        /// </summary>
        private const string AdvertXmlUrlOverrideRegistryValueKey = "AdDownloadURL";
        /// <summary>
        /// Used when the registry holds no string override for the descriptor location.
        /// </summary>
        internal const string AdvertXmlUrlDefault = @"http://ads.product.example/seads/SEAds.seadxml";
        private const string AdvertXmlFileName = @"SEAds.seadxml";
        private const string AdvertImageFileExtension = @".cache";

        /// <summary>
        /// Converted to milliseconds for WebRequest.Timeout, so 20 becomes 20000.
        /// </summary>
        private const int AdvertXmlDownloadTimeoutSeconds = 20;

        private const string DefaultAdUrl_NewUserWizard = @"http://www.product.example/discover";
        private const string DefaultAdUrl_SpeechLiveSettings = @"http://www.product.example/discover";
        private const string DefaultAdUrl_ChangeSpeechLiveUser = @"http://www.product.example/discover";
        #endregion

        #region Fields
        /// <summary>
        /// Cache folder for one application type: the local application data folder, a product
        /// subfolder, the SEAdAppType name and Ads. Every image path is checked to stay inside it.
        /// </summary>
        private readonly string LocalStorage;
        /// <summary>
        /// Descriptor saved after each successful processing run and read back on the next run to
        /// find reusable images.
        /// </summary>
        private readonly string LocalAdvertXmlFilePath;
        private readonly string AdvertXmlUrl;
        private readonly SEAdAppType CurrentAppType;
        private readonly string CurrentAppVersion;

        private ManualResetEvent processingFinished;
        /// <summary>
        /// Ready images per placement. The background processing task writes it while callers of
        /// GetCurrentAdImage may read it.
        /// </summary>
        private ConcurrentDictionary<SEADPlacementType, SEAdItem[]> adverts;
        /// <summary>
        /// Index of the last image handed out for each placement; a missing entry means none has
        /// been handed out yet.
        /// </summary>
        private Dictionary<SEADPlacementType, int> currentAdIndexes;
        #endregion

        #region Properties
        public string Language { get; private set; }
        #endregion

        #region Singleton
        private static Lazy<Advertiser> _instance = new Lazy<Advertiser>(() =>
        {
            return new Advertiser();
        });

        /// <summary>
        /// An instance registered in ObjectFactory takes precedence over the lazily created
        /// default, so a substitute can be injected.
        /// </summary>
        public static Advertiser I
        {
            get
            {
                if (ObjectFactory.ContainsInstance<Advertiser>())
                {
                    return ObjectFactory.GetInstance<Advertiser>();
                }
                else
                {
                    return _instance.Value;
                }
            }
        }
        #endregion

        #region Constructor
        internal Advertiser()
        {
            Trace.LogEnter("Advertiser", "Advertiser");

            // Node and Start levels each map to a dictation or transcription type by role, and any
            // other level uses Other. The type also names the cache subfolder.
            if (ApplicationInfo.I.Level == ApplicationLevel.Node)
            {
                CurrentAppType = ApplicationInfo.I.Role == Role.Dictation ? SEAdAppType.NodeDictationPlus : SEAdAppType.NodeTranscription;
            }
            else if (ApplicationInfo.I.Level == ApplicationLevel.Start)
            {
                CurrentAppType = ApplicationInfo.I.Role == Role.Dictation ? SEAdAppType.StartDictationPlus : SEAdAppType.StartTranscription;
            }
            else
            {
                CurrentAppType = SEAdAppType.Other;
            }

            // Version string of the executing assembly, compared with each ad's AppVersion when
            // filtering.
            CurrentAppVersion = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();

            // DoNotVerify returns the path even if the folder does not exist yet; AdvertDownloader
            // creates the directory when it saves an image.
            string localAppDataFolder = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData, System.Environment.SpecialFolderOption.DoNotVerify), @"Zentevik Speech\SpeechExec");
            LocalStorage = Path.Combine(localAppDataFolder, CurrentAppType.ToString(), "Ads");
            LocalAdvertXmlFilePath = Path.Combine(LocalStorage, AdvertXmlFileName);
            AdvertXmlUrl = GetAdvertXmlUrlFromRegistry() ?? AdvertXmlUrlDefault;
            adverts = new ConcurrentDictionary<SEADPlacementType, SEAdItem[]>();
            currentAdIndexes = new Dictionary<SEADPlacementType, int>();
            processingFinished = new ManualResetEvent(false);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns at once. Images appear in adverts as each one becomes ready on the background
        /// task.
        /// </summary>
        public void StartDownload(string language)
        {
            Trace.LogEnter("Advertiser", "StartDownload", "{0}", language);
            // Stored before the task starts because CompareAdvertXmls filters ads by this
            // language.
            Language = language;

            TaskHelper taskHelper = ObjectFactory.GetInstance<TaskHelper>();

            Task<string> downloadTask = taskHelper.CreateNewTask(DownloadAdvertXml);

            // Handle returning true marks every inner exception as dealt with, so a failed
            // download is only logged and the processing step never runs.
            taskHelper.ContinueWith(downloadTask, t =>
            {
                if (t.IsFaulted)
                {
                    t.Exception.Handle(ex =>
                    {
                        Trace.Log("Error occurred while downloading advertisement xml from: " + AdvertXmlUrl + " " + ex.Message);
                        Trace.LogDebug("Error occurred while downloading advertisement xml from: ", ex);
                        return true;
                    });
                }
            }, TaskContinuationOptions.OnlyOnFaulted);

            // Runs only when the download finished without error, so downloadTask.Result inside
            // ProcessAdvertXml holds the temp file path instead of throwing.
            Task<string> processTask = taskHelper.ContinueWith(downloadTask, ProcessAdvertXml, TaskContinuationOptions.OnlyOnRanToCompletion);

            taskHelper.ContinueWith(processTask, t =>
            {
                if (t.IsFaulted)
                {
                    t.Exception.Handle(ex =>
                    {
                        Trace.LogError("Error occured while processing advertisement xml from: " + AdvertXmlUrl, ex);
                        return true;
                    });
                }
            }, TaskContinuationOptions.OnlyOnFaulted);

            // Started only after all continuations are attached.
            taskHelper.StartTask(downloadTask);
        }

        /// <summary>
        /// Rotates through a placement's images: each call returns the next one and wraps to the
        /// first after the last. Example with three images: calls return items 0, 1 and 2, then 0
        /// with the index reset to 0, then 1. Returns null for a placement with no entry or an
        /// empty array.
        /// </summary>
        public virtual AdImage GetCurrentAdImage(SEADPlacementType placement)
        {
            Trace.LogEnter("Advertiser", "GetCurrentAdImage", "{0}", placement);
            SEAdItem[] items;
            if (adverts.TryGetValue(placement, out items))
            {
                int index;
                if (!currentAdIndexes.TryGetValue(placement, out index))
                {
                    index = -1;
                }

                // True while index + 1 is still a valid position in items.
                if (items.Length > (index + 1))
                {
                    currentAdIndexes[placement] = ++index;
                    return new AdImage(GetAdItemLocalPath(items[index]), items[index].OpenAdUrl);
                }
                else
                {
                    currentAdIndexes[placement] = 0;

                    // return first ad after last one      
                    return items.Length > 0 ? new AdImage(GetAdItemLocalPath(items[0]), items[0].OpenAdUrl) : null;
                }
            }
            return null;
        }

        /// <summary>
        /// Opens the ad's own link, or the placement default when the image is null or has no link.
        /// Only absolute http or https addresses reach ProcessHelper; anything else is ignored
        /// without notice.
        /// </summary>
        public virtual void OpenAdUrl(AdImage adImage, SEADPlacementType placement)
        {
            Trace.LogEnter("Advertiser", "OpenAdUrl", "placement = {0}", placement);
            string adUrl = null;

            if (adImage != null && !string.IsNullOrEmpty(adImage.Url))
            {
                adUrl = adImage.Url;
            }
            else
            {
                adUrl = GetDefaultAdUrl(placement);
            }
            Uri adUri;
            // adUrl is null when the placement has no default.
            if (adUrl != null && Uri.TryCreate(adUrl, UriKind.Absolute, out adUri) &&
                (adUri.Scheme == Uri.UriSchemeHttp || adUri.Scheme == Uri.UriSchemeHttps))
            {
                ObjectFactory.GetInstance<ProcessHelper>().Start(adUrl);
            }
        }

        /// <summary>
        /// Only three placements have a default. Others return null, which OpenAdUrl treats as
        /// nothing to open.
        /// </summary>
        public virtual string GetDefaultAdUrl(SEADPlacementType placement)
        {
            Trace.LogEnter("Advertiser", "GetDefaultAdUrl", "{0}", placement);
            switch (placement)
            {
                case SEADPlacementType.NewUserWizard:
                    return DefaultAdUrl_NewUserWizard;
                case SEADPlacementType.SpeechLiveSettings:
                    return DefaultAdUrl_SpeechLiveSettings;
                case SEADPlacementType.SpeechLiveChangeUser:
                    return DefaultAdUrl_ChangeSpeechLiveUser;
                default:
                    return null;
            }
        }
        #endregion

        #region Helper Methods
        /// <summary>
        /// Fetches the descriptor into a new temporary file and returns its path. Network or
        /// timeout errors propagate to the task, where the faulted continuation logs them.
        /// </summary>
        internal string DownloadAdvertXml()
        {
            Trace.LogEnter("Advertiser", "DownloadAdvertXml");
            IOOperation io = ObjectFactory.GetInstance<IOOperation>();
            string localTempFile = io.GetNewTempFilePath() + ".seadxml";
            // A WebRequest registered in ObjectFactory replaces the real request; otherwise one is
            // created for AdvertXmlUrl.
            WebRequest request = ObjectFactory.ContainsInstance<WebRequest>() ? ObjectFactory.GetInstance<WebRequest>() : WebRequest.Create(AdvertXmlUrl);
            request.Timeout = AdvertXmlDownloadTimeoutSeconds * 1000;
            using (WebResponse response = request.GetResponse())
            {
                using(Stream responseStream = response.GetResponseStream())
                {
                    // The whole response is read as text and written out as UTF-8 for
                    // DeserializeFromFile to read.
                    string responseString = io.ReadStreamAll(responseStream);
                    io.WriteAllText(localTempFile, responseString, System.Text.Encoding.UTF8);
                }
            }
            return localTempFile;
        }

        /// <summary>
        /// Loads the cached descriptor and the downloaded one, reconciles images through
        /// CompareAdvertXmls, then saves the new descriptor as the cache. DeserializeFromFile
        /// swallows its errors, so a missing or unreadable cached file leaves localAdList empty and
        /// every image is downloaded.
        /// </summary>
        internal string ProcessAdvertXml(Task<string> downloadTask)
        {
            Trace.LogEnter("Advertiser", "ProcessAdvertXml", "{0}", downloadTask.Result);
            try
            {
                SEAdList localAdList = ObjectFactory.GetInstance<SEAdList>();
                localAdList.DeserializeFromFile(LocalAdvertXmlFilePath);

                SEAdList newAdList = ObjectFactory.GetInstance<SEAdList>();
                newAdList.DeserializeFromFile(downloadTask.Result);

                CompareAdvertXmls(localAdList, newAdList);

                // Saved only after images are reconciled, so an exception in CompareAdvertXmls
                // leaves the previous descriptor in place.
                newAdList.SerializeToFile(LocalAdvertXmlFilePath);

                return downloadTask.Result;
            }
            finally
            {
                // The temp file is removed whether processing succeeded or threw.
                ObjectFactory.GetInstance<IOOperation>().DeleteFile(downloadTask.Result, false);
            }
        }

        /// <summary>
        /// Builds the ready ad set from the new descriptor. It reuses cached images listed in the
        /// old one, downloads the rest, and deletes cached images the new descriptor no longer
        /// claims.
        /// </summary>
        internal virtual void CompareAdvertXmls(SEAdList localAdList, SEAdList newAdList)
        {
            Trace.LogEnter("Advertiser", "CompareAdvertXmls");
            var localAds = localAdList.GetAdItems(CurrentAppType, CurrentAppVersion, Language);
            var newAds = newAdList.GetAdItems(CurrentAppType, CurrentAppVersion, Language);

            Dictionary<string, string> localIdToPathMap = new Dictionary<string, string>(); // ad item Id and cache path pairs
            foreach (SEAdItem[] items in localAds.Values) // add all local ads to dictionary for faster checking later
            {
                foreach (SEAdItem item in items)
                {
                    string localItemPath = GetAdItemLocalPath(item);
                    // Ids whose path leaves the cache folder are not mapped, so they are neither
                    // reused nor deleted.
                    if (IsInLocalStorage(localItemPath))
                    {
                        localIdToPathMap[item.Id] = localItemPath;
                    }
                }
            }

            IOOperation io = ObjectFactory.GetInstance<IOOperation>();
            // With no matching ads no downloader is created, and the loop below deletes every
            // mapped cached image.
            if (newAds.Count > 0)
            {
                // MaxImageSize from the new descriptor becomes the byte limit; 0 disables it.
                using(AdvertDownloader downloader = ObjectFactory.GetInstance<AdvertDownloader>(false, newAdList.MaxImageSize))
                {
                    foreach (var placementAdItems in newAds)
                    {
                        List<SEAdItem> toBeReadyAds = new List<SEAdItem>();
                        foreach (SEAdItem item in placementAdItems.Value)
                        {
                            bool needDownload = true;
                            string localItemPath = GetAdItemLocalPath(item);
                            if (!IsInLocalStorage(localItemPath))
                            {
                                Trace.LogWarning("Advertisement item ignored, its cache path is outside the local storage: " + item.Id);
                                continue;
                            }
                            // Remove both checks the id and claims it, so a reused image is not
                            // deleted as obsolete below. If the file has vanished, it is
                            // downloaded again to the same path.
                            if (localIdToPathMap.Remove(item.Id) &&
                                io.FileExists(localItemPath))  // item exists locally, so just move it to the new downloaded ad list
                            {
                                needDownload = false;
                                toBeReadyAds.Add(item);
                                // adverts is replaced after each ready item, so GetCurrentAdImage
                                // sees a placement's images grow while downloads continue.
                                adverts[placementAdItems.Key] = toBeReadyAds.ToArray();
                            }
                            if (needDownload) // item does not exist locally, so download it
                            {
                                // A failed or oversized download is skipped, and the remaining
                                // items still proceed.
                                if (downloader.Download(item, localItemPath))
                                {
                                    toBeReadyAds.Add(item);
                                    adverts[placementAdItems.Key] = toBeReadyAds.ToArray();
                                }
                            }
                        }
                    }
                }
            }
            // remove obsolete ads
            foreach (string path in localIdToPathMap.Values)
            {
                // Entries still in the map were not claimed by the new descriptor, so their cached
                // files are deleted.
                io.DeleteFile(path, false);
            }
        }

        /// <summary>
        /// The cache file name is the item Id plus .cache; for Id a1 the path is
        /// LocalStorage\a1.cache.
        /// </summary>
        private string GetAdItemLocalPath(SEAdItem adItem)
        {
            Trace.LogEnter("Advertiser", "GetAdItemLocalPath", "{0}", adItem.ContentDownloadUrl);
            return Path.Combine(LocalStorage, adItem.Id + AdvertImageFileExtension);
        }

        private bool IsInLocalStorage(string path)
        {
            // Both sides are made absolute and the base gets exactly one trailing separator.
            // Without it, a sibling folder such as Ads2 would pass the prefix test, and any ..
            // segments are resolved before comparing. Example: LocalStorage\..\x.cache resolves
            // outside LocalStorage and returns false.
            string basePath = Path.GetFullPath(LocalStorage).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return Path.GetFullPath(path).StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Any exception or non-string value yields null, and the constructor then falls back to
        /// AdvertXmlUrlDefault.
        /// </summary>
        protected virtual string GetAdvertXmlUrlFromRegistry()
        {
            Trace.LogEnter("Advertiser", "GetAdvertXmlUrlFromRegistry");
            try
            {
                return CommonRegistrySettings.CommonInstance.GetRegValue(Registry.LocalMachine, AdvertXmlUrlOverrideRegistryValueKey) as string;
            }
            catch
            {
                return null;
            }
        }
        #endregion
    }
}
