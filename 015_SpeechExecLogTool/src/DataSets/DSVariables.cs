/*
 * Stores path variables as rows of one table, each with an identifier and a value, both text. As
 * in the other typed data sets, the table overrides row creation, so NewRow and Clone give the
 * typed row and table classes. Each row property reaches its cell through the DataColumn the table
 * stored. Both properties read through DSLogTool.GetText, so an unset identifier or value reads as
 * null.
 */
using System;
using System.Data;

namespace SpeechExecLogTool.DataSets
{
    /// <summary>
    /// Typed data set of the path variables the path browser offers: T_Variable (C_ID, C_Value).
    /// </summary>
    internal class DSVariables : DataSet
    {
        private T_VariableDataTable m_tableVariable;

        /// <summary>
        /// Creates the empty data set.
        /// </summary>
        internal DSVariables()
        {
            DataSetName = "DSVariables";
            m_tableVariable = new T_VariableDataTable();
            Tables.Add(m_tableVariable);
        }

        /// <summary>
        /// The variables.
        /// </summary>
        internal T_VariableDataTable T_Variable
        {
            get { return m_tableVariable; }
        }

        /// <summary>
        /// The variable table.
        /// </summary>
        internal class T_VariableDataTable : DataTable
        {
            internal T_VariableDataTable() : base("T_Variable")
            {
                // Each Add returns its column, which is kept for the row properties. The call
                // order sets the ItemArray order: identifier first, then value.
                C_IDColumn = Columns.Add("C_ID", typeof(string));
                C_ValueColumn = Columns.Add("C_Value", typeof(string));
            }

            internal DataColumn C_IDColumn { get; private set; }
            internal DataColumn C_ValueColumn { get; private set; }

            internal T_VariableRow NewT_VariableRow()
            {
                // NewRow builds the row through NewRowFromBuilder below, so the cast holds; the
                // row stays detached until AddT_VariableRow adds it.
                return (T_VariableRow)NewRow();
            }

            internal void AddT_VariableRow(T_VariableRow row)
            {
                Rows.Add(row);
            }

            protected override Type GetRowType()
            {
                return typeof(T_VariableRow);
            }

            protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
            {
                return new T_VariableRow(builder);
            }

            protected override DataTable CreateInstance()
            {
                return new T_VariableDataTable();
            }
        }

        /// <summary>
        /// A variable row.
        /// </summary>
        internal class T_VariableRow : DataRow
        {
            private readonly T_VariableDataTable m_table;

            internal T_VariableRow(DataRowBuilder builder) : base(builder)
            {
                // The builder has already attached Table, so the cast gives the row the column
                // objects of its own table.
                m_table = (T_VariableDataTable)Table;
            }

            internal string C_ID
            {
                // Reads through DSLogTool.GetText, so a DBNull cell gives null rather than failing
                // the string cast.
                get { return DSLogTool.GetText(this, m_table.C_IDColumn); }
                set { this[m_table.C_IDColumn] = value; }
            }

            internal string C_Value
            {
                get { return DSLogTool.GetText(this, m_table.C_ValueColumn); }
                set { this[m_table.C_ValueColumn] = value; }
            }
        }
    }
}
