using System.Collections.Generic;

namespace SELive.ActivationStarter.Activation.InputArguments
{
	/// <summary>
	/// The elements found on the command line, in their order.
	/// </summary>
	public class ParsedCommandLineInformation
	{
		public ParsedCommandLineInformation(IEnumerable<CommandLineElement> parameters)
		{
			Parameters = parameters;
		}

		public IEnumerable<CommandLineElement> Parameters { get; private set; }
	}
}
