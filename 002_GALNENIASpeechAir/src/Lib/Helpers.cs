using System.Collections.Generic;

namespace GALNENIA.SpeechAir.Lib
{
    /// <summary>
    /// Small text helpers of the editor.
    /// </summary>
    internal static class Helpers
    {
        /// <summary>
        /// Joins the texts in their order with ", " for one line of display; an empty list gives "".
        /// </summary>
        public static string JoinStringListForDisplay(IEnumerable<string> texts)
        {
            return string.Join(", ", texts);
        }
    }
}
