using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using SpExec.Functionality.Main;
using Xunit;

// ApplicationInfo.I and the device file of the device stand-in are process-wide.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpeechExec.Controls.Wpf.Toolbar.Tests
{
	/// <summary>
	/// What the worklist hands the toolbar: a binding per functionality (its id is the text key,
	/// "_" and a GUID; running it is recorded) and its texts.
	/// </summary>
	internal class ToolbarFixture
	{
		public readonly List<MainFunctionality> Executed = new List<MainFunctionality>();
		public readonly Dictionary<MainFunctionality, FunctionalityBinding> Bindings = new Dictionary<MainFunctionality, FunctionalityBinding>();
		public readonly Texts Texts = new Texts();

		public ToolbarFixture()
		{
			foreach (MainFunctionality functionality in Enum.GetValues(typeof(MainFunctionality)))
			{
				MainFunctionality f = functionality;
				Bindings[f] = new FunctionalityBinding("KEY_" + f + "_" + Guid.NewGuid().ToString("N"), () => Executed.Add(f));
				Texts["KEY_" + f] = "&" + f;
			}
		}

		/// <summary>
		/// A layout of one group per entry; a tool is written "NAME" (visible), "-NAME" (hidden)
		/// or "!NAME" (always visible); groups are separated by "|".
		/// </summary>
		public static string Layout(string groups)
		{
			string xml = "<Toolbar>";
			int index = 0;
			foreach (string group in groups.Split('|'))
			{
				xml += "<Group Key=\"g" + index++ + "\">";
				foreach (string tool in group.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries))
				{
					xml += tool[0] == '-' ? "<Tool Functionality=\"" + tool.Substring(1) + "\" Visible=\"false\" />"
						: tool[0] == '!' ? "<Tool Functionality=\"" + tool.Substring(1) + "\" AlwaysVisible=\"true\" />"
						: "<Tool Functionality=\"" + tool + "\" />";
				}
				xml += "</Group>";
			}
			return xml + "</Toolbar>";
		}
	}

	/// <summary>
	/// The worklist's texts, as a resource manager over a dictionary.
	/// </summary>
	internal class Texts : ResourceManager
	{
		private readonly Dictionary<string, string> _texts = new Dictionary<string, string>();

		public string this[string key]
		{
			set { _texts[key] = value; }
		}

		public override string GetString(string name)
		{
			return GetString(name, null);
		}

		public override string GetString(string name, CultureInfo culture)
		{
			string text;
			return _texts.TryGetValue(name, out text) ? text : null;
		}
	}
}
