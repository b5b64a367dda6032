/*
 * Downloads one advert file to a local path and blocks until it finishes, turning WebClient's
 * asynchronous file download into a synchronous true/false result. Download stores the target
 * path, starts the transfer and waits on downloadFinished. The progress handler may cancel the
 * transfer once it grows past the size limit. The completion handler records the outcome, deletes
 * any partial file and releases the waiting caller. The path and result live in fields shared with
 * the handlers, so one Download call must finish before the next starts.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Threading;

using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;

namespace SpExec.WebDrive.Client.Advert
{
    internal class AdvertDownloader : IDisposable
    {
        private string localAdItemCache;
        /// <summary>
        /// Byte limit for one file; zero or a negative value turns the size check off.
        /// </summary>
        private int maxDownloadSize;
        private WebClient webClient;

        private AutoResetEvent downloadFinished;
        /// <summary>
        /// Written by the completion handler before downloadFinished is set, then read by Download
        /// after the wait returns.
        /// </summary>
        private bool downloadSucceeded;

        public AdvertDownloader(int maxDownloadSize)
        {
            Trace.LogEnter("AdvertDownloader", "AdvertDownloader", "maxDownloadSize = {0}", maxDownloadSize);
            this.maxDownloadSize = maxDownloadSize;
            downloadFinished = new AutoResetEvent(false);
            InitializeWebClient();
        }

        protected virtual void InitializeWebClient()
        {
            Trace.LogEnter("AdvertDownloader", "InitializeWebClient");
            webClient = new WebClient();
            webClient.DownloadProgressChanged += webClient_DownloadProgressChanged;
            webClient.DownloadFileCompleted += webClient_DownloadFileCompleted;
        }

        public virtual void Dispose()
        {
            Trace.LogEnter("AdvertDownloader", "Dispose");
            webClient.DownloadProgressChanged -= webClient_DownloadProgressChanged;
            webClient.DownloadFileCompleted -= webClient_DownloadFileCompleted;
            webClient.Dispose();
            downloadFinished.Close();
        }

        public virtual bool Download(SEAdItem adItem, string localAdItemCache)
        {
            Trace.LogEnter("AdvertDownloader", "Download", "adItem.ContentDownloadUrl = {0}, localAdItemCache = {1}", adItem.ContentDownloadUrl, localAdItemCache);
            this.localAdItemCache = localAdItemCache;
            ObjectFactory.GetInstance<IOOperation>().CreateDirectory(Path.GetDirectoryName(localAdItemCache));
            webClient.DownloadFileAsync(new Uri(adItem.ContentDownloadUrl), localAdItemCache);
            // Blocks until webClient_DownloadFileCompleted sets the event, whether the transfer
            // succeeded, failed or was cancelled.
            downloadFinished.WaitOne();
            return downloadSucceeded;
        }

        private void webClient_DownloadProgressChanged(object sender, DownloadProgressChangedEventArgs e)
        {
            if (maxDownloadSize > 0)
            {
                // Example: with a limit of 500000, a reported total of 600000 bytes cancels at
                // once. When the server sends no length the total is -1, so only the received
                // count can trip the check.
                if (e.TotalBytesToReceive > maxDownloadSize || e.BytesReceived > maxDownloadSize)
                {
                    webClient.CancelAsync();
                }
            }
        }

        private void webClient_DownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A cancel from the size check arrives here as Cancelled, so an oversized file also
            // counts as failed.
            downloadSucceeded = e.Error == null && !e.Cancelled;
            if (!downloadSucceeded)
            {
                // delete incomplete file
                ObjectFactory.GetInstance<IOOperation>().DeleteFile(localAdItemCache, false);
            }

            downloadFinished.Set();
        }
    }
}
