/*
 * Builds five dictation properties with their data types, constraints and value lists, fills them
 * from up to five positional arguments or defaults, and prints each one's stored value, shown text
 * and validation state. It then selects one department through the multi-choice value range and
 * prints that property again. Finally it checks two e-mail fields, where the second must equal the
 * first. The exit code is 1 when the patient id or the priority is invalid, otherwise 0.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SpExec.Common.Utility;
using SpExec.Property.DataTypes;
using SpExec.Property.Interface;
using SpExec.Property.UI.UserProperty;
using SpExec.Property.UI.ViewModels;

namespace SpeechExec.Property.UI.Example
{
    /// <summary>
    /// Builds the custom properties of a dictation (patient id, pages, due date, priority,
    /// departments), fills them with the values given as arguments (id, pages, due date, priority
    /// value, departments storage string) and prints what the property list would show. Then a
    /// registration form's e-mail and confirmation fields. In the WPF application the same view
    /// models are the items of a DictationPropertyControl.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            // Returns the argument at position i, or the fallback when fewer arguments were given;
            // an empty argument is kept as it is.
            string Arg(int i, string fallback) => args.Length > i ? args[i] : fallback;

            var patientId = new DictationProperty("PATIENT_ID", new PropertyDataType(PropertyDataType.STRING))
            {
                PropertyName = "Patient ID",
                IsMandatory = true,
                Constraints = new List<ValidationConstraint>
                {
                    new ValidationConstraint(ValidationConstraintType.RegularExpression, "^P[0-9]{6}$")
                }
            };
            var pages = new DictationProperty("PAGES", new PropertyDataType(PropertyDataType.INTEGER))
            {
                PropertyName = "Pages",
                Constraints = new List<ValidationConstraint> { new ValidationConstraint(ValidationConstraintType.MaxValue, 50) }
            };
            var dueDate = new DictationProperty("DUE", new PropertyDataType(PropertyDataType.DATE)) { PropertyName = "Due date" };
            var priority = new EnumDictationProperty("PRIORITY", new[]
            {
                new SelectableEnumValuePair("Normal", 1),
                new SelectableEnumValuePair("High", 2),
                new SelectableEnumValuePair("Urgent", 3)
            }) { PropertyName = "Priority", IsMandatory = true };
            var departments = new MultiEnumDictationProperty("DEPARTMENTS", new[]
            {
                new SelectableEnumValuePair("Radiology", "RAD"),
                new SelectableEnumValuePair("Cardiology", "CAR"),
                new SelectableEnumValuePair("Surgery", "SUR")
            }, new PropertyValueFormatter()) { PropertyName = "Departments" };

            // The default "P12345" has five digits, so it does not match ^P[0-9]{6}$, which needs
            // exactly six.
            patientId.Value = Arg(0, "P12345");
            // Parsed with the invariant culture, so the argument must be a plain integer; the
            // default 80 is above the maximum of 50 set on the Pages constraint.
            pages.Value = int.Parse(Arg(1, "80"), CultureInfo.InvariantCulture);
            dueDate.Value = DateTime.Parse(Arg(2, "1600-01-31"), CultureInfo.InvariantCulture);
            // The priority is given as its value text; the default "0" is not one of the listed
            // values 1, 2 and 3.
            priority.Value = Arg(3, "0");
            // The departments value is a storage string of codes, here SUR and RAD separated by a
            // comma.
            departments.Value = Arg(4, "SUR, RAD");

            Console.WriteLine("Dictation properties:");
            foreach (DictationProperty property in new DictationProperty[] { patientId, pages, dueDate, priority, departments })
            {
                // Only the two enum property types have a ValueText; for the others text stays
                // null and the raw value is shown.
                string text = property is EnumDictationProperty ? ((EnumDictationProperty)property).ValueText
                    : property is MultiEnumDictationProperty ? ((MultiEnumDictationProperty)property).ValueText : null;
                // The error key is ValueText for single-choice enum properties and for
                // multi-choice ones whose text is not null; all others use Value.
                string key = text != null || property is EnumDictationProperty ? "ValueText" : "Value";
                Console.WriteLine("  {0,-12} value={1,-22} shown={2,-22} {3}", property.PropertyName,
                    Format(property.Value), text ?? Format(property.Value),
                    property.HasError[key] ? "ERROR: " + property.Errors[key] : "ok");
            }

            Console.WriteLine("Ticking Cardiology:");
            // The selection is changed on the pairs of the data type's value range instead of by
            // assigning Value.
            foreach (SelectableEnumValuePair pair in ((MultiEnumPropertyDataType)departments.PropertyDataType).ValueRange)
            {
                // The pairs hold codes as values, so the match is on "CAR", not on the label.
                if ((string)pair.Value == "CAR")
                {
                    pair.IsSelected = true;
                }
            }
            Console.WriteLine("  Departments value={0}, shown={1}", departments.Value, departments.ValueText);

            var email = new UserProperty
            {
                Type = UserPropertyType.TextBox,
                PropertyName = "E-mail",
                Value = "author@example.org",
                Constraints = new List<UserPropertyValidationConstraint> { new UserPropertyValidationConstraint(UserPropertyValidationKey.Email) }
            };
            // The EqualsValue constraint receives the e-mail string at construction, so later
            // changes to the first field do not reach it; "autor" differs from "author" by one
            // letter.
            var confirm = new UserProperty
            {
                Type = UserPropertyType.TextBox,
                PropertyName = "Confirm e-mail",
                Value = "autor@example.org",
                Constraints = new List<UserPropertyValidationConstraint>
                {
                    new UserPropertyValidationConstraint(UserPropertyValidationKey.Email),
                    new UserPropertyValidationConstraint(UserPropertyValidationKey.EqualsValue, email.Value)
                }
            };
            Console.WriteLine("Registration form:");
            foreach (UserProperty field in new[] { email, confirm })
            {
                Console.WriteLine("  {0,-15} {1,-22} {2}", field.PropertyName, field.Value,
                    field.HasError["Value"] ? "ERROR: " + field.Errors["Value"] : "ok");
            }
            return patientId.IsInvalid || priority.IsInvalid ? 1 : 0;
        }

        private static string Format(object value)
        {
            // Dates print as yyyy-MM-dd; anything else goes through Convert.ToString with the
            // invariant culture, which gives an empty string for null.
            return value is DateTime ? ((DateTime)value).ToString("yyyy-MM-dd", CultureInfo.InvariantCulture) : Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
