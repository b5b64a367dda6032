/*
 * Advert placement kinds; Other is -1, outside the zero-based values.
 */
namespace SpExec.WebDrive.Client.Advert
{
    public enum SEADPlacementType
    {
        Other = -1,
        NewUserWizard = 0,
        SpeechLiveSettings = 1,
        SpeechLiveChangeUser = 2,
    }
}
