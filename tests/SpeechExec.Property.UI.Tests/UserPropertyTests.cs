/*
 * Tests text-box user properties against their validation rules and the deferral of errors until a
 * value is set. It also checks a confirmation field kept in step with another field through
 * ValueChanged, and the value reported by EnumValueChanged. Field() builds a text box from a value
 * and its constraints.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpExec.Property.DataTypes;
using SpExec.Property.Interface;
using SpExec.Property.UI.UserProperty;
using Xunit;

namespace SpeechExec.Property.UI.Tests
{
    public class UserPropertyTests
    {
        private static UserProperty Field(object value, params UserPropertyValidationConstraint[] constraints)
        {
            return new UserProperty
            {
                Type = UserPropertyType.TextBox,
                Value = value,
                Constraints = constraints.ToList()
            };
        }

        [Theory]
        [InlineData("Email", null, "someone@example.org", true)]
        [InlineData("Email", null, "someone@", false)]
        [InlineData("Email", null, "", false)]
        [InlineData("MinLength", 5, "123", false)]
        [InlineData("MinLength", 5, "", true)]
        [InlineData("Name", true, "", false)]
        [InlineData("Name", false, "", true)]
        [InlineData("Name", false, "Anne-Marie O'Neil", true)]
        [InlineData("Name", false, "R2D2", false)]
        [InlineData("PhoneNonZeroLength", null, "  ", false)]
        // The rule is named by text: an enum of this assembly in InlineData makes the runner read
        // the assembly's attributes, and ThemeInfo needs WPF, which Mono lacks.
        public void Rules(string key, object ruleValue, string text, bool valid)
        {
            // The key arrives as text and is parsed here into the rule enum.
            var rule = (UserPropertyValidationKey)Enum.Parse(typeof(UserPropertyValidationKey), key);
            var field = Field(text, new UserPropertyValidationConstraint(rule, ruleValue));
            // Valid means the property reports no errors at all.
            Assert.Equal(valid, !field.Errors.Any());
        }

        [Fact]
        public void UnfilledField_ShowsNoErrorUntilSetToEmpty()
        {
            // A null value counts as not yet filled, so PhoneNonZeroLength reports nothing until
            // an empty string is set.
            var field = Field(null, new UserPropertyValidationConstraint(UserPropertyValidationKey.PhoneNonZeroLength));
            Assert.False(field.IsInvalid);
            field.Value = "";
            Assert.True(field.IsInvalid);
        }

        [Fact]
        public void ConfirmationField_FollowsTheComparedValue()
        {
            var email = Field("a@example.org", new UserPropertyValidationConstraint(UserPropertyValidationKey.Email));
            var confirm = Field("b@example.org",
                new UserPropertyValidationConstraint(UserPropertyValidationKey.Email),
                new UserPropertyValidationConstraint(UserPropertyValidationKey.EqualsValue, email.Value));
            // The test wires the link itself: the new value replaces the EqualsValue bound, and
            // ValidateValue recomputes the confirmation's errors.
            email.ValueChanged += v =>
            {
                confirm.Constraints.Single(c => c.ValidationKey == UserPropertyValidationKey.EqualsValue).ValidationValue = v;
                confirm.ValidateValue();
            };
            // The field starts in error because the two addresses differ.
            Assert.True(confirm.HasError["Value"]);

            email.Value = "b@example.org";

            Assert.False(confirm.HasError["Value"]);
        }

        [Fact]
        public void EnumerationField_ReportsTheChosenValue()
        {
            var choices = new[] { new SelectableEnumValuePair("Germany", "DE"), new SelectableEnumValuePair("Austria", "AT") };
            var field = new UserProperty { Type = UserPropertyType.Enumeration, PropertyDataType = new EnumPropertyDataType(choices) };
            var reported = new List<object>();
            field.EnumValueChanged += (value, initial) => reported.Add(value);

            // Choosing the pair reports its value "AT", not its display text; the handler ignores
            // the second argument.
            field.EnumValue = choices[1];

            Assert.Equal(new List<object> { "AT" }, reported);
        }
    }
}
