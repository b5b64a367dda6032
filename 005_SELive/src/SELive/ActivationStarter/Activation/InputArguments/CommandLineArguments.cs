using System;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Activation.InputArguments
{
    public class CommandLineArguments
    {
        #region Singleton methods and properties

        public static CommandLineArguments I
        {
            get
            {
                return ObjectFactory.GetInstance<CommandLineArguments>(true);
            }
        }
        #endregion

        internal void SetCommandLineAfterProcessStart(string[] argumentsAfterProcessStart)
        {
            Trace.LogEnter("CommandLineArguments", "SetCommandLineAfterProcessStart");

            // A second call throws even if it passes the same array. The once-only check runs
            // before the null check.
            if (CommandLineAfterProcessStart != null)
            {
                throw new ArgumentException("Command line arguments can only be set once!");
            }

            if (argumentsAfterProcessStart == null)
            {
                throw new ArgumentException("Command line arguments cannot be null!");
            }
            CommandLineAfterProcessStart = argumentsAfterProcessStart;
        }

        /// <summary>
        /// Remains null until SetCommandLineAfterProcessStart succeeds, which is also how a
        /// repeated set is detected.
        /// </summary>
        internal string[] CommandLineAfterProcessStart { get; private set; }
    }
}
