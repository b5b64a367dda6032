using System;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Constants
{
    /// <summary>
    /// The worklist's command line: switches (CommandLineConsts) matched as whole tokens in the
    /// full command line, and the values of the switches that carry one.
    /// </summary>
    internal class CommandLine
    {
        private readonly string _commandLine;

        /// <summary>The command line of the arguments, with a space before and after each.</summary>
        internal CommandLine(string[] args)
        {
            _commandLine = " " + string.Join(" ", args ?? new string[0]) + " ";
        }

        /// <summary>The switch is given.</summary>
        internal bool Has(string commandLineSwitch)
        {
            return _commandLine.IndexOf(commandLineSwitch, StringComparison.OrdinalIgnoreCase) >= 0;
        }

        /// <summary>
        /// The value after a switch that takes one (up to the next space), or null when the switch
        /// is not given.
        /// </summary>
        internal string GetValue(string commandLineSwitch)
        {
            int start = _commandLine.IndexOf(commandLineSwitch, StringComparison.OrdinalIgnoreCase);
            if (start < 0)
            {
                return null;
            }
            start += commandLineSwitch.Length;
            int end = _commandLine.IndexOf(' ', start);
            return _commandLine.Substring(start, (end < 0 ? _commandLine.Length : end) - start);
        }

        /// <summary>The cloud drive activation id handed over by the activation starter (null when none).</summary>
        internal string ActivationId => GetValue(CommandLineConsts.ACTIVATESELIVE_ACTIVATIONID);

        /// <summary>The cloud drive subscription id (0 when none or not a number).</summary>
        internal int SubscriptionId
        {
            get
            {
                int id;
                return int.TryParse(GetValue(CommandLineConsts.ACTIVATESELIVE_SUBSCRIPTIONID), out id) ? id : 0;
            }
        }

        /// <summary>The cloud drive user handed over by the activation starter (null when none).</summary>
        internal string UserInfo => GetValue(CommandLineConsts.ACTIVATESELIVE_USERINFO);

        /// <summary>The program starts hidden.</summary>
        internal bool IsHidden => Has(CommandLineConsts.HIDDENMODE) || Has(CommandLineConsts.FORCED_HIDDEN_MODE);
    }
}
