/*
 * Holds the advert descriptor as an XML-serializable list of SEAd entries plus an image size
 * limit, and picks the ad items that apply to one application type, version and language.
 * Advertiser deserializes the cached and the downloaded descriptors into instances of this class,
 * asks GetAdItems for items per placement, and saves the new list back with SerializeToFile. Load
 * and save failures never throw: loading keeps the current values and saving only logs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Xml;
using System.Xml.Serialization;

using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Common.Utility;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Extensions;

namespace SpExec.WebDrive.Client.Advert
{
    public class SEAdList
    {
        #region Properties
        /// <summary>
        /// Each SEAd element in the XML becomes one entry. The constructor starts it empty, so a
        /// list never loaded yields no items.
        /// </summary>
        [XmlElement("SEAd")]
        public SEAd[] Items { get; set; }

        /// <summary>
        /// Byte limit for each downloaded image; SerializeToFile leaves it out when saving.
        /// </summary>
        [XmlAttribute]
        public int MaxImageSize { get; set; }
        #endregion

        public SEAdList()
        {
            Trace.LogEnter("SEAdList", "SEAdList");
            Items = new SEAd[0];
        }

        #region Model Methods
        /// <summary>
        /// Exact version matches win for their placement, and a later exact entry for the same
        /// placement replaces an earlier one. Only placements still missing fall back to entries
        /// whose AppVersion is "*". In both cases the requested language is tried first and "en"
        /// second. Example: an exact-version entry for NewUserWizard with only English items
        /// supplies those English items, and no "*" entry is considered for that placement.
        /// </summary>
        internal virtual Dictionary<SEADPlacementType, SEAdItem[]> GetAdItems(SEAdAppType appType, string version, string language)
        {
            Trace.LogEnter("SEAdList", "GetAdItems", "appType = {0}, version = {1}, language = {2}", appType, version, language);
            Dictionary<SEADPlacementType, SEAdItem[]> list = new Dictionary<SEADPlacementType, SEAdItem[]>();
            if (Items != null)
            {
                // add 'SEAds' for specfied 'ApplicationType' and 'Version'
                var versionedSeAds = Items.Where(x => x.AppType == appType && x.AppVersion == version);
                foreach (var seAd in versionedSeAds)
                {
                    var adItems = seAd.FilterItemsByLanguage(language) ?? seAd.FilterItemsByLanguage("en");
                    if (adItems != null)
                    {
                        list[seAd.PlacementType] = adItems;
                    }
                }

                foreach (SEADPlacementType placement in Enum.GetValues(typeof(SEADPlacementType)))
                {
                    if (!list.ContainsKey(placement))
                    {
                        // add 'SEAds' for specfied 'ApplicationType' and '*', priority lower that previous loop
                        var unversionedSeAds = Items.Where(x => x.AppType == appType && x.AppVersion == "*" && x.PlacementType == placement);
                        // A "*" entry with the requested language ends the search for this
                        // placement. An English-only match is stored but later entries are still
                        // checked, so a later match replaces it.
                        foreach (var seAd in unversionedSeAds)
                        {
                            var items = seAd.FilterItemsByLanguage(language);
                            if (items != null)
                            {
                                list[seAd.PlacementType] = items;
                                break;
                            }
                            else
                            {
                                items = seAd.FilterItemsByLanguage("en");
                                if (items != null)
                                {
                                    list[seAd.PlacementType] = items;
                                }
                            }
                        }
                    }
                }
            }
            return list;
        }

        public virtual void SerializeToFile(string filePath)
        {
            try
            {
                IOOperation io = ObjectFactory.GetInstance<IOOperation>();

                XmlAttributeOverrides attributeOverrides = new XmlAttributeOverrides();
                // MaxImageSize is ignored when writing, so the saved cache copy carries no limit
                // and reads back as 0.
                attributeOverrides.Add(typeof(SEAdList), ObjectExtension.GetPropertyName<SEAdList, int>(this, x => x.MaxImageSize), new XmlAttributes() { XmlIgnore = true });
                XmlSerializer serializer = new XmlSerializer(typeof(SEAdList), attributeOverrides);
                XmlSerializerNamespaces serializerNamespace = new XmlSerializerNamespaces(); // used to prevent adding xsi and xsd namespaces to top level element 'SEAdList'
                serializerNamespace.Add("", "");

                // FileMode.Create overwrites an existing file.
                using (Stream writeStream = io.OpenFile(filePath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    serializer.Serialize(writeStream, this, serializerNamespace);
                }
            }
            catch (Exception ex)
            {
                Trace.LogError("Could not save advertisement descriptor xml file to local path: " + filePath, ex);
            }
        }

        /// <summary>
        /// Replaces Items and MaxImageSize only when the file exists and parses. Otherwise, and on
        /// any error, the current values are kept.
        /// </summary>
        public virtual void DeserializeFromFile(string filePath)
        {
            try
            {
                IOOperation io = ObjectFactory.GetInstance<IOOperation>();

                if (io.FileExists(filePath))
                {
                    using (Stream readStream = io.OpenFile(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                    {
                        // DTDs are prohibited and no resolver is set, so the reader does not fetch
                        // external documents.
                        XmlReaderSettings readerSettings = new XmlReaderSettings() { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                        using (XmlReader reader = XmlReader.Create(readStream, readerSettings))
                        {
                            XmlSerializer serializer = new XmlSerializer(typeof(SEAdList));
                            SEAdList adList = (SEAdList)serializer.Deserialize(reader);

                            Items = adList.Items;
                            MaxImageSize = adList.MaxImageSize;
                        }
                    }
                }
            }
            catch
            {
            }
        }
        #endregion
    }
}
