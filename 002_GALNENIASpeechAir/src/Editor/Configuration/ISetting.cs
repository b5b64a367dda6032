namespace GALNENIA.SpeechAir.Editor.Configuration
{
    /// <summary>
    /// One row of a configuration: loads and saves its value through a repository and tells whether
    /// it is valid and changed.
    /// </summary>
    internal interface ISetting
    {
        /// <summary>Writes the edited value.</summary>
        void SaveTo(IConfigurationRepository repository);

        /// <summary>Reads the value, and the last known value when withLastKnownValues is set.</summary>
        void LoadFrom(IConfigurationRepository repository, bool withLastKnownValues);

        /// <summary>True while the edited value passed its check.</summary>
        bool IsValid { get; }

        /// <summary>True when the edited value differs from the one loaded or saved last.</summary>
        bool HasChanges { get; }
    }
}
