using System;
using System.ComponentModel;
using System.Reflection;
using System.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Core.Attributes
{
	/// <summary>
	/// A description looked up by key in a resource class, so enum members show in the UI
	/// language.
	/// </summary>
	[AttributeUsage(AttributeTargets.All)]
	public class LocalizableDescriptionAttribute : DescriptionAttribute
	{
		private readonly string m_resourceKey;
		private readonly Type m_resourceType;

		/// <summary>
		/// The key and the generated resource class (with a static ResourceManager) that holds it.
		/// </summary>
		public LocalizableDescriptionAttribute(string resourceKey, Type resourceType)
		{
			m_resourceKey = resourceKey;
			m_resourceType = resourceType;
		}

		/// <summary>
		/// The text of the key in the current UI culture; the key itself when it is not found.
		/// </summary>
		public override string Description
		{
			get
			{
				PropertyInfo property = m_resourceType.GetProperty("ResourceManager", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic);
				ResourceManager manager = property == null ? null : property.GetValue(null, null) as ResourceManager;
				string text = manager == null ? null : manager.GetString(m_resourceKey);
				return text ?? m_resourceKey;
			}
		}
	}
}
