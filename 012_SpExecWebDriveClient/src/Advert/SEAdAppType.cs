/*
 * Application kinds for adverts; Other is -1, the rest run 0 to 7.
 */
namespace SpExec.WebDrive.Client.Advert
{
    public enum SEAdAppType
    {
        Other = -1,
        D = 0,
        T = 1,
        PD = 2,
        PT = 3,
        NodeDictationPlus = 4,
        NodeTranscription = 5,
        StartDictationPlus = 6,
        StartTranscription = 7,
    }
}
