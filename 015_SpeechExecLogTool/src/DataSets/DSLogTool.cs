/*
 * Stores log components in two DataTables: one row per component in T_Components and one row per
 * sub-component in T_SubComponents, where each sub-component row names its parent by text rather
 * than by key. Each table overrides row creation, so NewRow and Clone give the typed row and table
 * classes. Their properties reach the cells through the DataColumn objects the table constructor
 * stored. Text properties go through GetText, so an unset cell reads as null, and an unset lock
 * flag reads as false. The tables are linked only by a relation without constraints, so parent and
 * child rows may be added in any order.
 */
using System;
using System.Data;

namespace SpeechExecLogTool.DataSets
{
    /// <summary>
    /// Typed data set of log components: T_Components (first table) and T_SubComponents, joined by
    /// the relation C_ComponentName → C_ParentComponentName (no constraint, so sub-component rows
    /// may stand alone, as in the built-in component lists). Text columns read DBNull as null;
    /// C_Locked defaults to false.
    /// </summary>
    internal class DSLogTool : DataSet
    {
        /// <summary>
        /// These are the same instances that are added to Tables, so a row reached through a typed
        /// property or through Tables belongs to the same table.
        /// </summary>
        private T_ComponentsDataTable m_tableComponents;
        private T_SubComponentsDataTable m_tableSubComponents;

        /// <summary>
        /// Creates the empty data set with its tables and relation.
        /// </summary>
        internal DSLogTool()
        {
            DataSetName = "DSLogTool";
            m_tableComponents = new T_ComponentsDataTable();
            m_tableSubComponents = new T_SubComponentsDataTable();
            // Both tables must be in Tables before the relation is added, because a DataRelation
            // can only join tables of the data set that holds it; adding the relation first would
            // throw.
            Tables.Add(m_tableComponents);
            Tables.Add(m_tableSubComponents);
            // The false argument creates no unique or foreign-key constraint. Component names may
            // therefore repeat, and a sub-component row whose parent name has no T_Components row
            // can still be added. Child rows are matched by the text of C_ParentComponentName
            // against C_ComponentName.
            Relations.Add(new DataRelation("R_Components_SubComponents", m_tableComponents.C_ComponentNameColumn,
                m_tableSubComponents.C_ParentComponentNameColumn, false));
        }

        /// <summary>
        /// The components.
        /// </summary>
        internal T_ComponentsDataTable T_Components
        {
            get { return m_tableComponents; }
        }

        /// <summary>
        /// The sub-components.
        /// </summary>
        internal T_SubComponentsDataTable T_SubComponents
        {
            get { return m_tableSubComponents; }
        }

        /// <summary>
        /// Value of a text column, null for DBNull.
        /// </summary>
        internal static string GetText(DataRow row, DataColumn column)
        {
            // Every column read this way is typed string, so the cast holds. An unset cell holds
            // DBNull and gives null, while an empty string stays "".
            object value = row[column];
            return value == DBNull.Value ? null : (string)value;
        }

        /// <summary>
        /// The component table.
        /// </summary>
        internal class T_ComponentsDataTable : DataTable
        {
            internal T_ComponentsDataTable() : base("T_Components")
            {
                // Each Add returns the new column, which is kept for the row properties. The order
                // of these calls is also the order of the row's ItemArray.
                C_ComponentNameColumn = Columns.Add("C_ComponentName", typeof(string));
                C_LogLevelColumn = Columns.Add("C_LogLevel", typeof(string));
                C_LogFilePathColumn = Columns.Add("C_LogFilePath", typeof(string));
            }

            internal DataColumn C_ComponentNameColumn { get; private set; }
            internal DataColumn C_LogLevelColumn { get; private set; }
            internal DataColumn C_LogFilePathColumn { get; private set; }

            /// <summary>
            /// A new, detached row.
            /// </summary>
            internal T_ComponentsRow NewT_ComponentsRow()
            {
                // NewRow builds the row through NewRowFromBuilder below, so the cast holds. The
                // row stays detached until AddT_ComponentsRow adds it.
                return (T_ComponentsRow)NewRow();
            }

            /// <summary>
            /// Adds the row.
            /// </summary>
            internal void AddT_ComponentsRow(T_ComponentsRow row)
            {
                Rows.Add(row);
            }

            /// <summary>
            /// These three overrides keep the table typed: NewRow creates rows through
            /// NewRowFromBuilder, and a copy made by Clone starts from CreateInstance, so it is a
            /// T_ComponentsDataTable again.
            /// </summary>
            protected override Type GetRowType()
            {
                return typeof(T_ComponentsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new T_ComponentsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new T_ComponentsDataTable();
            }
        }

        /// <summary>
        /// The sub-component table.
        /// </summary>
        internal class T_SubComponentsDataTable : DataTable
        {
            internal T_SubComponentsDataTable() : base("T_SubComponents")
            {
                // The parent name comes first and is the child column of the relation built in the
                // DSLogTool constructor.
                C_ParentComponentNameColumn = Columns.Add("C_ParentComponentName", typeof(string));
                C_ComponentNameColumn = Columns.Add("C_ComponentName", typeof(string));
                C_LogLevelColumn = Columns.Add("C_LogLevel", typeof(string));
                C_LockedColumn = Columns.Add("C_Locked", typeof(bool));
                // New rows start unlocked unless C_Locked is set. A cell set to DBNull is still
                // read as false by the row's getter.
                C_LockedColumn.DefaultValue = false;
                C_LogFilePathColumn = Columns.Add("C_LogFilePath", typeof(string));
            }

            internal DataColumn C_ParentComponentNameColumn { get; private set; }
            internal DataColumn C_ComponentNameColumn { get; private set; }
            internal DataColumn C_LogLevelColumn { get; private set; }
            internal DataColumn C_LockedColumn { get; private set; }
            internal DataColumn C_LogFilePathColumn { get; private set; }

            /// <summary>
            /// A new, detached row.
            /// </summary>
            internal T_SubComponentsRow NewT_SubComponentsRow()
            {
                // Typed by the NewRowFromBuilder override below; the row stays detached until
                // AddT_SubComponentsRow adds it.
                return (T_SubComponentsRow)NewRow();
            }

            /// <summary>
            /// Adds the row.
            /// </summary>
            internal void AddT_SubComponentsRow(T_SubComponentsRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(T_SubComponentsRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new T_SubComponentsRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new T_SubComponentsDataTable();
            }
        }

        /// <summary>
        /// A component row.
        /// </summary>
        internal class T_ComponentsRow : DataRow
        {
            private readonly T_ComponentsDataTable m_table;

            internal T_ComponentsRow(DataRowBuilder builder) : base(builder)
            {
                // The builder has already attached Table, so this cast gives the row the column
                // objects of its own table; a builder from any other table type would fail the
                // cast.
                m_table = (T_ComponentsDataTable)Table;
            }

            internal string C_ComponentName
            {
                get { return GetText(this, m_table.C_ComponentNameColumn); }
                set { this[m_table.C_ComponentNameColumn] = value; }
            }

            internal string C_LogLevel
            {
                get { return GetText(this, m_table.C_LogLevelColumn); }
                set { this[m_table.C_LogLevelColumn] = value; }
            }

            internal string C_LogFilePath
            {
                get { return GetText(this, m_table.C_LogFilePathColumn); }
                set { this[m_table.C_LogFilePathColumn] = value; }
            }
        }

        /// <summary>
        /// A sub-component row.
        /// </summary>
        internal class T_SubComponentsRow : DataRow
        {
            private readonly T_SubComponentsDataTable m_table;

            internal T_SubComponentsRow(DataRowBuilder builder) : base(builder)
            {
                // As for component rows, the row keeps the column objects of its own table.
                m_table = (T_SubComponentsDataTable)Table;
            }

            internal string C_ParentComponentName
            {
                get { return GetText(this, m_table.C_ParentComponentNameColumn); }
                set { this[m_table.C_ParentComponentNameColumn] = value; }
            }

            internal string C_ComponentName
            {
                get { return GetText(this, m_table.C_ComponentNameColumn); }
                set { this[m_table.C_ComponentNameColumn] = value; }
            }

            internal string C_LogLevel
            {
                get { return GetText(this, m_table.C_LogLevelColumn); }
                set { this[m_table.C_LogLevelColumn] = value; }
            }

            internal bool C_Locked
            {
                // A DBNull cell gives false instead of an InvalidCastException on the unboxing
                // cast.
                get { object value = this[m_table.C_LockedColumn]; return value != DBNull.Value && (bool)value; }
                set { this[m_table.C_LockedColumn] = value; }
            }

            internal string C_LogFilePath
            {
                get { return GetText(this, m_table.C_LogFilePathColumn); }
                set { this[m_table.C_LogFilePathColumn] = value; }
            }
        }
    }
}
