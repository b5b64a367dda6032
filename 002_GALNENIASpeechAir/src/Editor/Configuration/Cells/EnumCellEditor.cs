/*
 * Builds a dropdown editor whose items are every value of an enum type, boxed as Object so that
 * one non-generic editor class serves any enum. The enum type is captured in an IEditorEnumSpec
 * created by GetEnumSpec<ENUMTYPE>(). That spec lists the values for the base constructor and
 * casts the boxed value back to the enum for validation. Display texts come from
 * getDisplayTextFunc or, when it is null, from resources through the base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GALNENIA.SpeechAir.Common.Configuration.Validation;

namespace GALNENIA.SpeechAir.Editor.Configuration.Cells
{
	// Enumeration values are determined by reflection.

	internal class EnumCellEditor : CellEditorWithDropdownBase<Object>
    {
        /// <summary>
        /// Kept because Value is typed as Object here; only the spec knows the enum type that
        /// validation needs.
        /// </summary>
        private readonly IEditorEnumSpec _EnumSpec;

		public EnumCellEditor(string prefixText, string propertyName, IEditorEnumSpec enumSpec, 
			Func<Object, String> getDisplayTextFunc = null)
				: base(prefixText, propertyName, enumSpec.GetEnumValues(), getDisplayTextFunc) {
            this._EnumSpec = enumSpec;
		}

		#region Validation

        /// <summary>
        /// The returned spec fixes the enum type for both the dropdown values and validation.
        /// </summary>
        public static IEditorEnumSpec GetEnumSpec<ENUMTYPE>() where ENUMTYPE : struct
        {
            return new EditorEnumSpec<ENUMTYPE>();
        }

		public  override  string Validate() {
            // Validates under SDKPropertyName, as the base class does.
            return this._EnumSpec.ValidateValue(this.SDKPropertyName, this.Value).ToString();
		}

        #endregion Validation

        #region Internal classes

        internal interface IEditorEnumSpec
        {
            IEnumerable<Object> GetEnumValues();
            ValidationResult ValidateValue(string propertyName, Object value);
        }

        internal class EditorEnumSpec<ENUMTYPE> : IEditorEnumSpec
            where ENUMTYPE : struct
        {
            internal EditorEnumSpec() { }
            public IEnumerable<Object> GetEnumValues()
            {
                // Cast<Object> only retypes the elements, which Enum.GetValues already returns
                // boxed.
                return Enum.GetValues(typeof(ENUMTYPE)).Cast<Object>();
            }

            public ValidationResult ValidateValue(string propertyName, Object value)
            {
                // Unboxes back to ENUMTYPE so that the generic validator sees the real enum type
                // rather than Object.
                var result = ConfigurationSettingValidator.I.Validate<ENUMTYPE>(propertyName, (ENUMTYPE)value);
                return result;
            }
        }

        #endregion Internal classes
    }
}
