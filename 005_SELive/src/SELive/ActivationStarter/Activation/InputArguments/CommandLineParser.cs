using System;
using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec;

namespace SELive.ActivationStarter.Activation.InputArguments
{
	/// <summary>
	/// Parses the command line the starter gets from the spexec URL protocol, such as
	/// "spexec:role=A&amp;id=X&amp;subsId=42&amp;extra1=user", or as separate arguments
	/// "role=A id=X subsId=42 extra1=user". Values are URL-decoded; a part without "=" is a flag.
	/// </summary>
	public class CommandLineParser
	{
		private const string ProtocolPrefix = "spexec:";

		public ParsedCommandLineInformation Parse(CommandLineArguments args)
		{
			Trace.LogEnter("CommandLineParser", "Parse");
			List<CommandLineElement> elements = new List<CommandLineElement>();
			foreach (string argument in args.CommandLineAfterProcessStart)
			{
				string text = argument.Trim();
				if (text.StartsWith(ProtocolPrefix, StringComparison.OrdinalIgnoreCase))
				{
					text = text.Substring(ProtocolPrefix.Length).TrimStart('/', '?').TrimEnd('/');
				}
				foreach (string part in text.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
				{
					int separator = part.IndexOf('=');
					elements.Add(separator < 0
						? CommandLineElement.Create(Uri.UnescapeDataString(part))
						: CommandLineElement.Create(Uri.UnescapeDataString(part.Substring(0, separator)), Uri.UnescapeDataString(part.Substring(separator + 1))));
				}
			}
			return new ParsedCommandLineInformation(elements);
		}
	}
}
