/*
 * Two enumerations with implicit zero-based values: the result codes that the wizard's
 * UploadDeviceSettings returns, and the pedal styles of a foot control.
 */
namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
    #region Enumerations
    public enum enDevConfWizResult
    {
        Success,
        Cancelled,
        Error,
        InterruptedByDeviceEvent,
        UnknownLFHNumber,

        NoDeviceConnected,
        TooManyDevicesConnected,
        WirelessOutOfRange,
        VECDeviceConnected,
    };

    public enum enFootControlPedalStyle
    {
        AuthClassic, 
        AuthInternational,
        AuthAdvanced,
        AuthHandsFreeRec2320,

        TranClassic,
        TranInternational,
        TranInternationalWithoutEOL,
        TranAdvancedA,
        TranAdvancedB,
        TranTrancriptionMode2320,

        Custom,
        NotAvailable,

        /// <summary>
        /// Declaration order fixes each value, so AuthHandsFreeModeNoRec is 12, and inserting a
        /// member earlier renumbers every member after it.
        /// </summary>
        AuthHandsFreeModeNoRec,
        AuthHandsFreeModeWithAux,
        TranHandsFreeModeNoAux,
        TranHandsFreeModeWithAux
    };
    #endregion Enumerations
}
