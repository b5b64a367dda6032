/*
 * Tests the dictation property view models and their data types. A plain property normalises
 * assigned values per type and clamps dates, and it validates mandatory rules and constraints. The
 * enum and multi-enum variants map stored values to selectable pairs and display texts. The data
 * types' own Validate is also checked against their choices and text constraints. Colours() builds
 * new pairs on every call, so ticking a pair in one test leaves the others untouched.
 */
using System;
using System.Collections.Generic;
using SpExec.Common.Resources.Properties;
using SpExec.Common.Utility;
using SpExec.Property.DataTypes;
using SpExec.Property.Interface;
using SpExec.Property.UI.ViewModels;
using Xunit;

namespace SpeechExec.Property.UI.Tests
{
    public class DictationPropertyTests
    {
        /// <summary>
        /// Display texts with integer values 1 to 3, in this order; the multi-enum display text
        /// follows it.
        /// </summary>
        private static SelectableEnumValuePair[] Colours()
        {
            return new[]
            {
                new SelectableEnumValuePair("Red", 1),
                new SelectableEnumValuePair("Green", 2),
                new SelectableEnumValuePair("Blue", 3)
            };
        }

        [Theory]
        [InlineData(PropertyDataType.INTEGER, 0)]
        [InlineData(PropertyDataType.FLOAT, 0.0d)]
        [InlineData(PropertyDataType.STRING, null)]
        public void Value_NullBecomesTheTypesEmptyValue(string type, object expected)
        {
            var property = new DictationProperty("p", new PropertyDataType(type));
            property.Value = "x";
            property.Value = null;
            // Null becomes 0 for INTEGER and 0.0 for FLOAT, and stays null for STRING.
            Assert.Equal(expected, property.Value);
        }

        [Theory]
        [InlineData("1600-05-01", "1753-01-01")]
        [InlineData("9999-06-01", "9998-12-31")]
        [InlineData("2020-02-29", "2020-02-29")]
        public void Value_DatesAreClampedToStorableRange(string given, string expected)
        {
            var property = new DictationProperty("d", new PropertyDataType(PropertyDataType.DATE));
            property.Value = DateTime.Parse(given);
            Assert.Equal(DateTime.Parse(expected), property.Value);
        }

        [Theory]
        [InlineData(PropertyDataType.STRING, null)]
        [InlineData(PropertyDataType.STRING, "")]
        [InlineData(PropertyDataType.INTEGER, null)]
        [InlineData(PropertyDataType.DATE, null)]
        public void Mandatory_EmptyValueIsAnError(string type, object value)
        {
            var property = new DictationProperty("m", new PropertyDataType(type)) { IsMandatory = true };
            // A filled value is set first (a date for DATE, 5 otherwise), so the following empty
            // value is what gets validated against the mandatory rule.
            property.Value = type == PropertyDataType.DATE ? (object)DateTime.Today : 5;
            property.Value = value;
            Assert.True(property.HasError["Value"]);
            Assert.Equal(Resources.ValidationErrorMandatory, property.Errors["Value"]);
        }

        [Fact]
        public void Constraints_FirstFailingOneGivesTheErrorAndAFixClearsIt()
        {
            var property = new DictationProperty("c", new PropertyDataType(PropertyDataType.INTEGER));
            property.Constraints = new List<ValidationConstraint>
            {
                new ValidationConstraint(ValidationConstraintType.MinValue, 10),
                new ValidationConstraint(ValidationConstraintType.MaxValue, 20)
            };

            // 25 passes MinValue 10 but fails MaxValue 20, so the message names 20. 15 satisfies
            // both and clears the error.
            property.Value = 25;
            Assert.True(property.IsInvalid);
            Assert.Contains("20", property.Errors["Value"]);

            property.Value = 15;
            Assert.False(property.IsInvalid);
        }

        [Fact]
        public void Enum_ValueSelectsPairAndShowsItsText()
        {
            var property = new EnumDictationProperty("e", Colours());
            // The string "2" is stored as the integer 2 and selects the Green pair, whose display
            // text becomes ValueText.
            property.Value = "2";
            Assert.Equal(2, property.Value);
            Assert.Equal("Green", property.EnumValue.DisplayValue);
            Assert.Equal("Green", property.ValueText);
        }

        [Fact]
        public void Enum_MandatoryWithoutSelection_FailsRepeatedlyWithoutThrowing()
        {
            var property = new EnumDictationProperty("e", Colours()) { IsMandatory = true };
            // 0 matches no pair; assigning it twice checks that a repeated unmatched value does
            // not throw. For enums the mandatory error sits under "ValueText", not "Value".
            property.Value = 0;
            property.Value = 0;
            Assert.True(property.HasError["ValueText"]);
            Assert.Equal(Resources.ValidationErrorMandatory, property.Errors["ValueText"]);

            property.Value = 3;
            Assert.False(property.HasError["ValueText"]);
        }

        [Fact]
        public void Enum_ConstraintsAreCheckedAgainstTheSelection()
        {
            var property = new EnumDictationProperty("e", Colours());
            // MaxValue 2 is compared with the selected pair's value: 3 fails and 1 passes.
            property.Constraints = new List<ValidationConstraint> { new ValidationConstraint(ValidationConstraintType.MaxValue, 2) };
            property.Value = 3;
            Assert.True(property.HasError["Value"]);
            property.Value = 1;
            Assert.False(property.HasError["Value"]);
        }

        [Fact]
        public void MultiEnum_StorageStringRoundTripsThroughSelection()
        {
            var property = new MultiEnumDictationProperty("m", Colours(), new PropertyValueFormatter());
            // Example: " 3, 1,,7 " has its blanks trimmed, the empty entry dropped and 7 dropped
            // as matching no pair. The rest is sorted into "1,3", shown as "Red, Blue".
            property.Value = " 3, 1,,7 ";
            Assert.Equal("1,3", property.Value);
            Assert.Equal("Red, Blue", property.ValueText);
        }

        [Fact]
        public void MultiEnum_TickingAPairUpdatesValueAndValidation()
        {
            var pairs = Colours();
            var property = new MultiEnumDictationProperty("m", pairs, new PropertyValueFormatter()) { IsMandatory = true };
            property.Value = "";
            Assert.True(property.HasError["ValueText"]);
            var changed = new List<string>();
            property.PropertyChanged += (s, e) => changed.Add(e.PropertyName);

            // Ticking a pair directly, as a check box would, rewrites Value and ValueText,
            // revalidates and raises a Value change.
            pairs[1].IsSelected = true;

            Assert.Equal("2", property.Value);
            Assert.Equal("Green", property.ValueText);
            Assert.False(property.HasError["ValueText"]);
            Assert.Contains("Value", changed);
        }

        [Theory]
        [InlineData("ENUM", "4", false)]
        [InlineData("ENUM", "2", true)]
        [InlineData("MULTIENUM", "1,4", false)]
        [InlineData("MULTIENUM", "1,3", true)]
        public void EnumDataTypes_RejectValuesOutsideTheirChoices(string type, string value, bool valid)
        {
            // "4" lies outside the choices 1 to 3; "1,4" fails because one of its entries is
            // unknown.
            IPropertyDataType dataType = type == "ENUM"
                ? new EnumPropertyDataType(Colours())
                : (IPropertyDataType)new MultiEnumPropertyDataType(Colours());
            Assert.Equal(valid, dataType.Validate(value, null).IsValid);
        }

        [Theory]
        [InlineData(ValidationConstraintType.MinLength, 3, "ab", false)]
        [InlineData(ValidationConstraintType.MaxLength, 3, "abcd", false)]
        [InlineData(ValidationConstraintType.RegularExpression, "^[0-9]+$", "12a", false)]
        [InlineData(ValidationConstraintType.RegularExpression, "^[0-9]+$", "123", true)]
        public void PropertyDataType_TextConstraints(ValidationConstraintType kind, object bound, string value, bool valid)
        {
            var dataType = new PropertyDataType(PropertyDataType.STRING);
            Assert.Equal(valid, dataType.Validate(value, new ValidationConstraint(kind, bound)).IsValid);
        }
    }
}
