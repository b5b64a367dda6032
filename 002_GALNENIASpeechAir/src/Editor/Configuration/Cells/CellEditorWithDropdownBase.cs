using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using NLog;
using GALNENIA.SpeechAir.Common;
using GALNENIA.SpeechAir.Common.Configuration.Validation;
using GALNENIA.SpeechAir.Common.Device;
using GALNENIA.SpeechAir.Editor.Properties;

namespace GALNENIA.SpeechAir.Editor.Configuration.Cells
{
	// This editor presents a dropdown/combo box to select a value from a list.
	// It has one extra constructor parameter to supply the dropdown values, and an optional function
	// that derives the display text of a value. Without that function, the display text is looked up in resources.

	internal abstract class  CellEditorWithDropdownBase<DATATYPE>  :  CellEditorBase<DATATYPE> {

		public ObservableCollection<NameIdPair<DATATYPE>>	DropdownItems { get; private set; }

		private static NLog.ILogger logger = global::GALNENIA.SpeechAir.Common.SDKLog.Factory.GetCurrentClassLogger(); 
		
		#region Constructors

		public CellEditorWithDropdownBase(string prefixText, string propertyName,
			IEnumerable<DATATYPE> dropDownValues, Func<DATATYPE, string> getDisplayTextFunc = null)
            : base(prefixText, propertyName) {
			SDKLog.Enter(logger, "CellEditorWithDropdownBase", null, typeof(DATATYPE), this.PropertyName);

			// The function is chosen once here; later changes to PrefixText or PropertyName do not
			// alter the item names.
			var getDisplayNameFunc = getDisplayTextFunc ?? this.DisplayTextFromResource;
			
			this.DropdownItems = new ObservableCollection<NameIdPair<DATATYPE>>();
			// Items keep the order of dropDownValues, and each name is computed once at
			// construction.
			foreach (DATATYPE v in dropDownValues) {
				this.DropdownItems.Add(new NameIdPair<DATATYPE>(
					v, getDisplayNameFunc(v)));
			}
		}

		private String DisplayTextFromResource(DATATYPE currentValue) {
			// Throws if a dropdown value is null, because ToString is called on it.
			return Res.GetString("Settings", this.PrefixText, this.PropertyName, currentValue.ToString());
		}

		#endregion Constructors

		#region Default value and original value

		// The base class would return the DefaultValue.ToString() which is enum-specific/internal.
		// This editor has dropdown items and therefore can look up the display text to which the value is mapped.

		public override  String DefaultValueDisplayText {
			get {
				return this.FindDisplayText(this.DefaultValue);
			}
		}

		public override String OriginalValueDisplayText {
			get {
				return (!this.HasOriginalValue ? null : this.FindDisplayText(this.OriginalValue));
			}
		}

		private String FindDisplayText(DATATYPE value) {
			if (value == null) {
				return null;
			}
			// SingleOrDefault throws if two items share the same Id, so the dropdown values must
			// be distinct.
			var singleO = this.DropdownItems.SingleOrDefault(pair => pair.Id.Equals(value));
			// A value not in the list yields null rather than its ToString text.
			return (singleO != null ? singleO.Name : null);
		}

		#endregion Default value and original value

		#region Display text

		// Implementation for getting the display value in the grid.
		public override String GetDisplayText(DATATYPE value) {
			return this.FindDisplayText(value);
		}

		#endregion Display text
	}
}
