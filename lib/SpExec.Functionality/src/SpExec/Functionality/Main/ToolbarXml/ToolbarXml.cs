using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;
using Zentevik.GALNENIA.SpeechExec;

namespace SpExec.Functionality.Main.ToolbarXml
{
	/// <summary>
	/// Reads a toolbar layout. The layout lists the groups in order, each with its tools in order:
	/// <code>
	/// &lt;Toolbar&gt;
	///   &lt;Group Key="Dictation"&gt;
	///     &lt;Tool Functionality="NEW_DICT" Visible="true" /&gt;
	///     &lt;Tool Functionality="BuyLicense" Visible="false" AlwaysVisible="true" /&gt;
	///   &lt;/Group&gt;
	/// &lt;/Toolbar&gt;
	/// </code>
	/// Functionality is a name of <see cref="MainFunctionality"/>. Visible is true and
	/// AlwaysVisible is false where the attribute is left out.
	/// </summary>
	public class ToolbarXml
	{
		/// <summary>
		/// The groups of the layout by their key, each with its tools. An empty or null layout
		/// gives no groups; an unknown functionality name throws ArgumentException.
		/// </summary>
		public List<KeyValuePair<string, List<FunctionalityDescriptor>>> Parse(string toolbarXml)
		{
			Trace.LogEnter("ToolbarXml", "Parse", "{0}", toolbarXml);
			List<KeyValuePair<string, List<FunctionalityDescriptor>>> groups = new List<KeyValuePair<string, List<FunctionalityDescriptor>>>();
			if (string.IsNullOrEmpty(toolbarXml))
			{
				return groups;
			}

			foreach (XElement groupElement in XElement.Parse(toolbarXml).Elements("Group"))
			{
				List<FunctionalityDescriptor> descriptors = new List<FunctionalityDescriptor>();
				foreach (XElement toolElement in groupElement.Elements("Tool"))
				{
					descriptors.Add(new FunctionalityDescriptor
					{
						Functionality = (MainFunctionality)Enum.Parse(typeof(MainFunctionality), (string)toolElement.Attribute("Functionality")),
						IsVisible = ReadFlag(toolElement, "Visible", true),
						IsAlwaysVisible = ReadFlag(toolElement, "AlwaysVisible", false)
					});
				}
				groups.Add(new KeyValuePair<string, List<FunctionalityDescriptor>>((string)groupElement.Attribute("Key"), descriptors));
			}
			return groups;
		}

		private static bool ReadFlag(XElement element, string name, bool defaultValue)
		{
			XAttribute attribute = element.Attribute(name);
			return attribute == null ? defaultValue : XmlConvert.ToBoolean(attribute.Value);
		}
	}
}
