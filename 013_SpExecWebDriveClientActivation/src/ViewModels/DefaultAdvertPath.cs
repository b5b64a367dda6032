namespace SpExec.WebDrive.Client.Activation.ViewModels
{
    /// <summary>
    /// Images an advert banner shows while no advert is loaded; {0} is the language (en, de, fr).
    /// </summary>
    public static class DefaultAdvertPath
    {
        /// <summary>
        /// Banner of the change-user page.
        /// </summary>
        public const string ChangeUser = @"pack://application:,,,/SpeechExec.WebDrive.Client.Activation;Component/Resources/Images/DefaultAds/SpeechDriveChangeUser_{0}.png";
    }
}
