// Stands in for the data store of the cloud drive service: subscriptions, users, folders and the
// dictation files (name, hierarchy, hash, blob) held in memory.
using System;
using System.Collections.Generic;
using System.Linq;
using SpExec.WebDrive.Client.WebDriveServer;

namespace SELiveServer
{
    /// <summary>A subscription with its state and users.</summary>
    public class Subscription
    {
        public int Id;
        public string Name;
        public bool IsSuspended;
        public bool IsCanceled;
        public bool IsTranscriptionServiceEnabled;
        public readonly List<User> Users = new List<User>();
    }

    /// <summary>A user of a subscription.</summary>
    public class User
    {
        public string Email;
        public string Password;
    }

    /// <summary>A cloud drive folder.</summary>
    public class Folder
    {
        public Guid Id;
        public int SubscriptionId;
        public int FolderType;
        public string OwnerEmail;
    }

    /// <summary>A file of a dictation in a folder; its content is the blob at BlobPath ("container/blob").</summary>
    public class StoredFile
    {
        public Guid FolderId;
        public Guid DictationId;
        public string Hierarchy;
        public string Name;
        public byte[] Hash;
        public string BlobPath;

        public bool IsXml
        {
            get { return Name.EndsWith(".xml", StringComparison.OrdinalIgnoreCase); }
        }

        public bool Matches(WebDriveFileInfoBase info)
        {
            return info != null && string.Equals(Name, info.Name, StringComparison.OrdinalIgnoreCase)
                && string.Equals(Hierarchy ?? "", info.Hierarchy ?? "", StringComparison.OrdinalIgnoreCase);
        }

        public WebDriveFileInfoWithDictationId ToInfo()
        {
            return new WebDriveFileInfoWithDictationId { Name = Name, Hierarchy = Hierarchy, Hash = Hash, DictationId = DictationId };
        }
    }

    /// <summary>
    /// Everything the stand-in service knows. Callers lock <see cref="SyncRoot"/> around reads and writes.
    /// </summary>
    public class ServerState
    {
        public readonly object SyncRoot = new object();
        public readonly List<Subscription> Subscriptions = new List<Subscription>();
        public readonly List<Folder> Folders = new List<Folder>();
        public readonly List<StoredFile> Files = new List<StoredFile>();

        /// <summary>The base address of the regional service the broker hands out.</summary>
        public string RegionalServiceUrl;

        /// <summary>How many more EndUploadDictation calls fail with ServerOverloadedFault.</summary>
        public int OverloadedEndUploads;

        public Subscription FindSubscription(int id)
        {
            return Subscriptions.FirstOrDefault(s => s.Id == id);
        }

        public IEnumerable<StoredFile> FilesOf(Guid folderId)
        {
            return Files.Where(f => f.FolderId == folderId);
        }

        public StoredFile FindFile(Guid folderId, WebDriveFileInfoBase info)
        {
            return FilesOf(folderId).FirstOrDefault(f => f.Matches(info));
        }

        /// <summary>Adds a subscription with one user and the given folders (id, type).</summary>
        public Subscription AddSubscription(int id, string name, string email, string password, params Tuple<Guid, int>[] folders)
        {
            var subscription = new Subscription { Id = id, Name = name };
            subscription.Users.Add(new User { Email = email, Password = password });
            Subscriptions.Add(subscription);
            foreach (var folder in folders)
            {
                Folders.Add(new Folder { Id = folder.Item1, SubscriptionId = id, FolderType = folder.Item2, OwnerEmail = email });
            }
            return subscription;
        }
    }
}
