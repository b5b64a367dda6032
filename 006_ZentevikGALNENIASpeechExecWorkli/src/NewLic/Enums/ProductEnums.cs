namespace Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums
{
    /// <summary>
    /// The product families; each name is the two-letter prefix of its product names and keys.
    /// </summary>
    public enum ProductType
    {
        /// <summary>Pro dictation.</summary>
        PD,
        /// <summary>Pro transcription.</summary>
        PT,
        /// <summary>Standard dictation.</summary>
        SD,
        /// <summary>Standard transcription.</summary>
        ST
    }

    /// <summary>
    /// The licensable products: type prefix plus BI (base), SR (recognition), CO (base and
    /// recognition), DR (with the recognition engine SDK), UB/US (update of BI/CO). A product key
    /// starts with one of these names.
    /// </summary>
    public enum ProductName
    {
        SDBI,
        STBI,
        PDBI,
        PTBI,
        PDSR,
        PTSR,
        PDCO,
        PTCO,
        PDDR,
        PTDR,
        PDUB,
        PDUS,
        PTUB,
        PTUS
    }

    /// <summary>
    /// The licence features; the names are the feature names of the licence lines.
    /// </summary>
    public enum FeatureName
    {
        SDBI,
        STBI,
        PDBI,
        PTBI,
        PDSR,
        PTSR,
        PDDR,
        PTDR
    }

    /// <summary>
    /// The licence state of a product.
    /// </summary>
    public enum LicenseState
    {
        NonExisting,
        Activated,
        Demo,
        Trial,
        Expired,
        ActivationPending,
        NotFound
    }

    /// <summary>
    /// Errors remembered on a product while its licence information is read.
    /// </summary>
    public enum LicenseError
    {
        /// <summary>The pending offline activation could not be checked.</summary>
        CheckPendingShortCodeFailed
    }

    /// <summary>
    /// Result of checking a product key against a product.
    /// </summary>
    public enum ProductKeyValidationResult
    {
        Valid,
        InvalidKey,
        InvalidPrefix
    }

    /// <summary>
    /// Names of the customer values kept beside a product's keys in the registry.
    /// </summary>
    public enum CustomerInfoRegistryValueName
    {
        FirstName,
        LastName,
        EmailAddress,
        CompanyName,
        FieldOfProfession,
        Country,
        AllowAdvertisementBool
    }
}
