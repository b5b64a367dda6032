[assembly: global::System.Data.Entity.Core.Objects.DataClasses.EdmSchemaAttribute()]
[assembly: global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipAttribute("LocalCacheModel", "CacheItem_CacheItemToUpload", "CacheItem", global::System.Data.Entity.Core.Metadata.Edm.RelationshipMultiplicity.One, typeof(SpExec.WebDrive.LocalCache.Model.CacheItem), "CacheItemToUpload", global::System.Data.Entity.Core.Metadata.Edm.RelationshipMultiplicity.ZeroOrOne, typeof(SpExec.WebDrive.LocalCache.Model.CacheItemToUpload), true)]

namespace SpExec.WebDrive.LocalCache.Model {
    #region Entities

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="LocalCacheModel", Name="CacheItem")]
    [global::System.Serializable()]
    public partial class CacheItem : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new CacheItem object.
        /// </summary>
        /// <param name="fileName">Initial value of the FileName property.</param>
        /// <param name="hierarchy">Initial value of the Hierarchy property.</param>
        /// <param name="subscriptionId">Initial value of the SubscriptionId property.</param>
        /// <param name="isDirty">Initial value of the IsDirty property.</param>
        /// <param name="isNewlyArrived">Initial value of the IsNewlyArrived property.</param>
        /// <param name="webDriveFolderId">Initial value of the WebDriveFolderId property.</param>
        /// <param name="isBackgroundProcessed">Initial value of the IsBackgroundProcessed property.</param>
        /// <param name="dictationId">Initial value of the DictationId property.</param>
        public static CacheItem CreateCacheItem(string fileName, string hierarchy, int subscriptionId, bool isDirty, bool isNewlyArrived, global::System.Guid webDriveFolderId, bool isBackgroundProcessed, global::System.Guid dictationId) {
            CacheItem cacheItem = new CacheItem();
            cacheItem.FileName = fileName;
            cacheItem.Hierarchy = hierarchy;
            cacheItem.SubscriptionId = subscriptionId;
            cacheItem.IsDirty = isDirty;
            cacheItem.IsNewlyArrived = isNewlyArrived;
            cacheItem.WebDriveFolderId = webDriveFolderId;
            cacheItem.IsBackgroundProcessed = isBackgroundProcessed;
            cacheItem.DictationId = dictationId;
            return cacheItem;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string FileName {
            get {
                return this._FileName;
            }
            set {
                this.OnFileNameChanging(value);
                this.ReportPropertyChanging("FileName");
                this._FileName = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("FileName");
                this.OnFileNameChanged();
            }
        }
        private string _FileName;
        partial void OnFileNameChanging(string value);
        partial void OnFileNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string Hierarchy {
            get {
                return this._Hierarchy;
            }
            set {
                this.OnHierarchyChanging(value);
                this.ReportPropertyChanging("Hierarchy");
                this._Hierarchy = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Hierarchy");
                this.OnHierarchyChanged();
            }
        }
        private string _Hierarchy;
        partial void OnHierarchyChanging(string value);
        partial void OnHierarchyChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Byte[] Hash {
            get {
                return global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.GetValidValue(this._Hash);
            }
            set {
                this.OnHashChanging(value);
                this.ReportPropertyChanging("Hash");
                this._Hash = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Hash");
                this.OnHashChanged();
            }
        }
        private byte[] _Hash;
        partial void OnHashChanging(byte[] value);
        partial void OnHashChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<byte> Operation {
            get {
                return this._Operation;
            }
            set {
                this.OnOperationChanging(value);
                this.ReportPropertyChanging("Operation");
                this._Operation = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Operation");
                this.OnOperationChanged();
            }
        }
        private global::System.Nullable<byte> _Operation;
        partial void OnOperationChanging(global::System.Nullable<byte> value);
        partial void OnOperationChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public int SubscriptionId {
            get {
                return this._SubscriptionId;
            }
            set {
                this.OnSubscriptionIdChanging(value);
                this.ReportPropertyChanging("SubscriptionId");
                this._SubscriptionId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("SubscriptionId");
                this.OnSubscriptionIdChanged();
            }
        }
        private int _SubscriptionId;
        partial void OnSubscriptionIdChanging(int value);
        partial void OnSubscriptionIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public bool IsDirty {
            get {
                return this._IsDirty;
            }
            set {
                this.OnIsDirtyChanging(value);
                this.ReportPropertyChanging("IsDirty");
                this._IsDirty = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IsDirty");
                this.OnIsDirtyChanged();
            }
        }
        private bool _IsDirty;
        partial void OnIsDirtyChanging(bool value);
        partial void OnIsDirtyChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public bool IsNewlyArrived {
            get {
                return this._IsNewlyArrived;
            }
            set {
                this.OnIsNewlyArrivedChanging(value);
                this.ReportPropertyChanging("IsNewlyArrived");
                this._IsNewlyArrived = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IsNewlyArrived");
                this.OnIsNewlyArrivedChanged();
            }
        }
        private bool _IsNewlyArrived;
        partial void OnIsNewlyArrivedChanging(bool value);
        partial void OnIsNewlyArrivedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.Guid WebDriveFolderId {
            get {
                return this._WebDriveFolderId;
            }
            set {
                this.OnWebDriveFolderIdChanging(value);
                this.ReportPropertyChanging("WebDriveFolderId");
                this._WebDriveFolderId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("WebDriveFolderId");
                this.OnWebDriveFolderIdChanged();
            }
        }
        private global::System.Guid _WebDriveFolderId;
        partial void OnWebDriveFolderIdChanging(global::System.Guid value);
        partial void OnWebDriveFolderIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public bool IsBackgroundProcessed {
            get {
                return this._IsBackgroundProcessed;
            }
            set {
                this.OnIsBackgroundProcessedChanging(value);
                this.ReportPropertyChanging("IsBackgroundProcessed");
                this._IsBackgroundProcessed = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("IsBackgroundProcessed");
                this.OnIsBackgroundProcessedChanged();
            }
        }
        private bool _IsBackgroundProcessed;
        partial void OnIsBackgroundProcessedChanging(bool value);
        partial void OnIsBackgroundProcessedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Guid DictationId {
            get {
                return this._DictationId;
            }
            set {
                if ((this._DictationId != value)) {
                    this.OnDictationIdChanging(value);
                    this.ReportPropertyChanging("DictationId");
                    this._DictationId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DictationId");
                    this.OnDictationIdChanged();
                }
            }
        }
        private global::System.Guid _DictationId;
        partial void OnDictationIdChanging(global::System.Guid value);
        partial void OnDictationIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Nullable<global::System.DateTime> BeginUploadStarted {
            get {
                return this._BeginUploadStarted;
            }
            set {
                this.OnBeginUploadStartedChanging(value);
                this.ReportPropertyChanging("BeginUploadStarted");
                this._BeginUploadStarted = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("BeginUploadStarted");
                this.OnBeginUploadStartedChanged();
            }
        }
        private global::System.Nullable<global::System.DateTime> _BeginUploadStarted;
        partial void OnBeginUploadStartedChanging(global::System.Nullable<global::System.DateTime> value);
        partial void OnBeginUploadStartedChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("LocalCacheModel", "CacheItem_CacheItemToUpload", "CacheItemToUpload")]
        public CacheItemToUpload CacheItemToUpload {
            get {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<CacheItemToUpload>("LocalCacheModel.CacheItem_CacheItemToUpload", "CacheItemToUpload").Value;
            }
            set {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<CacheItemToUpload>("LocalCacheModel.CacheItem_CacheItemToUpload", "CacheItemToUpload").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<CacheItemToUpload> CacheItemToUploadReference {
            get {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<CacheItemToUpload>("LocalCacheModel.CacheItem_CacheItemToUpload", "CacheItemToUpload");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<CacheItemToUpload>("LocalCacheModel.CacheItem_CacheItemToUpload", "CacheItemToUpload", value);
                }
            }
        }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="LocalCacheModel", Name="CacheItemToUpload")]
    [global::System.Serializable()]
    public partial class CacheItemToUpload : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new CacheItemToUpload object.
        /// </summary>
        /// <param name="dictationId">Initial value of the DictationId property.</param>
        /// <param name="accountName">Initial value of the AccountName property.</param>
        /// <param name="queuedTime">Initial value of the QueuedTime property.</param>
        /// <param name="priority">Initial value of the Priority property.</param>
        public static CacheItemToUpload CreateCacheItemToUpload(global::System.Guid dictationId, string accountName, global::System.DateTime queuedTime, byte priority) {
            CacheItemToUpload cacheItemToUpload = new CacheItemToUpload();
            cacheItemToUpload.DictationId = dictationId;
            cacheItemToUpload.AccountName = accountName;
            cacheItemToUpload.QueuedTime = queuedTime;
            cacheItemToUpload.Priority = priority;
            return cacheItemToUpload;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        public global::System.Guid DictationId {
            get {
                return this._DictationId;
            }
            set {
                if ((this._DictationId != value)) {
                    this.OnDictationIdChanging(value);
                    this.ReportPropertyChanging("DictationId");
                    this._DictationId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DictationId");
                    this.OnDictationIdChanged();
                }
            }
        }
        private global::System.Guid _DictationId;
        partial void OnDictationIdChanging(global::System.Guid value);
        partial void OnDictationIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string AccountName {
            get {
                return this._AccountName;
            }
            set {
                this.OnAccountNameChanging(value);
                this.ReportPropertyChanging("AccountName");
                this._AccountName = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("AccountName");
                this.OnAccountNameChanged();
            }
        }
        private string _AccountName;
        partial void OnAccountNameChanging(string value);
        partial void OnAccountNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public global::System.DateTime QueuedTime {
            get {
                return this._QueuedTime;
            }
            set {
                this.OnQueuedTimeChanging(value);
                this.ReportPropertyChanging("QueuedTime");
                this._QueuedTime = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("QueuedTime");
                this.OnQueuedTimeChanged();
            }
        }
        private global::System.DateTime _QueuedTime;
        partial void OnQueuedTimeChanging(global::System.DateTime value);
        partial void OnQueuedTimeChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public byte Priority {
            get {
                return this._Priority;
            }
            set {
                this.OnPriorityChanging(value);
                this.ReportPropertyChanging("Priority");
                this._Priority = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("Priority");
                this.OnPriorityChanged();
            }
        }
        private byte _Priority;
        partial void OnPriorityChanging(byte value);
        partial void OnPriorityChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Xml.Serialization.XmlIgnoreAttribute()]
        [global::System.Xml.Serialization.SoapIgnoreAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmRelationshipNavigationPropertyAttribute("LocalCacheModel", "CacheItem_CacheItemToUpload", "CacheItem")]
        public CacheItem CacheItem {
            get {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<CacheItem>("LocalCacheModel.CacheItem_CacheItemToUpload", "CacheItem").Value;
            }
            set {
                ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<CacheItem>("LocalCacheModel.CacheItem_CacheItemToUpload", "CacheItem").Value = value;
            }
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.ComponentModel.Browsable(false)]
        public global::System.Data.Entity.Core.Objects.DataClasses.EntityReference<CacheItem> CacheItemReference {
            get {
                return ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.GetRelatedReference<CacheItem>("LocalCacheModel.CacheItem_CacheItemToUpload", "CacheItem");
            }
            set {
                if ((value != null)) {
                    ((global::System.Data.Entity.Core.Objects.DataClasses.IEntityWithRelationships)(this)).RelationshipManager.InitializeRelatedReference<CacheItem>("LocalCacheModel.CacheItem_CacheItemToUpload", "CacheItem", value);
                }
            }
        }
    }

    /// <summary>
    /// No Metadata Documentation available.
    /// </summary>
    [global::System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
    [global::System.Data.Entity.Core.Objects.DataClasses.EdmEntityTypeAttribute(NamespaceName="LocalCacheModel", Name="OldCacheItemBeforeUpdate")]
    [global::System.Serializable()]
    public partial class OldCacheItemBeforeUpdate : global::System.Data.Entity.Core.Objects.DataClasses.EntityObject {
        /// <summary>
        /// Create a new OldCacheItemBeforeUpdate object.
        /// </summary>
        /// <param name="dictationId">Initial value of the DictationId property.</param>
        /// <param name="fileName">Initial value of the FileName property.</param>
        /// <param name="hierarchy">Initial value of the Hierarchy property.</param>
        /// <param name="webDriveFolderId">Initial value of the WebDriveFolderId property.</param>
        /// <param name="subscriptionId">Initial value of the SubscriptionId property.</param>
        public static OldCacheItemBeforeUpdate CreateOldCacheItemBeforeUpdate(global::System.Guid dictationId, string fileName, string hierarchy, global::System.Guid webDriveFolderId, int subscriptionId) {
            OldCacheItemBeforeUpdate oldCacheItemBeforeUpdate = new OldCacheItemBeforeUpdate();
            oldCacheItemBeforeUpdate.DictationId = dictationId;
            oldCacheItemBeforeUpdate.FileName = fileName;
            oldCacheItemBeforeUpdate.Hierarchy = hierarchy;
            oldCacheItemBeforeUpdate.WebDriveFolderId = webDriveFolderId;
            oldCacheItemBeforeUpdate.SubscriptionId = subscriptionId;
            return oldCacheItemBeforeUpdate;
        }
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=true, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid DictationId {
            get {
                return this._DictationId;
            }
            set {
                if ((this._DictationId != value)) {
                    this.OnDictationIdChanging(value);
                    this.ReportPropertyChanging("DictationId");
                    this._DictationId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                    this.ReportPropertyChanged("DictationId");
                    this.OnDictationIdChanged();
                }
            }
        }
        private global::System.Guid _DictationId;
        partial void OnDictationIdChanging(global::System.Guid value);
        partial void OnDictationIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName {
            get {
                return this._FileName;
            }
            set {
                this.OnFileNameChanging(value);
                this.ReportPropertyChanging("FileName");
                this._FileName = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("FileName");
                this.OnFileNameChanged();
            }
        }
        private string _FileName;
        partial void OnFileNameChanging(string value);
        partial void OnFileNameChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public string Hierarchy {
            get {
                return this._Hierarchy;
            }
            set {
                this.OnHierarchyChanging(value);
                this.ReportPropertyChanging("Hierarchy");
                this._Hierarchy = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, false);
                this.ReportPropertyChanged("Hierarchy");
                this.OnHierarchyChanged();
            }
        }
        private string _Hierarchy;
        partial void OnHierarchyChanging(string value);
        partial void OnHierarchyChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public global::System.Guid WebDriveFolderId {
            get {
                return this._WebDriveFolderId;
            }
            set {
                this.OnWebDriveFolderIdChanging(value);
                this.ReportPropertyChanging("WebDriveFolderId");
                this._WebDriveFolderId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("WebDriveFolderId");
                this.OnWebDriveFolderIdChanged();
            }
        }
        private global::System.Guid _WebDriveFolderId;
        partial void OnWebDriveFolderIdChanging(global::System.Guid value);
        partial void OnWebDriveFolderIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=false)]
        public int SubscriptionId {
            get {
                return this._SubscriptionId;
            }
            set {
                this.OnSubscriptionIdChanging(value);
                this.ReportPropertyChanging("SubscriptionId");
                this._SubscriptionId = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value);
                this.ReportPropertyChanged("SubscriptionId");
                this.OnSubscriptionIdChanged();
            }
        }
        private int _SubscriptionId;
        partial void OnSubscriptionIdChanging(int value);
        partial void OnSubscriptionIdChanged();
    
        /// <summary>
        /// No Metadata Documentation available.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        [global::System.Data.Entity.Core.Objects.DataClasses.EdmScalarPropertyAttribute(EntityKeyProperty=false, IsNullable=true)]
        public global::System.Byte[] Hash {
            get {
                return global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.GetValidValue(this._Hash);
            }
            set {
                this.OnHashChanging(value);
                this.ReportPropertyChanging("Hash");
                this._Hash = global::System.Data.Entity.Core.Objects.DataClasses.StructuralObject.SetValidValue(value, true);
                this.ReportPropertyChanged("Hash");
                this.OnHashChanged();
            }
        }
        private byte[] _Hash;
        partial void OnHashChanging(byte[] value);
        partial void OnHashChanged();
    }

    #endregion
}
