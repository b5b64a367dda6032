namespace SpExec.WebDrive.Client
{
    /// <summary>
    /// Extension helper for GetWebDriveFileTypes enum
    /// </summary>
    public static class GetWebDriveFileTypesExtension
    {
        /// <summary>
        /// Determines whether Xml flag was set in file types.
        /// </summary>
        /// <param name="fileTypes">The fileTypes to check for Xml flag.</param>
        /// <returns>
        /// True if flag was set, false otherwise.
        /// </returns>
        public static bool IsXmlNeeded(this GetWebDriveFileTypes fileTypes)
        {
            // GetWebDriveFileTypes is used as a set of flags, and masking keeps only this bit. So
            // Xml | Audio makes this check and IsAudioNeeded true, but IsDocumentNeeded false.
            return (fileTypes & GetWebDriveFileTypes.Xml) == GetWebDriveFileTypes.Xml;
        }

        /// <summary>
        /// Determines whether Audio flag was set in file types.
        /// </summary>
        /// <param name="fileTypes">The fileTypes to check for Audio flag.</param>
        /// <returns>
        /// True if flag was set, false otherwise.
        /// </returns>
        public static bool IsAudioNeeded(this GetWebDriveFileTypes fileTypes)
        {
            return (fileTypes & GetWebDriveFileTypes.Audio) == GetWebDriveFileTypes.Audio;
        }

        /// <summary>
        /// Determines whether Document flag was set in file types.
        /// </summary>
        /// <param name="fileTypes">The fileTypes to check for Document flag.</param>
        /// <returns>
        /// True if flag was set, false otherwise.
        /// </returns>
        public static bool IsDocumentNeeded(this GetWebDriveFileTypes fileTypes)
        {
            return (fileTypes & GetWebDriveFileTypes.Document) == GetWebDriveFileTypes.Document;
        }
    }
}
