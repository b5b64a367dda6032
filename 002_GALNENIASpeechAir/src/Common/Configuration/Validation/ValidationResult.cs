namespace GALNENIA.SpeechAir.Common.Configuration.Validation
{
    /// <summary>
    /// The result of checking a setting value. Each name but OK is the suffix of the resource
    /// "Editor_Error_&lt;name&gt;" that explains it.
    /// </summary>
    internal enum ValidationResult
    {
        /// <summary>The value is valid.</summary>
        OK,
        /// <summary>The encryption key is shorter than 8 characters.</summary>
        EncryptionKeyLength,
        /// <summary>The firmware file cannot be accessed.</summary>
        FirmwareFileAccessError,
        /// <summary>The firmware file does not have the extension ".bin".</summary>
        FirmwareFileInvalidExtenion,
        /// <summary>The firmware file has no valid header.</summary>
        FirmwareFileInvalidHeader,
        /// <summary>Another error while reading the firmware file.</summary>
        FirmwareFileOtherError,
        /// <summary>A firmware file check is still running.</summary>
        ValidationInProgess,
    }
}
