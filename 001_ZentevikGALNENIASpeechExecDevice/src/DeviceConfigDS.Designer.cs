using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
    /// <summary>
    /// Typed data set holding devices, their buttons, device settings and button assignments.
    /// </summary>
    [Serializable]
    [XmlSchemaProvider("GetTypedDataSetSchema")]
    [ToolboxItem(true)]
    [XmlRoot("DeviceConfigDS")]
    [HelpKeyword("vs.data.DataSet")]
    [DesignerCategory("code")]
    [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
    [DebuggerNonUserCode]
    public class DeviceConfigDS : DataSet
    {
        #region Fields
        private DeviceDataTable tableDevice;
        private DeviceButtonDataTable tableDeviceButton;
        private DeviceConfigurationDataTable tableDeviceConfiguration;
        private ButtonConfigurationDataTable tableButtonConfiguration;
        private DataRelation relationFK_DeviceDeviceButton;
        private DataRelation relationFK_DeviceDeviceConfiguration;
        private DataRelation relationFK_DeviceButtonConfiguration;
        private SchemaSerializationMode _schemaSerializationMode = SchemaSerializationMode.IncludeSchema;
        #endregion //Fields

        #region Constructors
        public DeviceConfigDS()
        {
            BeginInit();
            InitClass();
            CollectionChangeEventHandler schemaChangedHandler = SchemaChanged;
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
            EndInit();
        }

        protected DeviceConfigDS(SerializationInfo info, StreamingContext context)
            : base(info, context, false)
        {
            if (IsBinarySerialized(info, context))
            {
                InitVars(false);
                CollectionChangeEventHandler binaryHandler = SchemaChanged;
                Tables.CollectionChanged += binaryHandler;
                Relations.CollectionChanged += binaryHandler;
                return;
            }

            string schema = (string)info.GetValue("XmlSchema", typeof(string));
            if (DetermineSchemaSerializationMode(info, context) == SchemaSerializationMode.IncludeSchema)
            {
                DataSet source = new DataSet();
                source.ReadXmlSchema(CreateSchemaReader(schema));
                LoadTypedTables(source);
            }
            else
            {
                ReadXmlSchema(CreateSchemaReader(schema));
            }

            GetSerializationData(info, context);
            CollectionChangeEventHandler schemaChangedHandler = SchemaChanged;
            base.Tables.CollectionChanged += schemaChangedHandler;
            Relations.CollectionChanged += schemaChangedHandler;
        }
        #endregion // Constructors

        #region Properties
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DeviceDataTable Device
        {
            get { return tableDevice; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DeviceButtonDataTable DeviceButton
        {
            get { return tableDeviceButton; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public DeviceConfigurationDataTable DeviceConfiguration
        {
            get { return tableDeviceConfiguration; }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ButtonConfigurationDataTable ButtonConfiguration
        {
            get { return tableButtonConfiguration; }
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override SchemaSerializationMode SchemaSerializationMode
        {
            get { return _schemaSerializationMode; }
            set { _schemaSerializationMode = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataTableCollection Tables
        {
            get { return base.Tables; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public new DataRelationCollection Relations
        {
            get { return base.Relations; }
        }
        #endregion //Properties

        #region Methods
        protected override void InitializeDerivedDataSet()
        {
            BeginInit();
            InitClass();
            EndInit();
        }

        public override DataSet Clone()
        {
            DeviceConfigDS clone = (DeviceConfigDS)base.Clone();
            clone.InitVars();
            clone.SchemaSerializationMode = SchemaSerializationMode;
            return clone;
        }

        protected override bool ShouldSerializeTables()
        {
            return false;
        }

        protected override bool ShouldSerializeRelations()
        {
            return false;
        }

        protected override void ReadXmlSerializable(XmlReader reader)
        {
            if (DetermineSchemaSerializationMode(reader) == SchemaSerializationMode.IncludeSchema)
            {
                Reset();
                DataSet source = new DataSet();
                source.ReadXml(reader);
                LoadTypedTables(source);
                return;
            }
            ReadXml(reader);
            InitVars();
        }

        protected override XmlSchema GetSchemaSerializable()
        {
            MemoryStream stream = new MemoryStream();
            WriteXmlSchema(new XmlTextWriter(stream, null));
            stream.Position = 0;
            return XmlSchema.Read(new XmlTextReader(stream), null);
        }

        internal void InitVars()
        {
            InitVars(true);
        }

        internal void InitVars(bool initTable)
        {
            tableDevice = (DeviceDataTable)base.Tables["Device"];
            if (initTable && tableDevice != null)
            {
                tableDevice.InitVars();
            }
            tableDeviceButton = (DeviceButtonDataTable)base.Tables["DeviceButton"];
            if (initTable && tableDeviceButton != null)
            {
                tableDeviceButton.InitVars();
            }
            tableDeviceConfiguration = (DeviceConfigurationDataTable)base.Tables["DeviceConfiguration"];
            if (initTable && tableDeviceConfiguration != null)
            {
                tableDeviceConfiguration.InitVars();
            }
            tableButtonConfiguration = (ButtonConfigurationDataTable)base.Tables["ButtonConfiguration"];
            if (initTable && tableButtonConfiguration != null)
            {
                tableButtonConfiguration.InitVars();
            }
            relationFK_DeviceDeviceButton = Relations["FK_DeviceDeviceButton"];
            relationFK_DeviceDeviceConfiguration = Relations["FK_DeviceDeviceConfiguration"];
            relationFK_DeviceButtonConfiguration = Relations["FK_DeviceButtonConfiguration"];
        }

        private void InitClass()
        {
            DataSetName = "DeviceConfigDS";
            Prefix = "";
            Namespace = "http://tempuri.org/DeviceConfigDS.xsd";
            Locale = new CultureInfo("en-US");
            EnforceConstraints = true;
            SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;

            tableDevice = new DeviceDataTable();
            base.Tables.Add(tableDevice);
            tableDeviceButton = new DeviceButtonDataTable();
            base.Tables.Add(tableDeviceButton);
            tableDeviceConfiguration = new DeviceConfigurationDataTable();
            base.Tables.Add(tableDeviceConfiguration);
            tableButtonConfiguration = new ButtonConfigurationDataTable();
            base.Tables.Add(tableButtonConfiguration);

            AddCascadeConstraint("FK_DeviceDeviceButton", tableDeviceButton, tableDeviceButton.LFHColumn);
            AddCascadeConstraint("FK_DeviceDeviceConfiguration", tableDeviceConfiguration, tableDeviceConfiguration.LFHColumn);
            AddCascadeConstraint("FK_DeviceButtonConfiguration", tableButtonConfiguration, tableButtonConfiguration.LFHColumn);

            relationFK_DeviceDeviceButton = new DataRelation("FK_DeviceDeviceButton",
                new DataColumn[] { tableDevice.LFHColumn },
                new DataColumn[] { tableDeviceButton.LFHColumn }, false);
            Relations.Add(relationFK_DeviceDeviceButton);
            relationFK_DeviceDeviceConfiguration = new DataRelation("FK_DeviceDeviceConfiguration",
                new DataColumn[] { tableDevice.LFHColumn },
                new DataColumn[] { tableDeviceConfiguration.LFHColumn }, false);
            Relations.Add(relationFK_DeviceDeviceConfiguration);
            relationFK_DeviceButtonConfiguration = new DataRelation("FK_DeviceButtonConfiguration",
                new DataColumn[] { tableDevice.LFHColumn },
                new DataColumn[] { tableButtonConfiguration.LFHColumn }, false);
            Relations.Add(relationFK_DeviceButtonConfiguration);
        }

        private void AddCascadeConstraint(string name, DataTable childTable, DataColumn childColumn)
        {
            ForeignKeyConstraint constraint = new ForeignKeyConstraint(name,
                new DataColumn[] { tableDevice.LFHColumn },
                new DataColumn[] { childColumn });
            childTable.Constraints.Add(constraint);
            constraint.AcceptRejectRule = AcceptRejectRule.None;
            constraint.DeleteRule = Rule.Cascade;
            constraint.UpdateRule = Rule.Cascade;
        }

        private void LoadTypedTables(DataSet source)
        {
            if (source.Tables["Device"] != null)
            {
                base.Tables.Add(new DeviceDataTable(source.Tables["Device"]));
            }
            if (source.Tables["DeviceButton"] != null)
            {
                base.Tables.Add(new DeviceButtonDataTable(source.Tables["DeviceButton"]));
            }
            if (source.Tables["DeviceConfiguration"] != null)
            {
                base.Tables.Add(new DeviceConfigurationDataTable(source.Tables["DeviceConfiguration"]));
            }
            if (source.Tables["ButtonConfiguration"] != null)
            {
                base.Tables.Add(new ButtonConfigurationDataTable(source.Tables["ButtonConfiguration"]));
            }
            DataSetName = source.DataSetName;
            Prefix = source.Prefix;
            Namespace = source.Namespace;
            Locale = source.Locale;
            CaseSensitive = source.CaseSensitive;
            EnforceConstraints = source.EnforceConstraints;
            Merge(source, false, MissingSchemaAction.Add);
            InitVars();
        }

        private static XmlReader CreateSchemaReader(string schema)
        {
            XmlTextReader reader = new XmlTextReader(new StringReader(schema));
            reader.DtdProcessing = DtdProcessing.Prohibit;
            reader.XmlResolver = null;
            return reader;
        }

        private bool ShouldSerializeDevice()
        {
            return false;
        }

        private bool ShouldSerializeDeviceButton()
        {
            return false;
        }

        private bool ShouldSerializeDeviceConfiguration()
        {
            return false;
        }

        private bool ShouldSerializeButtonConfiguration()
        {
            return false;
        }

        private void SchemaChanged(object sender, CollectionChangeEventArgs e)
        {
            if (e.Action == CollectionChangeAction.Remove)
            {
                InitVars();
            }
        }

        public static XmlSchemaComplexType GetTypedDataSetSchema(XmlSchemaSet xs)
        {
            DeviceConfigDS dataSet = new DeviceConfigDS();
            XmlSchemaComplexType type = new XmlSchemaComplexType();
            XmlSchemaSequence sequence = new XmlSchemaSequence();
            XmlSchemaAny any = new XmlSchemaAny();
            any.Namespace = dataSet.Namespace;
            sequence.Items.Add(any);
            type.Particle = sequence;
            AddSchemaIfMissing(xs, dataSet.GetSchemaSerializable());
            return type;
        }

        internal static XmlSchemaComplexType CreateTypedTableSchema(XmlSchemaSet xs, string tableTypeName)
        {
            XmlSchemaComplexType type = new XmlSchemaComplexType();
            XmlSchemaSequence sequence = new XmlSchemaSequence();
            DeviceConfigDS dataSet = new DeviceConfigDS();

            XmlSchemaAny schemaAny = new XmlSchemaAny();
            schemaAny.Namespace = "http://www.w3.org/2001/XMLSchema";
            schemaAny.MinOccurs = 0;
            schemaAny.MaxOccurs = decimal.MaxValue;
            schemaAny.ProcessContents = XmlSchemaContentProcessing.Lax;
            sequence.Items.Add(schemaAny);

            XmlSchemaAny diffgramAny = new XmlSchemaAny();
            diffgramAny.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
            diffgramAny.MinOccurs = 1;
            diffgramAny.ProcessContents = XmlSchemaContentProcessing.Lax;
            sequence.Items.Add(diffgramAny);

            XmlSchemaAttribute namespaceAttribute = new XmlSchemaAttribute();
            namespaceAttribute.Name = "namespace";
            namespaceAttribute.FixedValue = dataSet.Namespace;
            type.Attributes.Add(namespaceAttribute);

            XmlSchemaAttribute tableTypeAttribute = new XmlSchemaAttribute();
            tableTypeAttribute.Name = "tableTypeName";
            tableTypeAttribute.FixedValue = tableTypeName;
            type.Attributes.Add(tableTypeAttribute);

            type.Particle = sequence;
            AddSchemaIfMissing(xs, dataSet.GetSchemaSerializable());
            return type;
        }

        private static void AddSchemaIfMissing(XmlSchemaSet schemaSet, XmlSchema schema)
        {
            if (schemaSet.Contains(schema.TargetNamespace))
            {
                using (MemoryStream newSchemaStream = new MemoryStream())
                using (MemoryStream existingSchemaStream = new MemoryStream())
                {
                    schema.Write(newSchemaStream);
                    foreach (XmlSchema existingSchema in schemaSet.Schemas(schema.TargetNamespace))
                    {
                        existingSchemaStream.SetLength(0);
                        existingSchema.Write(existingSchemaStream);
                        if (newSchemaStream.Length != existingSchemaStream.Length)
                        {
                            continue;
                        }
                        newSchemaStream.Position = 0;
                        existingSchemaStream.Position = 0;
                        while (newSchemaStream.Position != newSchemaStream.Length
                               && newSchemaStream.ReadByte() == existingSchemaStream.ReadByte())
                        {
                        }
                        if (newSchemaStream.Position == newSchemaStream.Length)
                        {
                            return;
                        }
                    }
                }
            }
            schemaSet.Add(schema);
        }

        internal static void CopyTableSettings(DataTable source, DataTable target)
        {
            target.TableName = source.TableName;
            if (source.CaseSensitive != source.DataSet.CaseSensitive)
            {
                target.CaseSensitive = source.CaseSensitive;
            }
            if (source.Locale.ToString() != source.DataSet.Locale.ToString())
            {
                target.Locale = source.Locale;
            }
            if (source.Namespace != source.DataSet.Namespace)
            {
                target.Namespace = source.Namespace;
            }
            target.Prefix = source.Prefix;
            target.MinimumCapacity = source.MinimumCapacity;
        }
        #endregion //Methods

        #region DeviceDataTable
        [Serializable]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [DebuggerNonUserCode]
        public class DeviceDataTable : TypedTableBase<DeviceRow>
        {
            private DataColumn columnLFH;
            private DataColumn columnName;
            private DataColumn columnImageName;

            public DeviceDataTable()
            {
                TableName = "Device";
                BeginInit();
                InitClass();
                EndInit();
            }

            internal DeviceDataTable(DataTable table)
            {
                CopyTableSettings(table, this);
            }

            protected DeviceDataTable(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            public DataColumn LFHColumn
            {
                get { return columnLFH; }
            }

            public DataColumn NameColumn
            {
                get { return columnName; }
            }

            public DataColumn ImageNameColumn
            {
                get { return columnImageName; }
            }

            [Browsable(false)]
            public int Count
            {
                get { return Rows.Count; }
            }

            public DeviceRow this[int index]
            {
                get { return (DeviceRow)Rows[index]; }
            }

            public event DeviceRowChangeEventHandler DeviceRowChanging;

            public event DeviceRowChangeEventHandler DeviceRowChanged;

            public event DeviceRowChangeEventHandler DeviceRowDeleting;

            public event DeviceRowChangeEventHandler DeviceRowDeleted;

            public void AddDeviceRow(DeviceRow row)
            {
                Rows.Add(row);
            }

            public DeviceRow AddDeviceRow(int LFH, string Name, string ImageName)
            {
                DeviceRow row = (DeviceRow)NewRow();
                row.ItemArray = new object[] { LFH, Name, ImageName };
                Rows.Add(row);
                return row;
            }

            public DeviceRow FindByLFH(int LFH)
            {
                return (DeviceRow)Rows.Find(new object[] { LFH });
            }

            public override DataTable Clone()
            {
                DeviceDataTable clone = (DeviceDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance()
            {
                return new DeviceDataTable();
            }

            internal void InitVars()
            {
                columnLFH = Columns["LFH"];
                columnName = Columns["Name"];
                columnImageName = Columns["ImageName"];
            }

            private void InitClass()
            {
                columnLFH = new DataColumn("LFH", typeof(int), null, MappingType.Element);
                Columns.Add(columnLFH);
                columnName = new DataColumn("Name", typeof(string), null, MappingType.Element);
                Columns.Add(columnName);
                columnImageName = new DataColumn("ImageName", typeof(string), null, MappingType.Element);
                Columns.Add(columnImageName);
                Constraints.Add(new UniqueConstraint("PK_Device", new DataColumn[] { columnLFH }, true));
                columnLFH.AllowDBNull = false;
                columnLFH.Unique = true;
                columnName.AllowDBNull = false;
                columnImageName.AllowDBNull = false;
            }

            public DeviceRow NewDeviceRow()
            {
                return (DeviceRow)NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DeviceRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(DeviceRow);
            }

            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (DeviceRowChanged != null)
                {
                    DeviceRowChanged(this, new DeviceRowChangeEvent((DeviceRow)e.Row, e.Action));
                }
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (DeviceRowChanging != null)
                {
                    DeviceRowChanging(this, new DeviceRowChangeEvent((DeviceRow)e.Row, e.Action));
                }
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (DeviceRowDeleted != null)
                {
                    DeviceRowDeleted(this, new DeviceRowChangeEvent((DeviceRow)e.Row, e.Action));
                }
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (DeviceRowDeleting != null)
                {
                    DeviceRowDeleting(this, new DeviceRowChangeEvent((DeviceRow)e.Row, e.Action));
                }
            }

            public void RemoveDeviceRow(DeviceRow row)
            {
                Rows.Remove(row);
            }

            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return CreateTypedTableSchema(xs, "DeviceDataTable");
            }
        }
        #endregion //DeviceDataTable

        #region DeviceButtonDataTable
        [Serializable]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [DebuggerNonUserCode]
        public class DeviceButtonDataTable : TypedTableBase<DeviceButtonRow>
        {
            private DataColumn columnLFH;
            private DataColumn columnListPosition;
            private DataColumn columnButtonId;
            private DataColumn columnImageName;
            private DataColumn columnButtonName;

            public DeviceButtonDataTable()
            {
                TableName = "DeviceButton";
                BeginInit();
                InitClass();
                EndInit();
            }

            internal DeviceButtonDataTable(DataTable table)
            {
                CopyTableSettings(table, this);
            }

            protected DeviceButtonDataTable(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            public DataColumn LFHColumn
            {
                get { return columnLFH; }
            }

            public DataColumn ListPositionColumn
            {
                get { return columnListPosition; }
            }

            public DataColumn ButtonIdColumn
            {
                get { return columnButtonId; }
            }

            public DataColumn ImageNameColumn
            {
                get { return columnImageName; }
            }

            public DataColumn ButtonNameColumn
            {
                get { return columnButtonName; }
            }

            [Browsable(false)]
            public int Count
            {
                get { return Rows.Count; }
            }

            public DeviceButtonRow this[int index]
            {
                get { return (DeviceButtonRow)Rows[index]; }
            }

            public event DeviceButtonRowChangeEventHandler DeviceButtonRowChanging;

            public event DeviceButtonRowChangeEventHandler DeviceButtonRowChanged;

            public event DeviceButtonRowChangeEventHandler DeviceButtonRowDeleting;

            public event DeviceButtonRowChangeEventHandler DeviceButtonRowDeleted;

            public void AddDeviceButtonRow(DeviceButtonRow row)
            {
                Rows.Add(row);
            }

            public DeviceButtonRow AddDeviceButtonRow(DeviceRow parentDeviceRowByFK_DeviceDeviceButton, int ListPosition, string ButtonId, string ImageName, string ButtonName)
            {
                DeviceButtonRow row = (DeviceButtonRow)NewRow();
                object[] values = new object[] { null, ListPosition, ButtonId, ImageName, ButtonName };
                if (parentDeviceRowByFK_DeviceDeviceButton != null)
                {
                    values[0] = parentDeviceRowByFK_DeviceDeviceButton[0];
                }
                row.ItemArray = values;
                Rows.Add(row);
                return row;
            }

            public DeviceButtonRow FindByLFHListPosition(int LFH, int ListPosition)
            {
                return (DeviceButtonRow)Rows.Find(new object[] { LFH, ListPosition });
            }

            public override DataTable Clone()
            {
                DeviceButtonDataTable clone = (DeviceButtonDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance()
            {
                return new DeviceButtonDataTable();
            }

            internal void InitVars()
            {
                columnLFH = Columns["LFH"];
                columnListPosition = Columns["ListPosition"];
                columnButtonId = Columns["ButtonId"];
                columnImageName = Columns["ImageName"];
                columnButtonName = Columns["ButtonName"];
            }

            private void InitClass()
            {
                columnLFH = new DataColumn("LFH", typeof(int), null, MappingType.Element);
                Columns.Add(columnLFH);
                columnListPosition = new DataColumn("ListPosition", typeof(int), null, MappingType.Element);
                Columns.Add(columnListPosition);
                columnButtonId = new DataColumn("ButtonId", typeof(string), null, MappingType.Element);
                Columns.Add(columnButtonId);
                columnImageName = new DataColumn("ImageName", typeof(string), null, MappingType.Element);
                Columns.Add(columnImageName);
                columnButtonName = new DataColumn("ButtonName", typeof(string), null, MappingType.Element);
                Columns.Add(columnButtonName);
                Constraints.Add(new UniqueConstraint("PK_DeviceButton", new DataColumn[] { columnLFH, columnListPosition }, true));
                columnLFH.AllowDBNull = false;
                columnListPosition.AllowDBNull = false;
                columnButtonId.AllowDBNull = false;
                columnImageName.AllowDBNull = false;
            }

            public DeviceButtonRow NewDeviceButtonRow()
            {
                return (DeviceButtonRow)NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DeviceButtonRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(DeviceButtonRow);
            }

            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (DeviceButtonRowChanged != null)
                {
                    DeviceButtonRowChanged(this, new DeviceButtonRowChangeEvent((DeviceButtonRow)e.Row, e.Action));
                }
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (DeviceButtonRowChanging != null)
                {
                    DeviceButtonRowChanging(this, new DeviceButtonRowChangeEvent((DeviceButtonRow)e.Row, e.Action));
                }
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (DeviceButtonRowDeleted != null)
                {
                    DeviceButtonRowDeleted(this, new DeviceButtonRowChangeEvent((DeviceButtonRow)e.Row, e.Action));
                }
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (DeviceButtonRowDeleting != null)
                {
                    DeviceButtonRowDeleting(this, new DeviceButtonRowChangeEvent((DeviceButtonRow)e.Row, e.Action));
                }
            }

            public void RemoveDeviceButtonRow(DeviceButtonRow row)
            {
                Rows.Remove(row);
            }

            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return CreateTypedTableSchema(xs, "DeviceButtonDataTable");
            }
        }
        #endregion //DeviceButtonDataTable

        #region DeviceConfigurationDataTable
        [Serializable]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [DebuggerNonUserCode]
        public class DeviceConfigurationDataTable : TypedTableBase<DeviceConfigurationRow>
        {
            private DataColumn columnLFH;
            private DataColumn columnEnableScrollWheel;
            private DataColumn columnEnableScrollWheelVolumeControl;
            private DataColumn columnEnableTrackball;
            private DataColumn columnEnableButtonClickSuppression;
            private DataColumn columnStandardPowerMode;
            private DataColumn columnLockDeviceSettings;
            private DataColumn columnTrackballSpeed;
            private DataColumn columnEnableDynamicCursor;
            private DataColumn columnPickAndDropDelay;
            private DataColumn columnEnableHapticalWarning;
            private DataColumn columnEnableAcousticWarning;
            private DataColumn columnSleepModeTime;
            private DataColumn columnPowerOffTime;
            private DataColumn columnOORDisconnectTimeoutSec;
            private DataColumn columnBarcodeScanModeHIDEvent;
            private DataColumn columnMicrophoneMotionControl;

            public DeviceConfigurationDataTable()
            {
                TableName = "DeviceConfiguration";
                BeginInit();
                InitClass();
                EndInit();
            }

            internal DeviceConfigurationDataTable(DataTable table)
            {
                CopyTableSettings(table, this);
            }

            protected DeviceConfigurationDataTable(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            public DataColumn LFHColumn
            {
                get { return columnLFH; }
            }

            public DataColumn EnableScrollWheelColumn
            {
                get { return columnEnableScrollWheel; }
            }

            public DataColumn EnableScrollWheelVolumeControlColumn
            {
                get { return columnEnableScrollWheelVolumeControl; }
            }

            public DataColumn EnableTrackballColumn
            {
                get { return columnEnableTrackball; }
            }

            public DataColumn EnableButtonClickSuppressionColumn
            {
                get { return columnEnableButtonClickSuppression; }
            }

            public DataColumn StandardPowerModeColumn
            {
                get { return columnStandardPowerMode; }
            }

            public DataColumn LockDeviceSettingsColumn
            {
                get { return columnLockDeviceSettings; }
            }

            public DataColumn TrackballSpeedColumn
            {
                get { return columnTrackballSpeed; }
            }

            public DataColumn EnableDynamicCursorColumn
            {
                get { return columnEnableDynamicCursor; }
            }

            public DataColumn PickAndDropDelayColumn
            {
                get { return columnPickAndDropDelay; }
            }

            public DataColumn EnableHapticalWarningColumn
            {
                get { return columnEnableHapticalWarning; }
            }

            public DataColumn EnableAcousticWarningColumn
            {
                get { return columnEnableAcousticWarning; }
            }

            public DataColumn SleepModeTimeColumn
            {
                get { return columnSleepModeTime; }
            }

            public DataColumn PowerOffTimeColumn
            {
                get { return columnPowerOffTime; }
            }

            public DataColumn OORDisconnectTimeoutSecColumn
            {
                get { return columnOORDisconnectTimeoutSec; }
            }

            public DataColumn BarcodeScanModeHIDEventColumn
            {
                get { return columnBarcodeScanModeHIDEvent; }
            }

            public DataColumn MicrophoneMotionControlColumn
            {
                get { return columnMicrophoneMotionControl; }
            }

            [Browsable(false)]
            public int Count
            {
                get { return Rows.Count; }
            }

            public DeviceConfigurationRow this[int index]
            {
                get { return (DeviceConfigurationRow)Rows[index]; }
            }

            public event DeviceConfigurationRowChangeEventHandler DeviceConfigurationRowChanging;

            public event DeviceConfigurationRowChangeEventHandler DeviceConfigurationRowChanged;

            public event DeviceConfigurationRowChangeEventHandler DeviceConfigurationRowDeleting;

            public event DeviceConfigurationRowChangeEventHandler DeviceConfigurationRowDeleted;

            public void AddDeviceConfigurationRow(DeviceConfigurationRow row)
            {
                Rows.Add(row);
            }

            public DeviceConfigurationRow AddDeviceConfigurationRow(DeviceRow parentDeviceRowByFK_DeviceDeviceConfiguration, bool EnableScrollWheel, bool EnableScrollWheelVolumeControl, bool EnableTrackball, bool EnableButtonClickSuppression, bool StandardPowerMode, bool LockDeviceSettings, int TrackballSpeed, bool EnableDynamicCursor, int PickAndDropDelay, bool EnableHapticalWarning, bool EnableAcousticWarning, int SleepModeTime, int PowerOffTime, int OORDisconnectTimeoutSec, bool BarcodeScanModeHIDEvent, int MicrophoneMotionControl)
            {
                DeviceConfigurationRow row = (DeviceConfigurationRow)NewRow();
                object[] values = new object[]
                {
                    null,
                    EnableScrollWheel,
                    EnableScrollWheelVolumeControl,
                    EnableTrackball,
                    EnableButtonClickSuppression,
                    StandardPowerMode,
                    LockDeviceSettings,
                    TrackballSpeed,
                    EnableDynamicCursor,
                    PickAndDropDelay,
                    EnableHapticalWarning,
                    EnableAcousticWarning,
                    SleepModeTime,
                    PowerOffTime,
                    OORDisconnectTimeoutSec,
                    BarcodeScanModeHIDEvent,
                    MicrophoneMotionControl
                };
                if (parentDeviceRowByFK_DeviceDeviceConfiguration != null)
                {
                    values[0] = parentDeviceRowByFK_DeviceDeviceConfiguration[0];
                }
                row.ItemArray = values;
                Rows.Add(row);
                return row;
            }

            public DeviceConfigurationRow FindByLFH(int LFH)
            {
                return (DeviceConfigurationRow)Rows.Find(new object[] { LFH });
            }

            public override DataTable Clone()
            {
                DeviceConfigurationDataTable clone = (DeviceConfigurationDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance()
            {
                return new DeviceConfigurationDataTable();
            }

            internal void InitVars()
            {
                columnLFH = Columns["LFH"];
                columnEnableScrollWheel = Columns["EnableScrollWheel"];
                columnEnableScrollWheelVolumeControl = Columns["EnableScrollWheelVolumeControl"];
                columnEnableTrackball = Columns["EnableTrackball"];
                columnEnableButtonClickSuppression = Columns["EnableButtonClickSuppression"];
                columnStandardPowerMode = Columns["StandardPowerMode"];
                columnLockDeviceSettings = Columns["LockDeviceSettings"];
                columnTrackballSpeed = Columns["TrackballSpeed"];
                columnEnableDynamicCursor = Columns["EnableDynamicCursor"];
                columnPickAndDropDelay = Columns["PickAndDropDelay"];
                columnEnableHapticalWarning = Columns["EnableHapticalWarning"];
                columnEnableAcousticWarning = Columns["EnableAcousticWarning"];
                columnSleepModeTime = Columns["SleepModeTime"];
                columnPowerOffTime = Columns["PowerOffTime"];
                columnOORDisconnectTimeoutSec = Columns["OORDisconnectTimeoutSec"];
                columnBarcodeScanModeHIDEvent = Columns["BarcodeScanModeHIDEvent"];
                columnMicrophoneMotionControl = Columns["MicrophoneMotionControl"];
            }

            private void InitClass()
            {
                columnLFH = new DataColumn("LFH", typeof(int), null, MappingType.Element);
                Columns.Add(columnLFH);
                columnEnableScrollWheel = new DataColumn("EnableScrollWheel", typeof(bool), null, MappingType.Element);
                Columns.Add(columnEnableScrollWheel);
                columnEnableScrollWheelVolumeControl = new DataColumn("EnableScrollWheelVolumeControl", typeof(bool), null, MappingType.Element);
                Columns.Add(columnEnableScrollWheelVolumeControl);
                columnEnableTrackball = new DataColumn("EnableTrackball", typeof(bool), null, MappingType.Element);
                Columns.Add(columnEnableTrackball);
                columnEnableButtonClickSuppression = new DataColumn("EnableButtonClickSuppression", typeof(bool), null, MappingType.Element);
                Columns.Add(columnEnableButtonClickSuppression);
                columnStandardPowerMode = new DataColumn("StandardPowerMode", typeof(bool), null, MappingType.Element);
                Columns.Add(columnStandardPowerMode);
                columnLockDeviceSettings = new DataColumn("LockDeviceSettings", typeof(bool), null, MappingType.Element);
                Columns.Add(columnLockDeviceSettings);
                columnTrackballSpeed = new DataColumn("TrackballSpeed", typeof(int), null, MappingType.Element);
                Columns.Add(columnTrackballSpeed);
                columnEnableDynamicCursor = new DataColumn("EnableDynamicCursor", typeof(bool), null, MappingType.Element);
                Columns.Add(columnEnableDynamicCursor);
                columnPickAndDropDelay = new DataColumn("PickAndDropDelay", typeof(int), null, MappingType.Element);
                Columns.Add(columnPickAndDropDelay);
                columnEnableHapticalWarning = new DataColumn("EnableHapticalWarning", typeof(bool), null, MappingType.Element);
                Columns.Add(columnEnableHapticalWarning);
                columnEnableAcousticWarning = new DataColumn("EnableAcousticWarning", typeof(bool), null, MappingType.Element);
                Columns.Add(columnEnableAcousticWarning);
                columnSleepModeTime = new DataColumn("SleepModeTime", typeof(int), null, MappingType.Element);
                Columns.Add(columnSleepModeTime);
                columnPowerOffTime = new DataColumn("PowerOffTime", typeof(int), null, MappingType.Element);
                Columns.Add(columnPowerOffTime);
                columnOORDisconnectTimeoutSec = new DataColumn("OORDisconnectTimeoutSec", typeof(int), null, MappingType.Element);
                Columns.Add(columnOORDisconnectTimeoutSec);
                columnBarcodeScanModeHIDEvent = new DataColumn("BarcodeScanModeHIDEvent", typeof(bool), null, MappingType.Element);
                Columns.Add(columnBarcodeScanModeHIDEvent);
                columnMicrophoneMotionControl = new DataColumn("MicrophoneMotionControl", typeof(int), null, MappingType.Element);
                Columns.Add(columnMicrophoneMotionControl);
                Constraints.Add(new UniqueConstraint("PK_DeviceConfiguration", new DataColumn[] { columnLFH }, true));
                columnLFH.AllowDBNull = false;
                columnLFH.Unique = true;
                columnEnableScrollWheel.AllowDBNull = false;
                columnEnableScrollWheelVolumeControl.AllowDBNull = false;
                columnEnableTrackball.AllowDBNull = false;
                columnEnableButtonClickSuppression.AllowDBNull = false;
                columnStandardPowerMode.AllowDBNull = false;
                columnLockDeviceSettings.AllowDBNull = false;
                columnTrackballSpeed.AllowDBNull = false;
                columnTrackballSpeed.DefaultValue = 3;
                columnOORDisconnectTimeoutSec.DefaultValue = 0;
            }

            public DeviceConfigurationRow NewDeviceConfigurationRow()
            {
                return (DeviceConfigurationRow)NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new DeviceConfigurationRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(DeviceConfigurationRow);
            }

            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (DeviceConfigurationRowChanged != null)
                {
                    DeviceConfigurationRowChanged(this, new DeviceConfigurationRowChangeEvent((DeviceConfigurationRow)e.Row, e.Action));
                }
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (DeviceConfigurationRowChanging != null)
                {
                    DeviceConfigurationRowChanging(this, new DeviceConfigurationRowChangeEvent((DeviceConfigurationRow)e.Row, e.Action));
                }
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (DeviceConfigurationRowDeleted != null)
                {
                    DeviceConfigurationRowDeleted(this, new DeviceConfigurationRowChangeEvent((DeviceConfigurationRow)e.Row, e.Action));
                }
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (DeviceConfigurationRowDeleting != null)
                {
                    DeviceConfigurationRowDeleting(this, new DeviceConfigurationRowChangeEvent((DeviceConfigurationRow)e.Row, e.Action));
                }
            }

            public void RemoveDeviceConfigurationRow(DeviceConfigurationRow row)
            {
                Rows.Remove(row);
            }

            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return CreateTypedTableSchema(xs, "DeviceConfigurationDataTable");
            }
        }
        #endregion //DeviceConfigurationDataTable

        #region ButtonConfigurationDataTable
        [Serializable]
        [XmlSchemaProvider("GetTypedTableSchema")]
        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [DebuggerNonUserCode]
        public class ButtonConfigurationDataTable : TypedTableBase<ButtonConfigurationRow>
        {
            private DataColumn columnLFH;
            private DataColumn columnButtonId;
            private DataColumn columnEventId;
            private DataColumn columnMapBarcode;

            public ButtonConfigurationDataTable()
            {
                TableName = "ButtonConfiguration";
                BeginInit();
                InitClass();
                EndInit();
            }

            internal ButtonConfigurationDataTable(DataTable table)
            {
                CopyTableSettings(table, this);
            }

            protected ButtonConfigurationDataTable(SerializationInfo info, StreamingContext context)
                : base(info, context)
            {
                InitVars();
            }

            public DataColumn LFHColumn
            {
                get { return columnLFH; }
            }

            public DataColumn ButtonIdColumn
            {
                get { return columnButtonId; }
            }

            public DataColumn EventIdColumn
            {
                get { return columnEventId; }
            }

            public DataColumn MapBarcodeColumn
            {
                get { return columnMapBarcode; }
            }

            [Browsable(false)]
            public int Count
            {
                get { return Rows.Count; }
            }

            public ButtonConfigurationRow this[int index]
            {
                get { return (ButtonConfigurationRow)Rows[index]; }
            }

            public event ButtonConfigurationRowChangeEventHandler ButtonConfigurationRowChanging;

            public event ButtonConfigurationRowChangeEventHandler ButtonConfigurationRowChanged;

            public event ButtonConfigurationRowChangeEventHandler ButtonConfigurationRowDeleting;

            public event ButtonConfigurationRowChangeEventHandler ButtonConfigurationRowDeleted;

            public void AddButtonConfigurationRow(ButtonConfigurationRow row)
            {
                Rows.Add(row);
            }

            public ButtonConfigurationRow AddButtonConfigurationRow(DeviceRow parentDeviceRowByFK_DeviceButtonConfiguration, string ButtonId, string EventId, bool MapBarcode)
            {
                ButtonConfigurationRow row = (ButtonConfigurationRow)NewRow();
                object[] values = new object[] { null, ButtonId, EventId, MapBarcode };
                if (parentDeviceRowByFK_DeviceButtonConfiguration != null)
                {
                    values[0] = parentDeviceRowByFK_DeviceButtonConfiguration[0];
                }
                row.ItemArray = values;
                Rows.Add(row);
                return row;
            }

            public ButtonConfigurationRow FindByLFHButtonId(int LFH, string ButtonId)
            {
                return (ButtonConfigurationRow)Rows.Find(new object[] { LFH, ButtonId });
            }

            public override DataTable Clone()
            {
                ButtonConfigurationDataTable clone = (ButtonConfigurationDataTable)base.Clone();
                clone.InitVars();
                return clone;
            }

            protected override DataTable CreateInstance()
            {
                return new ButtonConfigurationDataTable();
            }

            internal void InitVars()
            {
                columnLFH = Columns["LFH"];
                columnButtonId = Columns["ButtonId"];
                columnEventId = Columns["EventId"];
                columnMapBarcode = Columns["MapBarcode"];
            }

            private void InitClass()
            {
                columnLFH = new DataColumn("LFH", typeof(int), null, MappingType.Element);
                Columns.Add(columnLFH);
                columnButtonId = new DataColumn("ButtonId", typeof(string), null, MappingType.Element);
                Columns.Add(columnButtonId);
                columnEventId = new DataColumn("EventId", typeof(string), null, MappingType.Element);
                Columns.Add(columnEventId);
                columnMapBarcode = new DataColumn("MapBarcode", typeof(bool), null, MappingType.Element);
                Columns.Add(columnMapBarcode);
                Constraints.Add(new UniqueConstraint("PK_ButtonConfiguration", new DataColumn[] { columnLFH, columnButtonId }, true));
                columnLFH.AllowDBNull = false;
                columnButtonId.AllowDBNull = false;
            }

            public ButtonConfigurationRow NewButtonConfigurationRow()
            {
                return (ButtonConfigurationRow)NewRow();
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new ButtonConfigurationRow(builder);
            }

            protected override Type GetRowType()
            {
                return typeof(ButtonConfigurationRow);
            }

            protected override void OnRowChanged(DataRowChangeEventArgs e)
            {
                base.OnRowChanged(e);
                if (ButtonConfigurationRowChanged != null)
                {
                    ButtonConfigurationRowChanged(this, new ButtonConfigurationRowChangeEvent((ButtonConfigurationRow)e.Row, e.Action));
                }
            }

            protected override void OnRowChanging(DataRowChangeEventArgs e)
            {
                base.OnRowChanging(e);
                if (ButtonConfigurationRowChanging != null)
                {
                    ButtonConfigurationRowChanging(this, new ButtonConfigurationRowChangeEvent((ButtonConfigurationRow)e.Row, e.Action));
                }
            }

            protected override void OnRowDeleted(DataRowChangeEventArgs e)
            {
                base.OnRowDeleted(e);
                if (ButtonConfigurationRowDeleted != null)
                {
                    ButtonConfigurationRowDeleted(this, new ButtonConfigurationRowChangeEvent((ButtonConfigurationRow)e.Row, e.Action));
                }
            }

            protected override void OnRowDeleting(DataRowChangeEventArgs e)
            {
                base.OnRowDeleting(e);
                if (ButtonConfigurationRowDeleting != null)
                {
                    ButtonConfigurationRowDeleting(this, new ButtonConfigurationRowChangeEvent((ButtonConfigurationRow)e.Row, e.Action));
                }
            }

            public void RemoveButtonConfigurationRow(ButtonConfigurationRow row)
            {
                Rows.Remove(row);
            }

            public static XmlSchemaComplexType GetTypedTableSchema(XmlSchemaSet xs)
            {
                return CreateTypedTableSchema(xs, "ButtonConfigurationDataTable");
            }
        }
        #endregion //ButtonConfigurationDataTable

        #region Rows
        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [DebuggerNonUserCode]
        public class DeviceRow : DataRow
        {
            private DeviceDataTable tableDevice;

            internal DeviceRow(DataRowBuilder rb)
                : base(rb)
            {
                tableDevice = (DeviceDataTable)Table;
            }

            public int LFH
            {
                get { return (int)this[tableDevice.LFHColumn]; }
                set { this[tableDevice.LFHColumn] = value; }
            }

            public string Name
            {
                get { return (string)this[tableDevice.NameColumn]; }
                set { this[tableDevice.NameColumn] = value; }
            }

            public string ImageName
            {
                get { return (string)this[tableDevice.ImageNameColumn]; }
                set { this[tableDevice.ImageNameColumn] = value; }
            }

            public ButtonConfigurationRow[] GetButtonConfigurationRows()
            {
                if (Table.ChildRelations["FK_DeviceButtonConfiguration"] == null)
                {
                    return new ButtonConfigurationRow[0];
                }
                return (ButtonConfigurationRow[])GetChildRows(Table.ChildRelations["FK_DeviceButtonConfiguration"]);
            }

            public DeviceConfigurationRow[] GetDeviceConfigurationRows()
            {
                if (Table.ChildRelations["FK_DeviceDeviceConfiguration"] == null)
                {
                    return new DeviceConfigurationRow[0];
                }
                return (DeviceConfigurationRow[])GetChildRows(Table.ChildRelations["FK_DeviceDeviceConfiguration"]);
            }

            public DeviceButtonRow[] GetDeviceButtonRows()
            {
                if (Table.ChildRelations["FK_DeviceDeviceButton"] == null)
                {
                    return new DeviceButtonRow[0];
                }
                return (DeviceButtonRow[])GetChildRows(Table.ChildRelations["FK_DeviceDeviceButton"]);
            }
        }

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [DebuggerNonUserCode]
        public class DeviceButtonRow : DataRow
        {
            private DeviceButtonDataTable tableDeviceButton;

            internal DeviceButtonRow(DataRowBuilder rb)
                : base(rb)
            {
                tableDeviceButton = (DeviceButtonDataTable)Table;
            }

            public int LFH
            {
                get { return (int)this[tableDeviceButton.LFHColumn]; }
                set { this[tableDeviceButton.LFHColumn] = value; }
            }

            public int ListPosition
            {
                get { return (int)this[tableDeviceButton.ListPositionColumn]; }
                set { this[tableDeviceButton.ListPositionColumn] = value; }
            }

            public string ButtonId
            {
                get { return (string)this[tableDeviceButton.ButtonIdColumn]; }
                set { this[tableDeviceButton.ButtonIdColumn] = value; }
            }

            public string ImageName
            {
                get { return (string)this[tableDeviceButton.ImageNameColumn]; }
                set { this[tableDeviceButton.ImageNameColumn] = value; }
            }

            public string ButtonName
            {
                get
                {
                    try
                    {
                        return (string)this[tableDeviceButton.ButtonNameColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'ButtonName' in table 'DeviceButton' is DBNull.", e);
                    }
                }
                set { this[tableDeviceButton.ButtonNameColumn] = value; }
            }

            public DeviceConfigDS.DeviceRow DeviceRow
            {
                get { return (DeviceConfigDS.DeviceRow)GetParentRow(Table.ParentRelations["FK_DeviceDeviceButton"]); }
                set { SetParentRow(value, Table.ParentRelations["FK_DeviceDeviceButton"]); }
            }

            public bool IsButtonNameNull()
            {
                return IsNull(tableDeviceButton.ButtonNameColumn);
            }

            public void SetButtonNameNull()
            {
                this[tableDeviceButton.ButtonNameColumn] = Convert.DBNull;
            }
        }

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [DebuggerNonUserCode]
        public class DeviceConfigurationRow : DataRow
        {
            private DeviceConfigurationDataTable tableDeviceConfiguration;

            internal DeviceConfigurationRow(DataRowBuilder rb)
                : base(rb)
            {
                tableDeviceConfiguration = (DeviceConfigurationDataTable)Table;
            }

            public int LFH
            {
                get { return (int)this[tableDeviceConfiguration.LFHColumn]; }
                set { this[tableDeviceConfiguration.LFHColumn] = value; }
            }

            public bool EnableScrollWheel
            {
                get { return (bool)this[tableDeviceConfiguration.EnableScrollWheelColumn]; }
                set { this[tableDeviceConfiguration.EnableScrollWheelColumn] = value; }
            }

            public bool EnableScrollWheelVolumeControl
            {
                get { return (bool)this[tableDeviceConfiguration.EnableScrollWheelVolumeControlColumn]; }
                set { this[tableDeviceConfiguration.EnableScrollWheelVolumeControlColumn] = value; }
            }

            public bool EnableTrackball
            {
                get { return (bool)this[tableDeviceConfiguration.EnableTrackballColumn]; }
                set { this[tableDeviceConfiguration.EnableTrackballColumn] = value; }
            }

            public bool EnableButtonClickSuppression
            {
                get { return (bool)this[tableDeviceConfiguration.EnableButtonClickSuppressionColumn]; }
                set { this[tableDeviceConfiguration.EnableButtonClickSuppressionColumn] = value; }
            }

            public bool StandardPowerMode
            {
                get { return (bool)this[tableDeviceConfiguration.StandardPowerModeColumn]; }
                set { this[tableDeviceConfiguration.StandardPowerModeColumn] = value; }
            }

            public bool LockDeviceSettings
            {
                get { return (bool)this[tableDeviceConfiguration.LockDeviceSettingsColumn]; }
                set { this[tableDeviceConfiguration.LockDeviceSettingsColumn] = value; }
            }

            public int TrackballSpeed
            {
                get { return (int)this[tableDeviceConfiguration.TrackballSpeedColumn]; }
                set { this[tableDeviceConfiguration.TrackballSpeedColumn] = value; }
            }

            public bool EnableDynamicCursor
            {
                get
                {
                    try
                    {
                        return (bool)this[tableDeviceConfiguration.EnableDynamicCursorColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'EnableDynamicCursor' in table 'DeviceConfiguration' is DBNull.", e);
                    }
                }
                set { this[tableDeviceConfiguration.EnableDynamicCursorColumn] = value; }
            }

            public int PickAndDropDelay
            {
                get
                {
                    try
                    {
                        return (int)this[tableDeviceConfiguration.PickAndDropDelayColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'PickAndDropDelay' in table 'DeviceConfiguration' is DBNull.", e);
                    }
                }
                set { this[tableDeviceConfiguration.PickAndDropDelayColumn] = value; }
            }

            public bool EnableHapticalWarning
            {
                get
                {
                    try
                    {
                        return (bool)this[tableDeviceConfiguration.EnableHapticalWarningColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'EnableHapticalWarning' in table 'DeviceConfiguration' is DBNull.", e);
                    }
                }
                set { this[tableDeviceConfiguration.EnableHapticalWarningColumn] = value; }
            }

            public bool EnableAcousticWarning
            {
                get
                {
                    try
                    {
                        return (bool)this[tableDeviceConfiguration.EnableAcousticWarningColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'EnableAcousticWarning' in table 'DeviceConfiguration' is DBNull.", e);
                    }
                }
                set { this[tableDeviceConfiguration.EnableAcousticWarningColumn] = value; }
            }

            public int SleepModeTime
            {
                get
                {
                    try
                    {
                        return (int)this[tableDeviceConfiguration.SleepModeTimeColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'SleepModeTime' in table 'DeviceConfiguration' is DBNull.", e);
                    }
                }
                set { this[tableDeviceConfiguration.SleepModeTimeColumn] = value; }
            }

            public int PowerOffTime
            {
                get
                {
                    try
                    {
                        return (int)this[tableDeviceConfiguration.PowerOffTimeColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'PowerOffTime' in table 'DeviceConfiguration' is DBNull.", e);
                    }
                }
                set { this[tableDeviceConfiguration.PowerOffTimeColumn] = value; }
            }

            public int OORDisconnectTimeoutSec
            {
                get
                {
                    try
                    {
                        return (int)this[tableDeviceConfiguration.OORDisconnectTimeoutSecColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'OORDisconnectTimeoutSec' in table 'DeviceConfiguration' is DBNull.", e);
                    }
                }
                set { this[tableDeviceConfiguration.OORDisconnectTimeoutSecColumn] = value; }
            }

            public bool BarcodeScanModeHIDEvent
            {
                get
                {
                    try
                    {
                        return (bool)this[tableDeviceConfiguration.BarcodeScanModeHIDEventColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'BarcodeScanModeHIDEvent' in table 'DeviceConfiguration' is DBNull.", e);
                    }
                }
                set { this[tableDeviceConfiguration.BarcodeScanModeHIDEventColumn] = value; }
            }

            public int MicrophoneMotionControl
            {
                get
                {
                    try
                    {
                        return (int)this[tableDeviceConfiguration.MicrophoneMotionControlColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'MicrophoneMotionControl' in table 'DeviceConfiguration' is DBNull.", e);
                    }
                }
                set { this[tableDeviceConfiguration.MicrophoneMotionControlColumn] = value; }
            }

            public DeviceConfigDS.DeviceRow DeviceRow
            {
                get { return (DeviceConfigDS.DeviceRow)GetParentRow(Table.ParentRelations["FK_DeviceDeviceConfiguration"]); }
                set { SetParentRow(value, Table.ParentRelations["FK_DeviceDeviceConfiguration"]); }
            }

            public bool IsEnableDynamicCursorNull()
            {
                return IsNull(tableDeviceConfiguration.EnableDynamicCursorColumn);
            }

            public void SetEnableDynamicCursorNull()
            {
                this[tableDeviceConfiguration.EnableDynamicCursorColumn] = Convert.DBNull;
            }

            public bool IsPickAndDropDelayNull()
            {
                return IsNull(tableDeviceConfiguration.PickAndDropDelayColumn);
            }

            public void SetPickAndDropDelayNull()
            {
                this[tableDeviceConfiguration.PickAndDropDelayColumn] = Convert.DBNull;
            }

            public bool IsEnableHapticalWarningNull()
            {
                return IsNull(tableDeviceConfiguration.EnableHapticalWarningColumn);
            }

            public void SetEnableHapticalWarningNull()
            {
                this[tableDeviceConfiguration.EnableHapticalWarningColumn] = Convert.DBNull;
            }

            public bool IsEnableAcousticWarningNull()
            {
                return IsNull(tableDeviceConfiguration.EnableAcousticWarningColumn);
            }

            public void SetEnableAcousticWarningNull()
            {
                this[tableDeviceConfiguration.EnableAcousticWarningColumn] = Convert.DBNull;
            }

            public bool IsSleepModeTimeNull()
            {
                return IsNull(tableDeviceConfiguration.SleepModeTimeColumn);
            }

            public void SetSleepModeTimeNull()
            {
                this[tableDeviceConfiguration.SleepModeTimeColumn] = Convert.DBNull;
            }

            public bool IsPowerOffTimeNull()
            {
                return IsNull(tableDeviceConfiguration.PowerOffTimeColumn);
            }

            public void SetPowerOffTimeNull()
            {
                this[tableDeviceConfiguration.PowerOffTimeColumn] = Convert.DBNull;
            }

            public bool IsOORDisconnectTimeoutSecNull()
            {
                return IsNull(tableDeviceConfiguration.OORDisconnectTimeoutSecColumn);
            }

            public void SetOORDisconnectTimeoutSecNull()
            {
                this[tableDeviceConfiguration.OORDisconnectTimeoutSecColumn] = Convert.DBNull;
            }

            public bool IsBarcodeScanModeHIDEventNull()
            {
                return IsNull(tableDeviceConfiguration.BarcodeScanModeHIDEventColumn);
            }

            public void SetBarcodeScanModeHIDEventNull()
            {
                this[tableDeviceConfiguration.BarcodeScanModeHIDEventColumn] = Convert.DBNull;
            }

            public bool IsMicrophoneMotionControlNull()
            {
                return IsNull(tableDeviceConfiguration.MicrophoneMotionControlColumn);
            }

            public void SetMicrophoneMotionControlNull()
            {
                this[tableDeviceConfiguration.MicrophoneMotionControlColumn] = Convert.DBNull;
            }
        }

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [DebuggerNonUserCode]
        public class ButtonConfigurationRow : DataRow
        {
            private ButtonConfigurationDataTable tableButtonConfiguration;

            internal ButtonConfigurationRow(DataRowBuilder rb)
                : base(rb)
            {
                tableButtonConfiguration = (ButtonConfigurationDataTable)Table;
            }

            public int LFH
            {
                get { return (int)this[tableButtonConfiguration.LFHColumn]; }
                set { this[tableButtonConfiguration.LFHColumn] = value; }
            }

            public string ButtonId
            {
                get { return (string)this[tableButtonConfiguration.ButtonIdColumn]; }
                set { this[tableButtonConfiguration.ButtonIdColumn] = value; }
            }

            public string EventId
            {
                get
                {
                    try
                    {
                        return (string)this[tableButtonConfiguration.EventIdColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'EventId' in table 'ButtonConfiguration' is DBNull.", e);
                    }
                }
                set { this[tableButtonConfiguration.EventIdColumn] = value; }
            }

            public bool MapBarcode
            {
                get
                {
                    try
                    {
                        return (bool)this[tableButtonConfiguration.MapBarcodeColumn];
                    }
                    catch (InvalidCastException e)
                    {
                        throw new StrongTypingException("The value for column 'MapBarcode' in table 'ButtonConfiguration' is DBNull.", e);
                    }
                }
                set { this[tableButtonConfiguration.MapBarcodeColumn] = value; }
            }

            public DeviceConfigDS.DeviceRow DeviceRow
            {
                get { return (DeviceConfigDS.DeviceRow)GetParentRow(Table.ParentRelations["FK_DeviceButtonConfiguration"]); }
                set { SetParentRow(value, Table.ParentRelations["FK_DeviceButtonConfiguration"]); }
            }

            public bool IsEventIdNull()
            {
                return IsNull(tableButtonConfiguration.EventIdColumn);
            }

            public void SetEventIdNull()
            {
                this[tableButtonConfiguration.EventIdColumn] = Convert.DBNull;
            }

            public bool IsMapBarcodeNull()
            {
                return IsNull(tableButtonConfiguration.MapBarcodeColumn);
            }

            public void SetMapBarcodeNull()
            {
                this[tableButtonConfiguration.MapBarcodeColumn] = Convert.DBNull;
            }
        }
        #endregion //Rows

        #region Row change events
        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [DebuggerNonUserCode]
        public class DeviceRowChangeEvent : EventArgs
        {
            private DeviceRow eventRow;
            private DataRowAction eventAction;

            public DeviceRowChangeEvent(DeviceRow row, DataRowAction action)
            {
                eventRow = row;
                eventAction = action;
            }

            public DeviceRow Row
            {
                get { return eventRow; }
            }

            public DataRowAction Action
            {
                get { return eventAction; }
            }
        }

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [DebuggerNonUserCode]
        public class DeviceButtonRowChangeEvent : EventArgs
        {
            private DeviceButtonRow eventRow;
            private DataRowAction eventAction;

            public DeviceButtonRowChangeEvent(DeviceButtonRow row, DataRowAction action)
            {
                eventRow = row;
                eventAction = action;
            }

            public DeviceButtonRow Row
            {
                get { return eventRow; }
            }

            public DataRowAction Action
            {
                get { return eventAction; }
            }
        }

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [DebuggerNonUserCode]
        public class DeviceConfigurationRowChangeEvent : EventArgs
        {
            private DeviceConfigurationRow eventRow;
            private DataRowAction eventAction;

            public DeviceConfigurationRowChangeEvent(DeviceConfigurationRow row, DataRowAction action)
            {
                eventRow = row;
                eventAction = action;
            }

            public DeviceConfigurationRow Row
            {
                get { return eventRow; }
            }

            public DataRowAction Action
            {
                get { return eventAction; }
            }
        }

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        [DebuggerNonUserCode]
        public class ButtonConfigurationRowChangeEvent : EventArgs
        {
            private ButtonConfigurationRow eventRow;
            private DataRowAction eventAction;

            public ButtonConfigurationRowChangeEvent(ButtonConfigurationRow row, DataRowAction action)
            {
                eventRow = row;
                eventAction = action;
            }

            public ButtonConfigurationRow Row
            {
                get { return eventRow; }
            }

            public DataRowAction Action
            {
                get { return eventAction; }
            }
        }

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public delegate void ButtonConfigurationRowChangeEventHandler(object sender, ButtonConfigurationRowChangeEvent e);

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public delegate void DeviceButtonRowChangeEventHandler(object sender, DeviceButtonRowChangeEvent e);

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public delegate void DeviceConfigurationRowChangeEventHandler(object sender, DeviceConfigurationRowChangeEvent e);

        [GeneratedCode("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public delegate void DeviceRowChangeEventHandler(object sender, DeviceRowChangeEvent e);
        #endregion //Row change events
    }
}
