namespace SpExec.WebDrive.Client.WebDriveServer {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SingleUserAccountInfoData", Namespace="http://schemas.datacontract.org/2004/07/SpExec.WebDrive.WebRole.Service")]
    [System.SerializableAttribute()]
    public class SingleUserAccountInfoData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SingleAuthorFriendlyNameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SingleAuthorFriendlyName {
            get {
                return this.SingleAuthorFriendlyNameField;
            }
            set {
                if ((object.ReferenceEquals(this.SingleAuthorFriendlyNameField, value) != true)) {
                    this.SingleAuthorFriendlyNameField = value;
                    this.RaisePropertyChanged("SingleAuthorFriendlyName");
                }
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AccountInfo", Namespace="http://schemas.datacontract.org/2004/07/SpExec.WebDrive.WebRole.Service")]
    [System.SerializableAttribute()]
    public class AccountInfo : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumOfWinUsersField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumOfWinUsers {
            get {
                return this.NumOfWinUsersField;
            }
            set {
                if ((this.NumOfWinUsersField.Equals(value) != true)) {
                    this.NumOfWinUsersField = value;
                    this.RaisePropertyChanged("NumOfWinUsers");
                }
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="TranscriptionServiceAccountInfoForAll", Namespace="http://schemas.datacontract.org/2004/07/SpExec.WebDrive.WebRole.Service")]
    [System.SerializableAttribute()]
    public class TranscriptionServiceAccountInfoForAll : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int AccountIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal CurrentTranscriptionServiceCreditField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IsTranscriptionServiceEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private decimal MaxTranscriptionServiceCreditField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short MinutesNeededField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int AccountId {
            get {
                return this.AccountIdField;
            }
            set {
                if ((this.AccountIdField.Equals(value) != true)) {
                    this.AccountIdField = value;
                    this.RaisePropertyChanged("AccountId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal CurrentTranscriptionServiceCredit {
            get {
                return this.CurrentTranscriptionServiceCreditField;
            }
            set {
                if ((this.CurrentTranscriptionServiceCreditField.Equals(value) != true)) {
                    this.CurrentTranscriptionServiceCreditField = value;
                    this.RaisePropertyChanged("CurrentTranscriptionServiceCredit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int IsTranscriptionServiceEnabled {
            get {
                return this.IsTranscriptionServiceEnabledField;
            }
            set {
                if ((this.IsTranscriptionServiceEnabledField.Equals(value) != true)) {
                    this.IsTranscriptionServiceEnabledField = value;
                    this.RaisePropertyChanged("IsTranscriptionServiceEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public decimal MaxTranscriptionServiceCredit {
            get {
                return this.MaxTranscriptionServiceCreditField;
            }
            set {
                if ((this.MaxTranscriptionServiceCreditField.Equals(value) != true)) {
                    this.MaxTranscriptionServiceCreditField = value;
                    this.RaisePropertyChanged("MaxTranscriptionServiceCredit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short MinutesNeeded {
            get {
                return this.MinutesNeededField;
            }
            set {
                if ((this.MinutesNeededField.Equals(value) != true)) {
                    this.MinutesNeededField = value;
                    this.RaisePropertyChanged("MinutesNeeded");
                }
            }
        }
        
        [field: System.NonSerializedAttribute()]
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SELiveAccountManagementClient : System.ServiceModel.ClientBase<SpExec.WebDrive.Client.WebDriveServer.SELiveAccountManagement>, SpExec.WebDrive.Client.WebDriveServer.SELiveAccountManagement {
        
        public SELiveAccountManagementClient() {
        }
        
        public SELiveAccountManagementClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SELiveAccountManagementClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SELiveAccountManagementClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SELiveAccountManagementClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public void CreateAccount(int id, string name, int maxAdminLevel, int maxNumOfWinUsers, string adminEmail, string adminPasswordHash, string deputyEmail, SpExec.WebDrive.Client.WebDriveServer.SingleUserAccountInfoData singleUserAccountInfo) {
            base.Channel.CreateAccount(id, name, maxAdminLevel, maxNumOfWinUsers, adminEmail, adminPasswordHash, deputyEmail, singleUserAccountInfo);
        }
        
        public void UpdateAccount(int id, string name, int maxAdminLevel, int maxNumOfWinUsers, int state, string adminEmail, string adminPasswordHash, string deputyEmail) {
            base.Channel.UpdateAccount(id, name, maxAdminLevel, maxNumOfWinUsers, state, adminEmail, adminPasswordHash, deputyEmail);
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.AccountInfo GetAccountInfo(int id) {
            return base.Channel.GetAccountInfo(id);
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.TranscriptionServiceAccountInfoForAll[] GetAllTranscriptionServiceAccountInfo() {
            return base.Channel.GetAllTranscriptionServiceAccountInfo();
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SELiveActivationClient : System.ServiceModel.ClientBase<SpExec.WebDrive.Client.WebDriveServer.SELiveActivation>, SpExec.WebDrive.Client.WebDriveServer.SELiveActivation {
        public SELiveActivationClient() {
        }
        
        public SELiveActivationClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SELiveActivationClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SELiveActivationClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SELiveActivationClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.PreActivationDetailsContext GetSubscriptionForActivationWithoutSubscriptionId(System.Guid activationId, int role) {
            return base.Channel.GetSubscriptionForActivationWithoutSubscriptionId(activationId, role);
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.PreActivationDetailsContext GetSubscriptionForActivation(int subscriptionId, System.Guid activationId, int role) {
            return base.Channel.GetSubscriptionForActivation(subscriptionId, activationId, role);
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.PostActivationDetailsContext Activate(int subscriptionId, System.Guid activationId, string password) {
            return base.Channel.Activate(subscriptionId, activationId, password);
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.SubscriptionListContext GetAssociatedSubscriptionList(string userName, string password, int role) {
            return base.Channel.GetAssociatedSubscriptionList(userName, password, role);
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.LoginUserListContext GetAssociatedLoginUserList(string userName, string password) {
            return base.Channel.GetAssociatedLoginUserList(userName, password);
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class SELiveServiceClient : System.ServiceModel.ClientBase<SpExec.WebDrive.Client.WebDriveServer.SELiveService>, SpExec.WebDrive.Client.WebDriveServer.SELiveService {
        public SELiveServiceClient() {
        }
        
        public SELiveServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public SELiveServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SELiveServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public SELiveServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.BeginUploadResult[] BeginUploadDictation(System.Guid dictationId, System.Guid sourceFolderId, SpExec.WebDrive.Client.WebDriveServer.WebDriveFileClientStatusForUpload[] dictationFileStatus) {
            return base.Channel.BeginUploadDictation(dictationId, sourceFolderId, dictationFileStatus);
        }
        
        public void EndUploadDictation(System.Guid dictationId, System.Guid sourceFolderId, System.Guid targetFolderId, SpExec.WebDrive.Client.WebDriveServer.WebDriveFileClientStatusForUploadWithToken[] dictationFileStatus, SpExec.WebDrive.Client.WebDriveServer.WebDriveFileClientStatusForUploadWithToken[] filesToDelete) {
            base.Channel.EndUploadDictation(dictationId, sourceFolderId, targetFolderId, dictationFileStatus, filesToDelete);
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.DictationChangesResult GetChangesForDictation(System.Guid folderId, SpExec.WebDrive.Client.WebDriveServer.WebDriveFileInfoWithDictationId clientXmlInfo, SpExec.WebDrive.Client.WebDriveServer.WebDriveFileInfoWithHash[] clientOtherFilesInfo) {
            return base.Channel.GetChangesForDictation(folderId, clientXmlInfo, clientOtherFilesInfo);
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.DictationChangesResult GetDictationXmlChangesForFolder(System.Guid folderId, SpExec.WebDrive.Client.WebDriveServer.XmlFileInfoWithHash[] clientXmlInfos) {
            return base.Channel.GetDictationXmlChangesForFolder(folderId, clientXmlInfos);
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.FileTransferToken GetBlobReferenceForDownload(System.Guid folderId, SpExec.WebDrive.Client.WebDriveServer.WebDriveFileInfoBase fileInfo) {
            return base.Channel.GetBlobReferenceForDownload(folderId, fileInfo);
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.FileTransferToken GetBlobReferenceForUpload(System.Guid folderId, string transferId) {
            return base.Channel.GetBlobReferenceForUpload(folderId, transferId);
        }
        
        public void DeleteDictation(System.Guid folderId, SpExec.WebDrive.Client.WebDriveServer.WebDriveFileInfoWithDictationId clientXmlInfo, SpExec.WebDrive.Client.WebDriveServer.WebDriveFileInfoWithHash[] clientOtherFilesInfo) {
            base.Channel.DeleteDictation(folderId, clientXmlInfo, clientOtherFilesInfo);
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.UserSettingsContext GetUserSettings(string userEmail, SpExec.WebDrive.Client.WebDriveServer.UserRole userRole) {
            return base.Channel.GetUserSettings(userEmail, userRole);
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.TranscriptionServiceAccountSettingsContext GetTranscriptionServiceAccountSettings() {
            return base.Channel.GetTranscriptionServiceAccountSettings();
        }
        
        public void CopyDictation(System.Guid sourceFolderId, SpExec.WebDrive.Client.WebDriveServer.WebDriveFileInfoWithDictationId clientSourceXmlInfo, System.Guid targetFolderId, SpExec.WebDrive.Client.WebDriveServer.WebDriveFileInfoWithDictationId clientTargetXmlInfo) {
            base.Channel.CopyDictation(sourceFolderId, clientSourceXmlInfo, targetFolderId, clientTargetXmlInfo);
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.DictationsContext GetDictationsInfo(System.Guid[] dictationIds) {
            return base.Channel.GetDictationsInfo(dictationIds);
        }
        
        public System.Guid GetCommonArchiveFolderId(int subscriptionId) {
            return base.Channel.GetCommonArchiveFolderId(subscriptionId);
        }
        
        public SpExec.WebDrive.Client.WebDriveServer.NdevSrSettingsContext GetNdevSrSettings() {
            return base.Channel.GetNdevSrSettings();
        }
    }
}
