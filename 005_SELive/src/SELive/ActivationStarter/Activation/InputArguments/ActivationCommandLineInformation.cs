/*
 * Turns a parsed command line into four typed values: role, activation ID, subscription ID and
 * user info. Initialize finds each keyword and passes the element to a getter that validates it
 * and throws InvalidCommandLineException when it is missing or malformed. The values are assigned
 * in the order role, ID, subscription ID, user info. A bad parameter therefore stops Initialize
 * partway, and the properties assigned before it keep their new values.
 */
using System;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;

using SELive.ActivationStarter.Constants;
using SELive.ActivationStarter.Enums;
using SELive.ActivationStarter.Exceptions;

namespace SELive.ActivationStarter.Activation.InputArguments
{
    public class ActivationCommandLineInformation : IActivationCommandLineInformation
    {
        #region Constructors
        public ActivationCommandLineInformation()
        {
            Trace.LogEnter("ActivationCommandLineInformation", "ActivationCommandLineInformation");
        }
        #endregion

        #region Instance methods

        /// <summary>
        /// Fills this instance's properties from the values
        /// found in the parsed command line.
        /// </summary>
        public void Initialize(ParsedCommandLineInformation parsedCommandLine)
        {
            Trace.LogEnter("ActivationCommandLineInformation", "Initialize");

            // Keywords are compared with ==, an ordinal case-sensitive match, so "Role" is not
            // found. With duplicate keywords only the first one counts.
            CommandLineElement roleItem = parsedCommandLine.Parameters.FirstOrDefault(e => e.Keyword == "role");
            CommandLineElement idItem = parsedCommandLine.Parameters.FirstOrDefault(e => e.Keyword == "id");
            CommandLineElement subsIdItem = parsedCommandLine.Parameters.FirstOrDefault(e => e.Keyword == "subsId");
            CommandLineElement extra1Item = parsedCommandLine.Parameters.FirstOrDefault(e => e.Keyword == "extra1"); //username
            
            SEAppRole = GetRoleItemWithException(roleItem);
            ActivationIDString = GetActivationIDItemWithException(idItem);
            SubscriptionID = GetSubscriptionIDItemWithException(subsIdItem);
            UserInfo = GetUserInfoItemWithException(extra1Item);
        }

        public virtual int GetSubscriptionIDItemWithException(CommandLineElement subscriptionIDStringItem)
        {
            Trace.LogEnter("ActivationCommandLineInformation", "GetSubscriptionIDItemWithException");

            // The value is trimmed before parsing. For example, " 42 " gives 42 and "-5" gives -5,
            // while "abc", a blank value or a number outside the Int32 range throws.
            int retVal = 0;
            if (subscriptionIDStringItem == null || !Int32.TryParse(subscriptionIDStringItem.Value.Trim(), out retVal))
            {
                ThrowInvalidCommandLineException();
            }

            return retVal;
        }

        public virtual string GetActivationIDItemWithException(CommandLineElement activationIDStringItem)
        {
            Trace.LogEnter("ActivationCommandLineInformation", "GetActivationIDItemWithException");

            // Whitespace-only values are rejected, and accepted values are returned trimmed.
            if (activationIDStringItem == null || String.IsNullOrWhiteSpace(activationIDStringItem.Value))
            {
                ThrowInvalidCommandLineException();
            }

            return activationIDStringItem.Value.Trim();
        }

        public virtual SERole GetRoleItemWithException(CommandLineElement roleItem)
        {
            Trace.LogEnter("ActivationCommandLineInformation", "GetRoleItemWithException");

            if (roleItem == null || String.IsNullOrWhiteSpace(roleItem.Value))
            {
                ThrowInvalidCommandLineException();
            }

            // Upper-casing lets "a" and "A" both map to Dictation, and "t" and "T" to
            // Transcription. The value is not trimmed, so " A" reaches the default branch and
            // throws.
            switch (roleItem.Value.ToUpper())
            {
                case "A": //dictation
                    {
                        return SERole.Dictation;
                    }
                case "T"://transcription
                    {
                        return SERole.Transcription;
                    }
                default:
                    {
                        ThrowInvalidCommandLineException();
                        return SERole.Dictation; // return value required by the compiler - won't be executed
                    }
            }
        }

        public virtual string GetUserInfoItemWithException(CommandLineElement userInfoStringItem)
        {
            Trace.LogEnter("ActivationCommandLineInformation", "GetUserInfoItemWithException");

            // Same rule as the activation ID: a missing or whitespace-only value throws, and the
            // result is trimmed.
            if (userInfoStringItem == null || String.IsNullOrWhiteSpace(userInfoStringItem.Value))
            {
                ThrowInvalidCommandLineException();
            }

            return userInfoStringItem.Value.Trim();
        }

        /// <summary>
        /// Throws an InvalidCommandLineException.
        /// </summary>
        /// <exception cref="InvalidCommandLineException"></exception>
        private void ThrowInvalidCommandLineException()
        {
            Trace.LogEnter("ActivationCommandLineInformation", "ThrowInvalidCommandLineException");
            // Never returns. Callers rely on this, because the lines after their null checks
            // dereference the element.
            throw new InvalidCommandLineException();
        }
        #endregion

        #region Instance properties

        /// <summary>
        /// Hold their default values until Initialize succeeds past the matching getter.
        /// </summary>
        public SERole SEAppRole { get; set; }
        public string ActivationIDString { get; set; }
        public int SubscriptionID { get; set; }
        public string UserInfo { get; set; }
        #endregion
    }
}
