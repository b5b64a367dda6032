// Stands in for the service's storage account: blobs live in azurite (a local blob store), and
// the service hands out shared access signatures for them.
using System;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Auth;
using Microsoft.WindowsAzure.Storage.Blob;
using SpExec.WebDrive.Client.WebDriveServer;

namespace SELiveServer
{
    /// <summary>
    /// Issues upload and download tokens for blobs of the blob store.
    /// </summary>
    public class BlobStore
    {
        private readonly CloudBlobClient _client;

        /// <param name="accountName">The storage account name.</param>
        /// <param name="accountKey">The account's key (base64).</param>
        /// <param name="endpointFormat">The blob address of an account, {0} being its name, e.g. http://127.0.0.1:10000/{0}.</param>
        public BlobStore(string accountName, string accountKey, string endpointFormat)
        {
            AccountName = accountName;
            var account = new CloudStorageAccount(new StorageCredentials(accountName, accountKey), new Uri(string.Format(endpointFormat, accountName)), null, null, null);
            _client = account.CreateCloudBlobClient();
            TokenLifetime = TimeSpan.FromMinutes(30);
        }

        public string AccountName { get; private set; }

        /// <summary>How long a token is valid.</summary>
        public TimeSpan TokenLifetime { get; set; }

        /// <summary>A new, unused blob path "container/blob" in the subscription's container.</summary>
        public string NewBlobPath(int subscriptionId)
        {
            var container = _client.GetContainerReference("subscription-" + subscriptionId);
            container.CreateIfNotExists();
            return container.Name + "/" + Guid.NewGuid().ToString("N");
        }

        /// <summary>A token to write the blob.</summary>
        public FileTransferToken UploadToken(string blobPath)
        {
            return Token(blobPath, SharedAccessBlobPermissions.Write | SharedAccessBlobPermissions.Create | SharedAccessBlobPermissions.Read);
        }

        /// <summary>A token to read the blob.</summary>
        public FileTransferToken DownloadToken(string blobPath)
        {
            return Token(blobPath, SharedAccessBlobPermissions.Read);
        }

        /// <summary>True when the blob was written.</summary>
        public bool Exists(string blobPath)
        {
            return Blob(blobPath).Exists();
        }

        private CloudBlockBlob Blob(string blobPath)
        {
            int separator = blobPath.IndexOf('/');
            return _client.GetContainerReference(blobPath.Substring(0, separator)).GetBlockBlobReference(blobPath.Substring(separator + 1));
        }

        private FileTransferToken Token(string blobPath, SharedAccessBlobPermissions permissions)
        {
            string sas = Blob(blobPath).GetSharedAccessSignature(new SharedAccessBlobPolicy
            {
                Permissions = permissions,
                SharedAccessStartTime = DateTimeOffset.UtcNow.AddMinutes(-5),
                SharedAccessExpiryTime = DateTimeOffset.UtcNow.Add(TokenLifetime),
            });
            return new FileTransferToken { TransferId = blobPath, AccessSignature = sas, StorageAccount = AccountName, BlobReference = blobPath };
        }
    }
}
