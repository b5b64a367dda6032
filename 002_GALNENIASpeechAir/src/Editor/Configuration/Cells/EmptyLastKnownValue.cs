/*
 * Class with no members besides an empty parameterless constructor.
 */
namespace GALNENIA.SpeechAir.Editor.Configuration.Cells
{
    internal class EmptyLastKnownValue
    {
        public EmptyLastKnownValue()
        {
        }
    }
}
