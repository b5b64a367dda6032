/*
 * An observable list of ISetting rows with bulk add and aggregate operations that forward to each
 * setting in list order. SaveTo and LoadFrom call every setting with the same repository. IsValid
 * and HasChanges stop at the first setting that decides the answer. Every item is added through
 * Add, so CollectionChanged fires once per item.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GALNENIA.SpeechAir.Editor.Configuration.Rows
{
    // An ObservableCollection of settings so that an element can subscribe to its
    // CollectionChanged event.
    internal class SettingList : ObservableCollection<ISetting>
    {
        public SettingList(params ISetting[] settings)
        {
            // Called with no arguments, the params array is empty and the list starts empty.
            this.InternalAddRange(settings);
        }

        public void AddRange(params ISetting[] settings)
        {
            this.InternalAddRange(settings);
        }

        public void AddRange(IEnumerable<ISetting> settingsToAdd)
        {
            this.InternalAddRange(settingsToAdd);
        }

        private void InternalAddRange(IEnumerable<ISetting> settingsToAdd)
        {
            foreach (var settingToAdd in settingsToAdd)
            {
                this.Add(settingToAdd);
            }
        }

        public void SaveTo(IConfigurationRepository repository)
        {
            foreach (var setting in this)
            {
                setting.SaveTo(repository);
            }
        }

        internal void LoadFrom(IConfigurationRepository repository, bool withLastKnownValues)
        {
            foreach (var setting in this)
            {
                // withLastKnownValues is passed unchanged to every setting.
                setting.LoadFrom(repository, withLastKnownValues);
            }
        }

        internal bool IsValid
        {
            get
            {
                // An empty list counts as valid because the loop never returns false.
                foreach (var setting in this)
                {
                    if (!setting.IsValid)
                    {
                        return false;
                    }
                }
                
                return true;
            }
        }

        internal bool HasChanges
        {
            get
            {
                // An empty list reports no changes.
                foreach (var setting in this)
                {
                    if (setting.HasChanges)
                    {
                        return true;
                    }
                }
                
                return false;
            }
        }
    }
}
