/*
 * Contract for a paged wizard: ShowNextPage and ShowPreviousPage return strings, as FirstPage is,
 * and UploadDeviceSettings reports its outcome as an enDevConfWizResult.
 */
namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
    internal interface IWizardControl
    {
        #region Properties

        bool IsFirstPage { get; }

        bool IsLastPage { get; }

        bool IsMandatorySelectionPage { get; }

        string FirstPage { get; }

        #endregion Properties

        #region Methods

        string ShowNextPage();

        string ShowPreviousPage();

        enDevConfWizResult UploadDeviceSettings();

        bool LoadWizard();

        #endregion Methods
    }
}
