using System;
using System.Collections.Generic;

namespace SpExec.Common.Tools
{
	/// <summary>
	/// Tools by their identifier.
	/// </summary>
	public class ToolContainer<T> where T : Tool
	{
		private readonly Dictionary<Enum, T> _tools = new Dictionary<Enum, T>();

		/// <summary>
		/// Adds the tool; a second tool with the same identifier throws ArgumentException.
		/// </summary>
		public void Add(T tool)
		{
			_tools.Add(tool.ID, tool);
		}

		/// <summary>
		/// Whether a tool with the identifier was added.
		/// </summary>
		public bool ContainsKey(Enum id)
		{
			return _tools.ContainsKey(id);
		}

		/// <summary>
		/// The tool with the identifier; throws KeyNotFoundException for an unknown one.
		/// </summary>
		public T this[Enum id]
		{
			get { return _tools[id]; }
		}
	}
}
