using System;
using System.ComponentModel;
using GALNENIA.SpeechAir.Common;
using GALNENIA.SpeechAir.Editor.Configuration.Cells;
using GALNENIA.SpeechAir.Lib;

namespace GALNENIA.SpeechAir.Editor.Configuration.Rows
{
    /// <summary>
    /// A setting row: ties a cell editor to a repository key, keeps the value the device reported
    /// last, and keeps the result of the editor's last check.
    /// </summary>
    /// <typeparam name="T">The type of the editor's value.</typeparam>
    internal class Setting<T> : NotifyPropertyChangedObjectBase, ISetting
    {
        private static NLog.ILogger logger = SDKLog.Factory.GetCurrentClassLogger();

        private readonly TypeConverter _Converter;

        /// <summary>
        /// Creates the row; the value is checked once it is loaded or changed.
        /// </summary>
        /// <param name="key">The key of the value in the repository.</param>
        /// <param name="editor">The cell editor of the value.</param>
        /// <param name="storedType">The type whose text form the repository holds; T when null
        /// (an enum editor has T = object and passes its enum type).</param>
        public Setting(string key, ICellEditor<T> editor, Type storedType = null)
        {
            SDKLog.Enter(logger, "Setting", null, key);
            this.Key = key;
            this.Editor = editor;
            this._Converter = TypeDescriptor.GetConverter(storedType ?? typeof(T));
            editor.PropertyChanged += Editor_PropertyChanged;
            editor.ValidationChanged += Editor_ValidationChanged;
        }

        /// <summary>The key of the value in the repository.</summary>
        public string Key { get; private set; }

        /// <summary>The cell editor of the value.</summary>
        public ICellEditor<T> Editor { get; private set; }

        /// <summary>
        /// The value the device reported last (a T), an <see cref="EmptyLastKnownValue"/> when it is
        /// unavailable, or null when the configuration was loaded without last known values.
        /// </summary>
        public object LastKnownValue
        {
            get { return this._storageof_LastKnownValue; }
            private set { base.SetValue(ref this._storageof_LastKnownValue, value, "LastKnownValue"); }
        }
        private object _storageof_LastKnownValue;

        /// <summary>
        /// The text of the last known value: the editor's text for it, "N/A" when unavailable, null
        /// without one.
        /// </summary>
        public string LastKnownValueDisplayText
        {
            get
            {
                if (this.LastKnownValue is EmptyLastKnownValue)
                {
                    return Res.GetString("Editor", "LastKnownValueCell", "NA", "Label");
                }
                return this.LastKnownValue is T value ? this.Editor.GetDisplayText(value) : null;
            }
        }

        /// <summary>The result id of the last check: "OK" or an Editor_Error_ suffix.</summary>
        public string ValidationResultId
        {
            get { return this._storageof_ValidationResultId; }
            private set { base.SetValue(ref this._storageof_ValidationResultId, value, "ValidationResultId"); }
        }
        private string _storageof_ValidationResultId;

        /// <summary>The error text of the last check (with its details, if any), or null when it is OK.</summary>
        public string ErrorText
        {
            get { return this._storageof_ErrorText; }
            private set { base.SetValue(ref this._storageof_ErrorText, value, "ErrorText"); }
        }
        private string _storageof_ErrorText;

        /// <summary>True while the last check gave "OK" (false before the first check).</summary>
        public bool IsValid
        {
            get { return this.ValidationResultId == "OK"; }
        }

        /// <summary>True without an original value, or when the value differs from it.</summary>
        public bool HasChanges
        {
            get { return !this.Editor.HasOriginalValue || !Equals(this.Editor.Value, this.Editor.OriginalValue); }
        }

        /// <summary>
        /// Reads the value (the editor falls back to its default when the key holds none) and, when
        /// asked, the last known value.
        /// </summary>
        public void LoadFrom(IConfigurationRepository repository, bool withLastKnownValues)
        {
            SDKLog.Enter(logger, "LoadFrom", null, this.Key, withLastKnownValues);
            string text;
            if (repository.TryGetValue(this.Key, out text))
            {
                var value = this.Parse(text);
                this.Editor.OriginalValue = value;
                this.Editor.Value = value;
            }
            else
            {
                this.Editor.ResetToDefault();
            }

            if (!withLastKnownValues)
            {
                this.LastKnownValue = null;
            }
            else if (repository.TryGetLastKnownValue(this.Key, out text))
            {
                this.LastKnownValue = this.Parse(text);
            }
            else
            {
                this.LastKnownValue = new EmptyLastKnownValue();
            }
            this.Validate();
        }

        /// <summary>
        /// Writes the value; it becomes the original value.
        /// </summary>
        public void SaveTo(IConfigurationRepository repository)
        {
            SDKLog.Enter(logger, "SaveTo", null, this.Key);
            repository.SetValue(this.Key, this._Converter.ConvertToInvariantString(this.Editor.Value));
            this.Editor.OriginalValue = this.Editor.Value;
        }

        private T Parse(string text)
        {
            return (T)this._Converter.ConvertFromInvariantString(text);
        }

        private void Validate()
        {
            this.SetResult(this.Editor.Validate(), null);
        }

        private void SetResult(string id, string details)
        {
            this.ValidationResultId = id;
            if (id == "OK")
            {
                this.ErrorText = null;
                return;
            }
            var text = Res.GetString("Editor", "Error", id) ?? id;
            this.ErrorText = string.IsNullOrEmpty(details) ? text : text + " " + details;
        }

        private void Editor_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "Value")
            {
                this.Validate();
            }
        }

        private void Editor_ValidationChanged(string id, string details)
        {
            this.SetResult(id, details);
        }
    }
}
