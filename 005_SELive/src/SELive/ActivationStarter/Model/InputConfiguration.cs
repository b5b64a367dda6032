/*
 * Internal container for the inputs of one activation run. It holds the chosen role, the installed
 * applications to activate, and two views of the command line.
 */
using System.Collections.Generic;
using SELive.ActivationStarter.Enums;
using SELive.ActivationStarter.Model;
using SELive.ActivationStarter.Activation.InputArguments;

namespace SELive.ActivationStarter.Model
{
    internal class InputConfiguration
    {
        public SERole SEAppRole { get; set; }
        /// <summary>
        /// Null until a caller assigns it; no list is created here.
        /// </summary>
        public List<InstalledApplicationInfo> ApplicationInfoListForActivation {get; set;}
		public ParsedCommandLineInformation ParsedCommandLine { get; set; }
		public ActivationCommandLineInformation ActivationCommandLineInformation { get; set; }
    }
}
