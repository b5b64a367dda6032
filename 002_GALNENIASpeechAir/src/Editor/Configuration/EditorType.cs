namespace GALNENIA.SpeechAir.Editor.Configuration
{
    /// <summary>
    /// What a configuration is edited for. Every kind but None has last known values (what the
    /// device or the service reported last) shown beside the edited ones.
    /// </summary>
    internal enum EditorType
    {
        /// <summary>A configuration on its own, with no device or user behind it.</summary>
        None,
        /// <summary>The configuration of one device.</summary>
        Device,
        /// <summary>The configuration of one user.</summary>
        User,
        /// <summary>The configuration of a user group.</summary>
        Group,
    }
}
