using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Advert
{
    /// <summary>
    /// Advert image, that can be used in combination with AdRotator control.
    /// </summary>
    public class AdImage
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="AdImage"/> class.
        /// </summary>
        /// <param name="localCacheFilePath">Path to the locally cached file (Advert image).</param>
        /// <param name="url">Where to redirect user when the Advert image is clicked.</param>
        public AdImage(string localCacheFilePath, string url)
        {
            // Both values are stored as given, without checks. Their setters are private, so the
            // instance does not change after construction.
            Trace.LogEnter(GetType().Name, "AdImage", "localCacheFilePath = {0}, url = {1}", localCacheFilePath, url);
            LocalCacheFilePath = localCacheFilePath;
            Url = url;
        }

        /// <summary>
        /// Gets path to the locally cached file (Advert image).
        /// </summary>
        public string LocalCacheFilePath { get; private set; }
                
        /// <summary>
        /// Gets where to redirect user when the Advert image is clicked.
        /// </summary>
        public string Url { get; private set; }

    }
}
