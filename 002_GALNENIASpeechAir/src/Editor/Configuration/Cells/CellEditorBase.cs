/*
 * Holds the state that a settings grid cell edits for a property of type DATATYPE: the current
 * value, a default value, and an original value kept for reverting. ResetToDefault uses the
 * original value when one has been recorded and otherwise uses the default. Validate passes the
 * current value to the shared ConfigurationSettingValidator under SDKPropertyName. That name
 * starts equal to PropertyName and can be replaced through WithSDKPropertyName. Subclasses report
 * results that finish later through RaiseValidationChanged, and each subclass must supply
 * GetDisplayText.
 */
using System;
using NLog;
using GALNENIA.SpeechAir.Common;
using GALNENIA.SpeechAir.Common.Configuration.Validation;
using GALNENIA.SpeechAir.Lib;

namespace GALNENIA.SpeechAir.Editor.Configuration.Cells
{
    internal abstract class CellEditorBase<DATATYPE> : NotifyPropertyChangedObjectBase,
        ICellEditor<DATATYPE>
    {
        // Prefix for the settings resource messages.
        public string PrefixText { get; private set; }
        public string PropertyName { get; private set; }

        private DATATYPE _storageof_Value;
        public virtual DATATYPE Value
        {
            get { return this._storageof_Value; }
            // The name "Value" must match the property name, because subclasses such as
            // FirmwarePathCellEditor react to PropertyChanged with that exact name.
            set { base.SetValue(ref this._storageof_Value, value, "Value"); }
        }

        public DATATYPE DefaultValue { get; set; }

        private static NLog.ILogger logger = SDKLog.Factory.GetCurrentClassLogger();

        #region Constructor

        public CellEditorBase(string prefixText, string propertyName)
        {
            SDKLog.Enter(logger, "CellEditorBase", null, typeof(DATATYPE), this.PropertyName);
            this.PrefixText = prefixText;
            // Both names start out equal, so validation uses the property name unless
            // WithSDKPropertyName replaces it later.
            this.PropertyName = 
                this.SDKPropertyName =
                    propertyName;
        }

        #endregion Constructor

        #region Reset nondirty values

        public void ResetToDefault()
        {
            SDKLog.Enter(logger, "ResetToDefault", null, this.PropertyName);
            // The HasOriginalValue flag decides here, not a null check, so a recorded original of
            // null or default(DATATYPE) still takes priority over DefaultValue.
            if (this.HasOriginalValue)
            {
                this.Value = this.OriginalValue;
            }
            else
            {
                this.Value = this.DefaultValue;
            }
        }

        #endregion Reset nondirty values

        #region Can have default value

        // Property can have default value in settings source. (This is not the same as
        // DefaultValue=null!) If default value is null, it can still have a default value.
        public virtual bool HasDefaultValue
        {
            get { return true; }
        }

        public virtual String DefaultValueDisplayText
        {
            get 
            { 
                // For a value-type DATATYPE the comparison with null is false, so ToString is
                // always called.
                return (this.DefaultValue == null ? null : 
                    this.DefaultValue.ToString()); 
            }
        }

        #endregion Can have default value

        #region Original value

        // We also need access to the original value in order to be able to revert after canceling edits.

        public DATATYPE OriginalValue
        {
            get { return __storageof_OriginalValue; }
            // Only this setter sets HasOriginalValue, and nothing in this class clears it.
            set { __storageof_OriginalValue = value; this.HasOriginalValue = true; }
        }
        public DATATYPE __storageof_OriginalValue;

        public Boolean HasOriginalValue { get; private set; }

        public virtual String OriginalValueDisplayText
        {
            // The result is null unless an original value has been recorded and that value is
            // non-null.
            get { return (this.HasOriginalValue && OriginalValue != null ? OriginalValue.ToString() : null); }
        }

        #endregion Original value

        #region Display text

        public abstract String GetDisplayText(DATATYPE value);

        #endregion Display text

        #region SDKPropertyName

        public string SDKPropertyName { get; private set; }
        /// <summary>
        /// Returns this so the call can be chained directly onto construction of the editor.
        /// </summary>
        public ICellEditor<DATATYPE> WithSDKPropertyName(string validationPropertyName)
        {
            this.SDKPropertyName = validationPropertyName;
            return this;
        }

        #endregion SDKPropertyName

        #region Validation

        public virtual  string Validate()
        {
            // The validator's result is returned in its string form; subclasses return ids such as
            // "OK" in the same string form.
            var result = ConfigurationSettingValidator.I.Validate<DATATYPE>(this.SDKPropertyName, this.Value);
            return result.ToString();
        }

        // This event notifies subscribers (e.g. the grid) about the result of a validation
        // that finished asynchronously.

        public event Action<string, string> ValidationChanged;
        protected void RaiseValidationChanged(string id, string details)
        {
            // When there are no subscribers, nothing happens.
            ValidationChanged?.Invoke(id, details);
        }

        #endregion Validation
    }
}
