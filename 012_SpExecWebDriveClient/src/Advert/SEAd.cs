using System;
using System.Linq;
using System.Xml.Serialization;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.WebDrive.Client.Advert
{
    /// <summary>
    /// Definition of a SpeechExec Advertisment.
    /// </summary>
    public class SEAd
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SEAd"/> class.
        /// </summary>
        public SEAd()
        {
            // ItemLists starts as an empty array, so an advert with no SEAdItems elements still
            // filters to no match instead of failing. AppVersion is defaulted here because its
            // setter is the only place that maps empty to "*".
            Trace.LogEnter(GetType().Name, "SEAd");

            // Let us define the default value
            AppVersion = "*";

            // Let us initialize the items list
            ItemLists = new SEAdItemList[0];
        }

        private string appName;
        private string appVersion;
        private SEAdAppType appType;

        private string placementName;
        private SEADPlacementType placementType;

        /// <summary>
        /// Advert ID.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }

        /// <summary>
        /// Application name to be replaced by SEAdAppType enum
        /// </summary>
        [XmlAttribute]
        public string AppName
        {
            get { return appName; }
            set
            {
                // The enum is parsed again only when the name changes. Until AppName is set to a
                // non-null value, AppType keeps the enum's default value.
                if (appName != value)
                {
                    appName = value;
                    // Matching is case-sensitive and also accepts numeric text. Any name that does
                    // not parse becomes Other, so AppType is always set once a name is assigned.
                    if (!Enum.TryParse(value, out appType))
                    {
                        appType = SEAdAppType.Other;
                    }
                }
            }
        }

        /// <summary>
        /// Application name as SEAdAppType
        /// </summary>
        public SEAdAppType AppType
        {
            get { return appType; }
        }

        /// <summary>
        /// Application version.
        /// </summary>
        [XmlAttribute]
        public string AppVersion
        {
            get { return appVersion; }
            set
            {
                // Null or empty means "any version", so the getter never returns null or empty.
                if (string.IsNullOrEmpty(value))
                {
                    appVersion = "*";
                }
                else
                {
                    appVersion = value;
                }
            }
        }

        /// <summary>
        /// Advert placement name to be replaced by SEADPlacementType enum.
        /// </summary>
        [XmlAttribute]
        public string PlacementName
        {
            get { return placementName; }
            set
            {
                if (placementName != value)
                {
                    placementName = value;
                    if (!Enum.TryParse(value, out placementType))
                    {
                        placementType = SEADPlacementType.Other;
                    }
                }
            }
        }

        /// <summary>
        /// Advert placement name as SEADPlacementType.
        /// </summary>
        public SEADPlacementType PlacementType
        {
            get { return placementType; }
        }

        /// <summary>
        /// List of available advert image items.
        /// </summary>
        [XmlElement("SEAdItems")]
        public SEAdItemList[] ItemLists { get; set; }

        /// <summary>
        /// Returns the items of the first list whose Language matches exactly (case-sensitive). If
        /// no list matches, it returns null, not an empty array, so callers must handle null.
        /// </summary>
        internal SEAdItem[] FilterItemsByLanguage(string language)
        {
            Trace.LogEnter("SEAdList", "FilterItemsByLanguage", "language = {0}", language);

            // Where throws if ItemLists has been set to null.
            return ItemLists.Where(x => x.Language == language)
                .Select(x => x.Items)
                .FirstOrDefault();
        }
    }

    /// <summary>
    /// Advert Item list which is supposed to be language 'As-is' list, so it has to be filtered by Language
    /// </summary>
    public class SEAdItemList
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SEAdItemList"/> class.
        /// </summary>
        public SEAdItemList()
        {
            Trace.LogEnter(GetType().Name, "SEAdItemList");

            // Let us initialize the items list
            Items = new SEAdItem[0];
        }

        /// <summary>
        /// Image language.
        /// </summary>
        [XmlAttribute]
        public string Language { get; set; }

        /// <summary>
        /// Advert items of the 'As-is' Advert Item list.
        /// </summary>
        [XmlElement("SEAdItem")]
        public SEAdItem[] Items { get; set; }
    }

    /// <summary>
    /// Defines a SpeechExec Advert Item.
    /// </summary>
    public class SEAdItem
    {
        /// <summary>
        /// Advert Item ID.
        /// </summary>
        [XmlAttribute]
        public string Id { get; set; }

        /// <summary>
        /// The URL from where to download the content.
        /// </summary>
        [XmlAttribute]
        public string ContentDownloadUrl { get; set; }

        /// <summary>
        /// The URL to open when advert is clicked.
        /// </summary>
        [XmlAttribute]
        public string OpenAdUrl { get; set; }
    }
}
