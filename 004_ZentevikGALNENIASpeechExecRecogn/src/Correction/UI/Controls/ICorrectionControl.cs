/*
 * Contract for converting between line/column and absolute text positions and for reading or
 * replacing the bookmark list, plus two delegate signatures with out parameters.
 */
namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.Correction.UI.Controls
{
    using System.Collections.Generic;

	public delegate bool BookmarkPositionDelegate( int i, out int line, ref int col );
	public delegate void Action< R, T, F > ( R r, out T t, out R f );
	public interface ICorrectionControl
	{
		int ConvertRowColToAbs(int row, int col);
		void ConvertAbsToCol(int position, out int line, out int col);
	    List<TernBookmark> BookmarkRealOrder { get; set; }
	}
}
