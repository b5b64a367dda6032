using GALNENIA.SpeechAir.Editor.Properties;

namespace GALNENIA.SpeechAir.Common
{
    /// <summary>
    /// Looks up a string of this assembly's resources by a key built from parts.
    /// </summary>
    internal static class Res
    {
        /// <summary>
        /// Joins the parts with "_" (e.g. "Settings", "PDR", "UseEncryption", "True" gives
        /// "Settings_PDR_UseEncryption_True") and returns that resource string, or null if there is none.
        /// </summary>
        public static string GetString(params string[] parts)
        {
            return Resources.ResourceManager.GetString(string.Join("_", parts), Resources.Culture);
        }
    }
}
