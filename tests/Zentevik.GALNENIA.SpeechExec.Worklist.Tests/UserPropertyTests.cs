/*
 * Tests the validation of a single UserProperty field. Assigning Value or Constraints runs the
 * constraints against the value, and ValidateValue reruns them on demand. The property reports at
 * most one error for "Value": the message of the first rule that fails, in the order of the
 * Constraints list.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.ViewModels;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    public class UserPropertyTests
    {
        private static string Error(UserProperty property)
        {
            // SingleOrDefault gives null when there is no error and throws on more than one, so
            // each check also proves that only one message is reported.
            return property.GetErrors("Value").Cast<string>().SingleOrDefault();
        }

        [Fact]
        public void EmailFieldReportsTheFirstFailingRuleAndClearsWhenAllPass()
        {
            var matching = new ValidationConstraint(ValidationKey.EmailMatching, null);
            var email = new UserProperty
            {
                Constraints = new List<ValidationConstraint>
                {
                    new ValidationConstraint(ValidationKey.MinLength, 6),
                    new ValidationConstraint(ValidationKey.MaxLength, 20),
                    new ValidationConstraint(ValidationKey.EmailSyntax, null),
                    matching
                }
            };

            // Three characters fail MinLength 6, the first rule. Only its message is reported.
            email.Value = "a@b";
            Assert.Equal("The value is too short.", Error(email));
            // At 22 characters this text fails MaxLength 20 before the e-mail syntax rule is
            // reached.
            email.Value = "someone.at.example.org";
            Assert.Equal("The value is too long.", Error(email));
            email.Value = "someone@example";
            Assert.Equal("Please enter a valid e-mail address.", Error(email));
            // With no second address to compare against, matching is skipped.
            email.Value = "jo@example.org";
            Assert.False(email.HasErrors);

            // Changing ValidationValue alone does not recheck, hence the explicit ValidateValue
            // calls. The upper-case address passes, so the comparison ignores case.
            matching.ValidationValue = "JO@EXAMPLE.ORG";
            email.ValidateValue();
            Assert.False(email.HasErrors);
            matching.ValidationValue = "other@example.org";
            email.ValidateValue();
            Assert.Equal("The e-mail addresses do not match.", Error(email));

            // A null value is not checked: the error stays.
            email.Value = null;
            Assert.Equal("The e-mail addresses do not match.", Error(email));
        }

        [Fact]
        public void BlankNamesAndFieldsAreRejectedAndNewConstraintsRecheckTheValue()
        {
            // Without constraints, even a blank value has no error.
            var lastName = new UserProperty { Value = "   " };
            Assert.False(lastName.HasErrors);

            // Assigning Constraints rechecks the current "   " at once. The true or false argument
            // selects the last-name or first-name message.
            lastName.Constraints = new List<ValidationConstraint> { new ValidationConstraint(ValidationKey.NameSyntax, true) };
            Assert.Equal("Please enter your last name.", Error(lastName));
            var firstName = new UserProperty { Constraints = new List<ValidationConstraint> { new ValidationConstraint(ValidationKey.NameSyntax, false) } };
            firstName.Value = "";
            Assert.Equal("Please enter your first name.", Error(firstName));
            var city = new UserProperty { Constraints = new List<ValidationConstraint> { new ValidationConstraint(ValidationKey.GenericFieldSyntax, null) } };
            // A lone tab counts as blank for GenericFieldSyntax.
            city.Value = "\t";
            Assert.Equal("Please fill in this field.", Error(city));
            city.Value = "Graz";
            Assert.False(city.HasErrors);
        }
    }
}
