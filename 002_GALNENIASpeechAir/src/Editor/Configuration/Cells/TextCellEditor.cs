using GALNENIA.SpeechAir.Editor.Configuration.Cells;

namespace GALNENIA.SpeechAir.Editor.Configuration.Cells
{
    /// <summary>
    /// A free-text cell (e.g. the encryption key): shows the text itself.
    /// </summary>
    internal class TextCellEditor : CellEditorBase<string>
    {
        public TextCellEditor(string prefixText, string propertyName)
            : base(prefixText, propertyName)
        {
        }

        public override string GetDisplayText(string value)
        {
            return value;
        }
    }
}
