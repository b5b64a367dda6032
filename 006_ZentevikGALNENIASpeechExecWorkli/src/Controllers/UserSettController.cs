using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Licensing;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    /// <summary>
    /// The user settings of the worklist: string items by setting id, kept in
    /// "UserSettings.xml" in the user's folder of the product type
    /// (application data/Zentevik Speech/SpeechExec/&lt;type&gt;), and the product type the
    /// program runs as.
    /// </summary>
    public class UserSettController
    {
        private readonly Dictionary<string, StringSettingItem> _items = new Dictionary<string, StringSettingItem>();
        private ProductType _currentProductType = ProductType.PD;
        private bool _loaded;

        /// <summary>The settings of the running program.</summary>
        public static UserSettController I => ObjectFactory.GetInstance<UserSettController>(true);

        /// <summary>The product type the program runs as (decides the licence and the settings folder).</summary>
        public virtual ProductType CurrentProductType
        {
            get => _currentProductType;
            set
            {
                _currentProductType = value;
                _loaded = false;
                _items.Clear();
            }
        }

        /// <summary>The speech recognition licence was found valid at the last check.</summary>
        public virtual bool IsSRLicensed { get; private set; }

        /// <summary>The settings file; a host may point it elsewhere.</summary>
        public virtual string SettingsFilePath { get; set; }

        /// <summary>The string item of the setting (empty value when it was never set).</summary>
        public virtual StringSettingItem getStringItem(string settingId)
        {
            Load();
            StringSettingItem item;
            if (!_items.TryGetValue(settingId, out item))
            {
                item = new StringSettingItem(settingId, string.Empty);
                _items.Add(settingId, item);
            }
            return item;
        }

        /// <summary>Sets the value of a string setting; saveNow writes the file at once.</summary>
        public virtual void setStringItemValue(string settingId, string value, bool saveNow)
        {
            Trace.LogEnter(nameof(UserSettController), nameof(setStringItemValue), "{0}", settingId);
            getStringItem(settingId).Value = value ?? string.Empty;
            if (saveNow)
                save();
        }

        /// <summary>Writes the settings file.</summary>
        public virtual void save()
        {
            save(true);
        }

        /// <summary>Writes the settings file (the flag is kept for the callers that also refresh views).</summary>
        public virtual void save(bool refresh)
        {
            Trace.LogEnter(nameof(UserSettController), nameof(save), "{0}", refresh);
            Load();
            string path = GetSettingsFilePath();
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            var root = new XElement("UserSettings");
            foreach (var item in _items.Values)
                root.Add(new XElement("Item", new XAttribute("Id", item.Id), new XAttribute("Value", item.Value)));
            root.Save(path);
        }

        /// <summary>
        /// Checks the speech recognition feature of the current product type again and returns
        /// whether it is licensed.
        /// </summary>
        public virtual bool UpdateAndReturnSrLicenseState()
        {
            Trace.LogEnter(nameof(UserSettController), nameof(UpdateAndReturnSrLicenseState));
            try
            {
                NewLicController.I.CheckOutSRFeature(CurrentProductType);
                IsSRLicensed = true;
            }
            catch (Exception ex)
            {
                Trace.LogDebug(ex);
                IsSRLicensed = false;
            }
            return IsSRLicensed;
        }

        private string GetSettingsFilePath()
        {
            if (!string.IsNullOrEmpty(SettingsFilePath))
                return SettingsFilePath;
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                "Zentevik Speech", "SpeechExec", CurrentProductType.ToString(), "UserSettings.xml");
        }

        private void Load()
        {
            if (_loaded)
                return;
            _loaded = true;
            string path = GetSettingsFilePath();
            if (!File.Exists(path))
                return;
            try
            {
                foreach (var element in XElement.Load(path).Elements("Item"))
                {
                    string id = (string)element.Attribute("Id");
                    if (!string.IsNullOrEmpty(id))
                        _items[id] = new StringSettingItem(id, (string)element.Attribute("Value") ?? string.Empty);
                }
            }
            catch (Exception ex)
            {
                Trace.LogError("The user settings could not be read.", ex);
            }
        }
    }

    /// <summary>
    /// One string setting of the user settings.
    /// </summary>
    public class StringSettingItem
    {
        /// <summary>A setting with its value.</summary>
        public StringSettingItem(string id, string value)
        {
            Id = id;
            Value = value;
        }

        /// <summary>The setting id.</summary>
        public string Id { get; private set; }

        /// <summary>The value.</summary>
        public string Value { get; set; }
    }
}
