using System;

namespace Zentevik.GALNENIA.SpeechExec.Core
{
	/// <summary>
	/// Makes identifiers; replaceable through the ObjectFactory.
	/// </summary>
	public class IdentifierGenerator
	{
		/// <summary>
		/// A new unique identifier.
		/// </summary>
		public virtual Guid GenerateGuid()
		{
			return Guid.NewGuid();
		}
	}
}
