using System;
using Zentevik.GALNENIA.SpeechExec;
using System.ComponentModel;

namespace SpExec.WebDrive.Client.Activation.Configuration.ViewModels
{   
    /// <summary>
    /// Represents view model of a folder.
    /// </summary>
    public interface IFolderVM : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the folder Subscription id.
        /// </summary>
        int SubscriptionId { get; }

        /// <summary>
        /// Gets the folder id.
        /// </summary>
        Guid FolderId { get;  }

        /// <summary>
        /// Gets the folder type name.
        /// </summary>
        string FolderTypeName { get; }

        /// <summary>
        /// Gets and sets the folder friendly name
        /// </summary>
        string FriendlyName { get; set; }

        /// <summary>
        /// Gets and sets the flag which indicates whether to show all files.
        /// </summary>
        bool ShowAllFiles { get; set; }

        /// <summary>
        /// Gets and sets the flag which indicates whether to show subfolders.
        /// </summary>
        bool ShowSubfolders { get; set; }

        /// <summary>
        /// Gets and sets the flag which indicates whether the folder is visible in WebDrive tree view or not
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Gets the flag which indicates whether the editing of the folder is allowed or not
        /// </summary>
        bool IsEditingEnabled { get; }

        /// <summary>
        /// Gets the flag which indicates whether friendly name is editable
        /// </summary>
        bool IsFriendlyNameEditable { get; }

        /// <summary>
        /// Gets the flag which indicates whether ShowSubfolders option is visible
        /// </summary>
        bool ShowSubfoldersVisible { get; }

        /// <summary>
        /// Gets the flag which indicates whether ShowAllFiles option is visible
        /// </summary>
        bool ShowAllFilesVisible { get; }

        /// <summary>
        /// Gets the flag which indicates whether friendly name is invalid
        /// </summary>
        bool IsFriendlyNameInvalid { get; }
    }
}
