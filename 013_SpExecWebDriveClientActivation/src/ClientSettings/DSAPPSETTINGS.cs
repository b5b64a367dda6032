using System;
using System.ComponentModel;
using System.Data;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// Typed data set of the cloud drive client's settings: named setting values (APPSETTINGS),
    /// the account's cloud folders (LIVEFOLDERS, keyed by subscription and folder id) and local
    /// folders such as the TODO folder (FOLDERS). The host stores it as XML.
    /// </summary>
    [DesignerCategory("code")]
    public class DSAPPSETTINGS : DataSet
    {
        private APPSETTINGSDataTable tableAPPSETTINGS;
        private LIVEFOLDERSDataTable tableLIVEFOLDERS;
        private FOLDERSDataTable tableFOLDERS;

        /// <summary>
        /// An empty settings set with the three tables.
        /// </summary>
        public DSAPPSETTINGS()
        {
            DataSetName = "DSAPPSETTINGS";
            Namespace = "http://tempuri.org/DSAPPSETTINGS.xsd";
            tableAPPSETTINGS = new APPSETTINGSDataTable();
            tableLIVEFOLDERS = new LIVEFOLDERSDataTable();
            tableFOLDERS = new FOLDERSDataTable();
            Tables.Add(tableAPPSETTINGS);
            Tables.Add(tableLIVEFOLDERS);
            Tables.Add(tableFOLDERS);
        }

        /// <summary>
        /// Named setting values.
        /// </summary>
        public APPSETTINGSDataTable APPSETTINGS { get { return tableAPPSETTINGS; } }

        /// <summary>
        /// Cloud folders of the account.
        /// </summary>
        public LIVEFOLDERSDataTable LIVEFOLDERS { get { return tableLIVEFOLDERS; } }

        /// <summary>
        /// Local folders.
        /// </summary>
        public FOLDERSDataTable FOLDERS { get { return tableFOLDERS; } }

        /// <summary>
        /// A copy of the schema, typed like this set.
        /// </summary>
        public override DataSet Clone()
        {
            var cln = (DSAPPSETTINGS)base.Clone();
            cln.InitVars();
            return cln;
        }

        private void InitVars()
        {
            tableAPPSETTINGS = (APPSETTINGSDataTable)Tables["APPSETTINGS"];
            tableLIVEFOLDERS = (LIVEFOLDERSDataTable)Tables["LIVEFOLDERS"];
            tableFOLDERS = (FOLDERSDataTable)Tables["FOLDERS"];
            if (tableAPPSETTINGS != null) tableAPPSETTINGS.InitVars();
            if (tableLIVEFOLDERS != null) tableLIVEFOLDERS.InitVars();
            if (tableFOLDERS != null) tableFOLDERS.InitVars();
        }

        private static DataColumn AddColumn(DataTable table, string name, Type type, bool allowNull)
        {
            var column = new DataColumn(name, type, null, MappingType.Element);
            column.AllowDBNull = allowNull;
            table.Columns.Add(column);
            return column;
        }

        /// <summary>
        /// Setting values by ID: SettingVersion, ID (key), Value (text).
        /// </summary>
        public class APPSETTINGSDataTable : TypedTableBase<APPSETTINGSRow>
        {
            private DataColumn columnSettingVersion;
            private DataColumn columnID;
            private DataColumn columnValue;

            /// <summary>
            /// An empty table.
            /// </summary>
            public APPSETTINGSDataTable()
            {
                TableName = "APPSETTINGS";
                columnSettingVersion = AddColumn(this, "SettingVersion", typeof(string), true);
                columnID = AddColumn(this, "ID", typeof(string), false);
                columnValue = AddColumn(this, "Value", typeof(string), true);
                PrimaryKey = new[] { columnID };
            }

            internal void InitVars()
            {
                columnSettingVersion = Columns["SettingVersion"];
                columnID = Columns["ID"];
                columnValue = Columns["Value"];
            }

            /// <summary>The row at the index.</summary>
            public APPSETTINGSRow this[int index] { get { return (APPSETTINGSRow)Rows[index]; } }

            /// <summary>Adds the row.</summary>
            public void AddAPPSETTINGSRow(APPSETTINGSRow row) { Rows.Add(row); }

            /// <summary>Adds a row of these values.</summary>
            public APPSETTINGSRow AddAPPSETTINGSRow(string SettingVersion, string ID, string Value)
            {
                var row = NewAPPSETTINGSRow();
                row.ItemArray = new object[] { SettingVersion, ID, Value };
                Rows.Add(row);
                return row;
            }

            /// <summary>The row of the ID, or null.</summary>
            public APPSETTINGSRow FindByID(string ID) { return (APPSETTINGSRow)Rows.Find(new object[] { ID }); }

            /// <summary>A new row of this table, not yet added.</summary>
            public APPSETTINGSRow NewAPPSETTINGSRow() { return (APPSETTINGSRow)NewRow(); }

            /// <summary>Removes the row.</summary>
            public void RemoveAPPSETTINGSRow(APPSETTINGSRow row) { Rows.Remove(row); }

            internal DataColumn SettingVersionColumn { get { return columnSettingVersion; } }
            internal DataColumn IDColumn { get { return columnID; } }
            internal DataColumn ValueColumn { get { return columnValue; } }

            /// <inheritdoc/>
            protected override DataTable CreateInstance() { return new APPSETTINGSDataTable(); }
            /// <inheritdoc/>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new APPSETTINGSRow(builder); }
            /// <inheritdoc/>
            protected override Type GetRowType() { return typeof(APPSETTINGSRow); }
        }

        /// <summary>
        /// Cloud folders: the folder's key (SubscriptionID, FolderID), its owner and type for the
        /// current user and for the other owner, and how the client shows it.
        /// </summary>
        public class LIVEFOLDERSDataTable : TypedTableBase<LIVEFOLDERSRow>
        {
            private DataColumn columnSettingVersion;
            private DataColumn columnSubscriptionID;
            private DataColumn columnFolderID;
            private DataColumn columnIsOwnedByCurrentUser;
            private DataColumn columnFolderTypeForCurrentUser;
            private DataColumn columnFolderTypeForOtherOwner;
            private DataColumn columnOtherOwnerText;
            private DataColumn columnIsVisible;
            private DataColumn columnIsSubfoldersVisible;
            private DataColumn columnIsSubDictationsVisible;

            /// <summary>
            /// An empty table.
            /// </summary>
            public LIVEFOLDERSDataTable()
            {
                TableName = "LIVEFOLDERS";
                columnSettingVersion = AddColumn(this, "SettingVersion", typeof(string), true);
                columnSubscriptionID = AddColumn(this, "SubscriptionID", typeof(int), false);
                columnFolderID = AddColumn(this, "FolderID", typeof(Guid), false);
                columnIsOwnedByCurrentUser = AddColumn(this, "IsOwnedByCurrentUser", typeof(bool), false);
                columnFolderTypeForCurrentUser = AddColumn(this, "FolderTypeForCurrentUser", typeof(int), false);
                columnFolderTypeForOtherOwner = AddColumn(this, "FolderTypeForOtherOwner", typeof(int), false);
                columnOtherOwnerText = AddColumn(this, "OtherOwnerText", typeof(string), true);
                columnIsVisible = AddColumn(this, "IsVisible", typeof(bool), false);
                columnIsSubfoldersVisible = AddColumn(this, "IsSubfoldersVisible", typeof(bool), false);
                columnIsSubDictationsVisible = AddColumn(this, "IsSubDictationsVisible", typeof(bool), false);
                PrimaryKey = new[] { columnSubscriptionID, columnFolderID };
            }

            internal void InitVars()
            {
                columnSettingVersion = Columns["SettingVersion"];
                columnSubscriptionID = Columns["SubscriptionID"];
                columnFolderID = Columns["FolderID"];
                columnIsOwnedByCurrentUser = Columns["IsOwnedByCurrentUser"];
                columnFolderTypeForCurrentUser = Columns["FolderTypeForCurrentUser"];
                columnFolderTypeForOtherOwner = Columns["FolderTypeForOtherOwner"];
                columnOtherOwnerText = Columns["OtherOwnerText"];
                columnIsVisible = Columns["IsVisible"];
                columnIsSubfoldersVisible = Columns["IsSubfoldersVisible"];
                columnIsSubDictationsVisible = Columns["IsSubDictationsVisible"];
            }

            /// <summary>The row at the index.</summary>
            public LIVEFOLDERSRow this[int index] { get { return (LIVEFOLDERSRow)Rows[index]; } }

            /// <summary>Adds the row.</summary>
            public void AddLIVEFOLDERSRow(LIVEFOLDERSRow row) { Rows.Add(row); }

            /// <summary>Adds a row of these values (a null owner text is stored as null).</summary>
            public LIVEFOLDERSRow AddLIVEFOLDERSRow(string SettingVersion, int SubscriptionID, Guid FolderID, bool IsOwnedByCurrentUser,
                int FolderTypeForCurrentUser, int FolderTypeForOtherOwner, string OtherOwnerText, bool IsVisible, bool IsSubfoldersVisible,
                bool IsSubDictationsVisible)
            {
                var row = NewLIVEFOLDERSRow();
                row.ItemArray = new object[] { SettingVersion, SubscriptionID, FolderID, IsOwnedByCurrentUser, FolderTypeForCurrentUser,
                    FolderTypeForOtherOwner, (object)OtherOwnerText ?? DBNull.Value, IsVisible, IsSubfoldersVisible, IsSubDictationsVisible };
                Rows.Add(row);
                return row;
            }

            /// <summary>The row of the folder, or null.</summary>
            public LIVEFOLDERSRow FindBySubscriptionIDFolderID(int SubscriptionID, Guid FolderID)
            {
                return (LIVEFOLDERSRow)Rows.Find(new object[] { SubscriptionID, FolderID });
            }

            /// <summary>A new row of this table, not yet added.</summary>
            public LIVEFOLDERSRow NewLIVEFOLDERSRow() { return (LIVEFOLDERSRow)NewRow(); }

            /// <summary>Removes the row.</summary>
            public void RemoveLIVEFOLDERSRow(LIVEFOLDERSRow row) { Rows.Remove(row); }

            internal DataColumn SettingVersionColumn { get { return columnSettingVersion; } }
            internal DataColumn SubscriptionIDColumn { get { return columnSubscriptionID; } }
            internal DataColumn FolderIDColumn { get { return columnFolderID; } }
            internal DataColumn IsOwnedByCurrentUserColumn { get { return columnIsOwnedByCurrentUser; } }
            internal DataColumn FolderTypeForCurrentUserColumn { get { return columnFolderTypeForCurrentUser; } }
            internal DataColumn FolderTypeForOtherOwnerColumn { get { return columnFolderTypeForOtherOwner; } }
            internal DataColumn OtherOwnerTextColumn { get { return columnOtherOwnerText; } }
            internal DataColumn IsVisibleColumn { get { return columnIsVisible; } }
            internal DataColumn IsSubfoldersVisibleColumn { get { return columnIsSubfoldersVisible; } }
            internal DataColumn IsSubDictationsVisibleColumn { get { return columnIsSubDictationsVisible; } }

            /// <inheritdoc/>
            protected override DataTable CreateInstance() { return new LIVEFOLDERSDataTable(); }
            /// <inheritdoc/>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new LIVEFOLDERSRow(builder); }
            /// <inheritdoc/>
            protected override Type GetRowType() { return typeof(LIVEFOLDERSRow); }
        }

        /// <summary>
        /// Local folders: SettingVersion, ID (key), FolderType (name of a WebDriveFolderTypes
        /// member), FriendlyName and how the client shows it.
        /// </summary>
        public class FOLDERSDataTable : TypedTableBase<FOLDERSRow>
        {
            private DataColumn columnSettingVersion;
            private DataColumn columnID;
            private DataColumn columnFolderType;
            private DataColumn columnFriendlyName;
            private DataColumn columnIsVisible;
            private DataColumn columnIsSubfoldersVisible;
            private DataColumn columnIsSubDictationsVisible;

            /// <summary>
            /// An empty table.
            /// </summary>
            public FOLDERSDataTable()
            {
                TableName = "FOLDERS";
                columnSettingVersion = AddColumn(this, "SettingVersion", typeof(string), true);
                columnID = AddColumn(this, "ID", typeof(string), false);
                columnFolderType = AddColumn(this, "FolderType", typeof(string), true);
                columnFriendlyName = AddColumn(this, "FriendlyName", typeof(string), true);
                columnIsVisible = AddColumn(this, "IsVisible", typeof(bool), false);
                columnIsSubfoldersVisible = AddColumn(this, "IsSubfoldersVisible", typeof(bool), false);
                columnIsSubDictationsVisible = AddColumn(this, "IsSubDictationsVisible", typeof(bool), false);
                PrimaryKey = new[] { columnID };
            }

            internal void InitVars()
            {
                columnSettingVersion = Columns["SettingVersion"];
                columnID = Columns["ID"];
                columnFolderType = Columns["FolderType"];
                columnFriendlyName = Columns["FriendlyName"];
                columnIsVisible = Columns["IsVisible"];
                columnIsSubfoldersVisible = Columns["IsSubfoldersVisible"];
                columnIsSubDictationsVisible = Columns["IsSubDictationsVisible"];
            }

            /// <summary>The row at the index.</summary>
            public FOLDERSRow this[int index] { get { return (FOLDERSRow)Rows[index]; } }

            /// <summary>Adds the row.</summary>
            public void AddFOLDERSRow(FOLDERSRow row) { Rows.Add(row); }

            /// <summary>Adds a row of these values.</summary>
            public FOLDERSRow AddFOLDERSRow(string SettingVersion, string ID, string FolderType, string FriendlyName, bool IsVisible,
                bool IsSubfoldersVisible, bool IsSubDictationsVisible)
            {
                var row = NewFOLDERSRow();
                row.ItemArray = new object[] { SettingVersion, ID, FolderType, FriendlyName, IsVisible, IsSubfoldersVisible, IsSubDictationsVisible };
                Rows.Add(row);
                return row;
            }

            /// <summary>The row of the ID, or null.</summary>
            public FOLDERSRow FindByID(string ID) { return (FOLDERSRow)Rows.Find(new object[] { ID }); }

            /// <summary>A new row of this table, not yet added.</summary>
            public FOLDERSRow NewFOLDERSRow() { return (FOLDERSRow)NewRow(); }

            /// <summary>Removes the row.</summary>
            public void RemoveFOLDERSRow(FOLDERSRow row) { Rows.Remove(row); }

            internal DataColumn SettingVersionColumn { get { return columnSettingVersion; } }
            internal DataColumn IDColumn { get { return columnID; } }
            internal DataColumn FolderTypeColumn { get { return columnFolderType; } }
            internal DataColumn FriendlyNameColumn { get { return columnFriendlyName; } }
            internal DataColumn IsVisibleColumn { get { return columnIsVisible; } }
            internal DataColumn IsSubfoldersVisibleColumn { get { return columnIsSubfoldersVisible; } }
            internal DataColumn IsSubDictationsVisibleColumn { get { return columnIsSubDictationsVisible; } }

            /// <inheritdoc/>
            protected override DataTable CreateInstance() { return new FOLDERSDataTable(); }
            /// <inheritdoc/>
            protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FOLDERSRow(builder); }
            /// <inheritdoc/>
            protected override Type GetRowType() { return typeof(FOLDERSRow); }
        }

        /// <summary>A setting value.</summary>
        public class APPSETTINGSRow : DataRow
        {
            private readonly APPSETTINGSDataTable tableAPPSETTINGS;

            internal APPSETTINGSRow(DataRowBuilder rb) : base(rb) { tableAPPSETTINGS = (APPSETTINGSDataTable)Table; }

            /// <summary>Version of the value; changes when the value does.</summary>
            public string SettingVersion
            {
                get { return this[tableAPPSETTINGS.SettingVersionColumn] as string; }
                set { this[tableAPPSETTINGS.SettingVersionColumn] = value; }
            }

            /// <summary>Setting ID (one of WebDriveSettingIds).</summary>
            public string ID
            {
                get { return (string)this[tableAPPSETTINGS.IDColumn]; }
                set { this[tableAPPSETTINGS.IDColumn] = value; }
            }

            /// <summary>The value as invariant text; null when not set.</summary>
            public string Value
            {
                get { return this[tableAPPSETTINGS.ValueColumn] as string; }
                set { this[tableAPPSETTINGS.ValueColumn] = (object)value ?? DBNull.Value; }
            }
        }

        /// <summary>A cloud folder.</summary>
        public class LIVEFOLDERSRow : DataRow
        {
            private readonly LIVEFOLDERSDataTable tableLIVEFOLDERS;

            internal LIVEFOLDERSRow(DataRowBuilder rb) : base(rb) { tableLIVEFOLDERS = (LIVEFOLDERSDataTable)Table; }

            /// <summary>Version of the row; changes when the user changes how it is shown.</summary>
            public string SettingVersion
            {
                get { return this[tableLIVEFOLDERS.SettingVersionColumn] as string; }
                set { this[tableLIVEFOLDERS.SettingVersionColumn] = value; }
            }

            /// <summary>Subscription of the folder.</summary>
            public int SubscriptionID
            {
                get { return (int)this[tableLIVEFOLDERS.SubscriptionIDColumn]; }
                set { this[tableLIVEFOLDERS.SubscriptionIDColumn] = value; }
            }

            /// <summary>Server id of the folder.</summary>
            public Guid FolderID
            {
                get { return (Guid)this[tableLIVEFOLDERS.FolderIDColumn]; }
                set { this[tableLIVEFOLDERS.FolderIDColumn] = value; }
            }

            /// <summary>True when the current user owns the folder.</summary>
            public bool IsOwnedByCurrentUser
            {
                get { return (bool)this[tableLIVEFOLDERS.IsOwnedByCurrentUserColumn]; }
                set { this[tableLIVEFOLDERS.IsOwnedByCurrentUserColumn] = value; }
            }

            /// <summary>Folder type for the current user (a WebDriveFolderTypes value).</summary>
            public int FolderTypeForCurrentUser
            {
                get { return (int)this[tableLIVEFOLDERS.FolderTypeForCurrentUserColumn]; }
                set { this[tableLIVEFOLDERS.FolderTypeForCurrentUserColumn] = value; }
            }

            /// <summary>Folder type for its other owner.</summary>
            public int FolderTypeForOtherOwner
            {
                get { return (int)this[tableLIVEFOLDERS.FolderTypeForOtherOwnerColumn]; }
                set { this[tableLIVEFOLDERS.FolderTypeForOtherOwnerColumn] = value; }
            }

            /// <summary>Name of the other owner; null when not known.</summary>
            public string OtherOwnerText
            {
                get { return this[tableLIVEFOLDERS.OtherOwnerTextColumn] as string; }
                set { this[tableLIVEFOLDERS.OtherOwnerTextColumn] = (object)value ?? DBNull.Value; }
            }

            /// <summary>True when the folder is shown.</summary>
            public bool IsVisible
            {
                get { return (bool)this[tableLIVEFOLDERS.IsVisibleColumn]; }
                set { this[tableLIVEFOLDERS.IsVisibleColumn] = value; }
            }

            /// <summary>True when its subfolders are shown.</summary>
            public bool IsSubfoldersVisible
            {
                get { return (bool)this[tableLIVEFOLDERS.IsSubfoldersVisibleColumn]; }
                set { this[tableLIVEFOLDERS.IsSubfoldersVisibleColumn] = value; }
            }

            /// <summary>True when the dictations of its subfolders are shown with it.</summary>
            public bool IsSubDictationsVisible
            {
                get { return (bool)this[tableLIVEFOLDERS.IsSubDictationsVisibleColumn]; }
                set { this[tableLIVEFOLDERS.IsSubDictationsVisibleColumn] = value; }
            }

            /// <summary>True when the owner text is not set.</summary>
            public bool IsOtherOwnerTextNull() { return IsNull(tableLIVEFOLDERS.OtherOwnerTextColumn); }

            /// <summary>Clears the owner text.</summary>
            public void SetOtherOwnerTextNull() { this[tableLIVEFOLDERS.OtherOwnerTextColumn] = DBNull.Value; }
        }

        /// <summary>A local folder.</summary>
        public class FOLDERSRow : DataRow
        {
            private readonly FOLDERSDataTable tableFOLDERS;

            internal FOLDERSRow(DataRowBuilder rb) : base(rb) { tableFOLDERS = (FOLDERSDataTable)Table; }

            /// <summary>Version of the row; changes when the user changes it.</summary>
            public string SettingVersion
            {
                get { return this[tableFOLDERS.SettingVersionColumn] as string; }
                set { this[tableFOLDERS.SettingVersionColumn] = value; }
            }

            /// <summary>Folder ID.</summary>
            public string ID
            {
                get { return (string)this[tableFOLDERS.IDColumn]; }
                set { this[tableFOLDERS.IDColumn] = value; }
            }

            /// <summary>Name of the folder's WebDriveFolderTypes member.</summary>
            public string FolderType
            {
                get { return this[tableFOLDERS.FolderTypeColumn] as string; }
                set { this[tableFOLDERS.FolderTypeColumn] = value; }
            }

            /// <summary>Name the user gave the folder.</summary>
            public string FriendlyName
            {
                get { return this[tableFOLDERS.FriendlyNameColumn] as string; }
                set { this[tableFOLDERS.FriendlyNameColumn] = value; }
            }

            /// <summary>True when the folder is shown.</summary>
            public bool IsVisible
            {
                get { return (bool)this[tableFOLDERS.IsVisibleColumn]; }
                set { this[tableFOLDERS.IsVisibleColumn] = value; }
            }

            /// <summary>True when its subfolders are shown.</summary>
            public bool IsSubfoldersVisible
            {
                get { return (bool)this[tableFOLDERS.IsSubfoldersVisibleColumn]; }
                set { this[tableFOLDERS.IsSubfoldersVisibleColumn] = value; }
            }

            /// <summary>True when the dictations of its subfolders are shown with it.</summary>
            public bool IsSubDictationsVisible
            {
                get { return (bool)this[tableFOLDERS.IsSubDictationsVisibleColumn]; }
                set { this[tableFOLDERS.IsSubDictationsVisibleColumn] = value; }
            }
        }
    }
}
