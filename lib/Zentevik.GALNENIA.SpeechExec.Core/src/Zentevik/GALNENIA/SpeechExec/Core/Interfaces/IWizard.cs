namespace Zentevik.GALNENIA.SpeechExec.Core.Interfaces
{
	/// <summary>
	/// A wizard that walks through a fixed sequence of pages.
	/// </summary>
	/// <typeparam name="T">Type that names the pages (usually an enum).</typeparam>
	public interface IWizard<T>
	{
		/// <summary>The pages in the order they are shown.</summary>
		T[] Pages { get; }

		/// <summary>The page shown now.</summary>
		T CurrentPage { get; }

		/// <summary>Index of the page shown now in <see cref="Pages"/>.</summary>
		int CurrentPageIndex { get; }

		/// <summary>Goes to the previous page.</summary>
		void Back();

		/// <summary>Goes to the next page.</summary>
		void Next();

		/// <summary>Completes the wizard.</summary>
		void Finish();
	}
}
