using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Attributes;

namespace SpExec.WebDrive.Client.Activation.Enums
{
    /// <summary>
    /// Selectable Number of speakers options.
    /// </summary>
    /// <remarks>
    ///  Always add new options with higher values because these values are stored to Configuration
    /// file. UI language independent.
    /// </remarks>
    public enum NumberOfSpeakersOption
    {
        /// <summary>
        /// Always ask.
        /// </summary>
        [LocalizableDescription("TSNumberOfSpeakersOptionAlwaysAsk", typeof(SpExec.WebDrive.Client.Properties.Resources))]
        AlwaysAsk = 0,

        /// <summary>
        /// One.
        /// </summary>
        [LocalizableDescription("TSNumberOfSpeakersOptionOne", typeof(SpExec.WebDrive.Client.Properties.Resources))]
        One = 1,

        /// <summary>
        /// Two.
        /// </summary>
        [LocalizableDescription("TSNumberOfSpeakersOptionTwo", typeof(SpExec.WebDrive.Client.Properties.Resources))]
        Two = 2,

        /// <summary>
        /// Three.
        /// </summary>
        [LocalizableDescription("TSNumberOfSpeakersOptionThree", typeof(SpExec.WebDrive.Client.Properties.Resources))]
        Three = 3,

        /// <summary>
        /// Four to five.
        /// </summary>
        [LocalizableDescription("TSNumberOfSpeakersOptionFourToFive", typeof(SpExec.WebDrive.Client.Properties.Resources))]
        FourToFive = 4,

        /// <summary>
        /// Six and more.
        /// </summary>
        [LocalizableDescription("TSNumberOfSpeakersOptionSixAndMore", typeof(SpExec.WebDrive.Client.Properties.Resources))]
        SixAndMore = 5
    }
}
