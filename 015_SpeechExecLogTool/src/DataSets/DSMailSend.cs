/*
 * Stores the files offered for sending in one table, with one row per file holding a check flag
 * and the file path. The table overrides row creation, so NewRow and Clone give the typed row and
 * table classes. The row properties use the DataColumn objects the table stored. The path goes
 * through DSLogTool.GetText, so an unset path reads as null, and an unset or DBNull check flag
 * reads as false.
 */
using System;
using System.Data;

namespace SpeechExecLogTool.DataSets
{
    /// <summary>
    /// Typed data set of the files offered for sending: T_LogFile (C_Checked, C_LogFilePath).
    /// </summary>
    internal class DSMailSend : DataSet
    {
        private T_LogFileDataTable m_tableLogFile;

        /// <summary>
        /// Creates the empty data set.
        /// </summary>
        internal DSMailSend()
        {
            DataSetName = "DSMailSend";
            m_tableLogFile = new T_LogFileDataTable();
            Tables.Add(m_tableLogFile);
        }

        /// <summary>
        /// The files.
        /// </summary>
        internal T_LogFileDataTable T_LogFile
        {
            get { return m_tableLogFile; }
        }

        /// <summary>
        /// The file table.
        /// </summary>
        internal class T_LogFileDataTable : DataTable
        {
            internal T_LogFileDataTable() : base("T_LogFile")
            {
                C_CheckedColumn = Columns.Add("C_Checked", typeof(bool));
                // Rows added without setting C_Checked start unchecked.
                C_CheckedColumn.DefaultValue = false;
                C_LogFilePathColumn = Columns.Add("C_LogFilePath", typeof(string));
            }

            internal DataColumn C_CheckedColumn { get; private set; }
            internal DataColumn C_LogFilePathColumn { get; private set; }

            internal T_LogFileRow NewT_LogFileRow()
            {
                // NewRow builds the row through NewRowFromBuilder, so the cast holds; the row
                // stays detached until AddT_LogFileRow adds it.
                return (T_LogFileRow)NewRow();
            }

            internal void AddT_LogFileRow(T_LogFileRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(T_LogFileRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new T_LogFileRow(builder);
            }

            /// <summary>
            /// A copy made by Clone starts from this instance, so it keeps the typed rows and both
            /// columns.
            /// </summary>
            protected override DataTable CreateInstance()
            {
                return new T_LogFileDataTable();
            }
        }

        /// <summary>
        /// A file row.
        /// </summary>
        internal class T_LogFileRow : DataRow
        {
            private readonly T_LogFileDataTable m_table;

            internal T_LogFileRow(DataRowBuilder builder) : base(builder)
            {
                m_table = (T_LogFileDataTable)Table;
            }

            internal bool C_Checked
            {
                // The DBNull test keeps a cleared cell from throwing on the cast and reads it as
                // unchecked.
                get { object value = this[m_table.C_CheckedColumn]; return value != DBNull.Value && (bool)value; }
                set { this[m_table.C_CheckedColumn] = value; }
            }

            internal string C_LogFilePath
            {
                // This uses the DSLogTool helper, so a DBNull path comes back as null here as
                // well.
                get { return DSLogTool.GetText(this, m_table.C_LogFilePathColumn); }
                set { this[m_table.C_LogFilePathColumn] = value; }
            }
        }
    }
}
