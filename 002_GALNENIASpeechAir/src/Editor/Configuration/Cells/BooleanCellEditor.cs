using System;
using GALNENIA.SpeechAir.Common;

namespace GALNENIA.SpeechAir.Editor.Configuration.Cells
{
    // Editor for boolean properties that presents a two-item dropdown list.
    // The display text is looked up in the resource file.

    internal class BooleanCellEditor : CellEditorWithDropdownBase<Boolean>
    {
        /// <summary>
        /// The dropdown shows true first, then false; both texts come from the resources under this
        /// prefix and property name.
        /// </summary>
        public BooleanCellEditor(string prefixText, string propertyName) 
            : base(prefixText, propertyName, new Boolean[] { true, false })
        {
        }
    }
}
