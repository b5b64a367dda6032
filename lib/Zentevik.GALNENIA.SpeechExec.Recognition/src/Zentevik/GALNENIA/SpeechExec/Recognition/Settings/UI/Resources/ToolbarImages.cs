using System.Collections.Generic;
using System.Drawing;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.Settings.UI.Resources
{
	/// <summary>
	/// Images of the recognition toolbars: small blank placeholders (16 px "_s", 32 px "_l").
	/// </summary>
	public static class ToolbarImages
	{
		private static readonly Dictionary<int, Bitmap> _blank = new Dictionary<int, Bitmap>();

		/// <summary>The cancel image (large).</summary>
		public static Bitmap Cancel_l { get { return Blank(32); } }
		/// <summary>The volume image (small).</summary>
		public static Bitmap Volume_s { get { return Blank(16); } }
		/// <summary>The speed image (small).</summary>
		public static Bitmap Speed_s { get { return Blank(16); } }
		/// <summary>The tone image (small).</summary>
		public static Bitmap Tone_s { get { return Blank(16); } }

		/// <summary>A blank square image of the size.</summary>
		internal static Bitmap Blank(int size)
		{
			Bitmap bitmap;
			if (!_blank.TryGetValue(size, out bitmap))
			{
				bitmap = new Bitmap(size, size);
				_blank[size] = bitmap;
			}
			return bitmap;
		}
	}
}
