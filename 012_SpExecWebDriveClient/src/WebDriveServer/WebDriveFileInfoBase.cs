/*
 * Carries a hierarchy string and a name string as a data contract, and serves as the base for four
 * derived contracts that the serializer is told about. Each setter stores its value and raises
 * PropertyChanged only when the new reference differs from the stored one. Subscribers live in one
 * private delegate field, updated without locks by compare-exchange loops. RaisePropertyChanged
 * reads a snapshot of that field. Incoming members that this contract does not define are kept in
 * ExtensionData so they survive a round trip.
 */
namespace SpExec.WebDrive.Client.WebDriveServer {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <summary>
    /// The KnownType entries let DataContractSerializer accept those derived types wherever this
    /// base type is declared, so any new derived contract needs its own entry here.
    /// </summary>
    [global::System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="WebDriveFileInfoBase", Namespace="http://schemas.datacontract.org/2004/07/SpExec.WebDrive.WebRole.Service")]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SpExec.WebDrive.Client.WebDriveServer.XmlFileInfoWithHash))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SpExec.WebDrive.Client.WebDriveServer.BeginUploadResult))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SpExec.WebDrive.Client.WebDriveServer.WebDriveFileInfoWithHash))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(SpExec.WebDrive.Client.WebDriveServer.WebDriveFileInfoWithDictationId))]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    public class WebDriveFileInfoBase : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        /// <summary>
        /// Holds serialized members that this contract does not recognise, so writing the object
        /// back out preserves them; it is excluded from [Serializable] binary formatting.
        /// </summary>
        [global::System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// OptionalField lets binary deserialization succeed on streams that lack this field,
        /// leaving it null.
        /// </summary>
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HierarchyField;
        
        [global::System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [global::System.NonSerializedAttribute()]
        private System.ComponentModel.PropertyChangedEventHandler propertyChangedField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Hierarchy {
            get {
                return this.HierarchyField;
            }
            set {
                // This compares references, not string contents, so assigning an equal but
                // distinct string instance still stores it and raises the event, while assigning
                // null over null does nothing.
                if ((object.ReferenceEquals(this.HierarchyField, value) != true)) {
                    this.HierarchyField = value;
                    this.RaisePropertyChanged("Hierarchy");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler eventConsumer;
                // Combine builds a new delegate, and CompareExchange installs it only if the field
                // still holds the snapshot. If another thread changed the field first, the loop
                // retries with the current value, so a concurrent subscriber is not lost.
                do {
                    eventConsumer = handler;
                    System.ComponentModel.PropertyChangedEventHandler handlerConsumer = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(eventConsumer, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, handlerConsumer, eventConsumer);
                } while ((object.ReferenceEquals(handler, eventConsumer) != true));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler handler = this.propertyChangedField;
                System.ComponentModel.PropertyChangedEventHandler eventConsumer;
                do {
                    eventConsumer = handler;
                    // Delegate.Remove yields null once the last handler is removed, which leaves
                    // the field null, the state RaisePropertyChanged checks for.
                    System.ComponentModel.PropertyChangedEventHandler handlerConsumer = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(eventConsumer, value)));
                    handler = System.Threading.Interlocked.CompareExchange(ref this.propertyChangedField, handlerConsumer, eventConsumer);
                } while ((object.ReferenceEquals(handler, eventConsumer) != true));
            }
        }
        
        /// <summary>
        /// It is protected so derived contracts can raise the event for their own properties.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // Copying to a local means a concurrent removal that nulls the field between the check
            // and the call cannot cause a null invocation.
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedField;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
