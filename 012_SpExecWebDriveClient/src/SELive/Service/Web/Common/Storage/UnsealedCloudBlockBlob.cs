/*
 * Wraps an Azure Storage CloudBlockBlob so its streams are opened through virtual methods, which a
 * subclass can replace. Writes can set the block size per call, and reads always use a 1 MB
 * minimum read size.
 */
using System.IO;

using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;

namespace SELive.Service.Web.Common.Storage
{
    public class UnsealedCloudBlockBlob
    {
        /// <summary>
        /// 1024 * 1024 gives 1048576 bytes as the smallest read request.
        /// </summary>
        private const int DefaultStreamMinimumReadSizeInBytes = 1024 * 1024;

        private CloudBlockBlob _blob;

        public UnsealedCloudBlockBlob(CloudBlockBlob blob)
        {
            _blob = blob;
        }

        public virtual Stream OpenWrite(AccessCondition accessCondition = null, BlobRequestOptions options = null, OperationContext operationContext = null)
        {
            return _blob.OpenWrite(accessCondition, options, operationContext);
        }

        public virtual Stream OpenWrite(int streamWriteSizeInBytes, AccessCondition accessCondition = null, BlobRequestOptions options = null, OperationContext operationContext = null)
        {
            // The size is set on the wrapped blob, so later writes through the other overload keep
            // it too.
            _blob.StreamWriteSizeInBytes = streamWriteSizeInBytes;
            return _blob.OpenWrite(accessCondition, options, operationContext);
        }

        public virtual Stream OpenRead(AccessCondition accessCondition = null, BlobRequestOptions options = null, OperationContext operationContext = null)
        {
            _blob.StreamMinimumReadSizeInBytes = DefaultStreamMinimumReadSizeInBytes;
            return _blob.OpenRead(accessCondition, options, operationContext);
        }
    }
}
