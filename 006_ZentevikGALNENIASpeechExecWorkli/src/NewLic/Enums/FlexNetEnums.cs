using System;
using System.ComponentModel;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums
{
    /// <summary>
    /// Result of initializing the licensing library (flxActCommonLibraryInit).
    /// </summary>
    public enum FlexNetInitResults
    {
        Success = 0,
        LibraryNotFound = 1,
        ServiceNotAvailable = 2,
        VersionMismatch = 3,
        AccessDenied = 4
    }

    /// <summary>
    /// Major error code of a failed licensing library call.
    /// </summary>
    public enum FlexNetMajorErrors
    {
        [Description("No error")]
        NoError = 0,
        [Description("The licensing library is not initialized")]
        NotInitialized = 1,
        [Description("The licensing handle could not be opened")]
        OpenError = 2,
        [Description("Invalid parameter")]
        InvalidParameter = 3,
        [Description("Not enough memory")]
        MemoryError = 4,
        [Description("The licensing operation failed")]
        OperationsError = 5,
        [Description("The connection to the activation server failed")]
        ConnectionFailed = 6,
        [Description("The trusted storage could not be accessed")]
        TrustedStorageError = 7,
        [Description("The activation server reported an error")]
        ServerError = 8,
        [Description("The short code could not be processed")]
        ShortCodeError = 9
    }

    /// <summary>
    /// Minor error code of a failed licensing library call (optional detail).
    /// </summary>
    public enum FlexNetMinorErrors
    {
        None = 0,
        ActivationInfoRejected = 1,
        LicensingServiceNotFound = 2,
        LicenseNotFound = 3,
        ServerUnreachable = 4,
        InvalidShortCode = 5
    }

    /// <summary>
    /// How the licence of a product was fulfilled.
    /// </summary>
    public enum FulfillmentTypes
    {
        [Description("Online activation")]
        PublisherActivation = 0,
        [Description("Offline activation by short code")]
        ShortCode = 1,
        [Description("Trial")]
        Trial = 2,
        [Description("Emergency")]
        Emergency = 3,
        [Description("Repair")]
        Repair = 4,
        [Description("Return")]
        Return = 5,
        [Description("Reactivation")]
        Reactivation = 6,
        [Description("Unknown")]
        Unknown = 7
    }

    /// <summary>
    /// Trust flags of a licence in the trusted storage.
    /// </summary>
    [Flags]
    public enum TrustFlags
    {
        None = 0,
        TrustRestore = 1,
        TrustHost = 2,
        TrustTime = 4,
        FullyTrusted = TrustRestore | TrustHost | TrustTime
    }

    /// <summary>
    /// Activation mode of a licensing handle.
    /// </summary>
    public enum ActivationModes
    {
        Application = 0,
        Service = 1
    }

    /// <summary>
    /// How the licensing library talks to the activation server.
    /// </summary>
    public enum CommunicationTypes
    {
        Soap = 0,
        Http = 1
    }
}
