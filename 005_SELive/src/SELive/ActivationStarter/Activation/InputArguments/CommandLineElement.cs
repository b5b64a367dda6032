/*
 * Keyword and value pair for one command-line parameter, created only through the Create methods.
 * The keyword must not be blank, while the value may be anything, including null.
 */
using System;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Activation.InputArguments
{
    public class CommandLineElement
    {
        public string Keyword { get; private set; }
        public string Value { get; private set; }

        public static CommandLineElement Create(string keyWord, string value)
        {
            Trace.LogEnter("CommandLineElement", "Create", "{0}, {1}", keyWord, value);
            return new CommandLineElement(keyWord, value);
        }

        /// <summary>
        /// A single token becomes both keyword and value, so "debug" gives Keyword "debug" and
        /// Value "debug".
        /// </summary>
        public static CommandLineElement Create(string keyWordAndValue)
        {
            Trace.LogEnter("CommandLineElement", "Create", "{0}", keyWordAndValue);
            return Create(keyWord: keyWordAndValue, value: keyWordAndValue);
        }

        /// <summary>
        /// Creates an element from its keyword and value.
        /// </summary>
        private CommandLineElement(string keyWord, string value)
        {
            Trace.LogEnter("CommandLineElement", "CommandLineElement", "{0}, {1}", keyWord, value);
            // Only the keyword is checked here. Blank or null values are left for consumers such
            // as ActivationCommandLineInformation to reject.
            if (String.IsNullOrWhiteSpace(keyWord))
            {
                throw new ArgumentException("keyWord");
            }
            Keyword = keyWord;
            Value = value;
        }
    }
}
