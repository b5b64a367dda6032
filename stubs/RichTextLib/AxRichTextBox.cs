// Stand-in for the ActiveX rich-text box (RICHTX32) and its interop wrappers (AxRichTextLib.AxRichTextBox,
// RichTextLib), built on the WinForms RichTextBox. The Sel… formatting properties are object-typed as in
// the interop, and SelAlignment reads back as a boxed Int32 (0 left, 1 right, 2 center).
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using RichTextLib;

namespace RichTextLib
{
	/// <summary>Paragraph alignment of the rich-text box.</summary>
	public enum SelAlignmentConstants
	{
		/// <summary>Left.</summary>
		rtfLeft = 0,
		/// <summary>Right.</summary>
		rtfRight = 1,
		/// <summary>Center.</summary>
		rtfCenter = 2
	}
}

namespace AxRichTextLib
{
	/// <summary>Arguments of the box's key-up event.</summary>
	public class DRichTextEvents_KeyUpEvent
	{
		/// <summary>Creates the arguments.</summary>
		public DRichTextEvents_KeyUpEvent(short keyCode, short shift) { this.keyCode = keyCode; this.shift = shift; }
		/// <summary>The key code.</summary>
		public short keyCode;
		/// <summary>The shift state (1 Shift, 2 Ctrl, 4 Alt).</summary>
		public short shift;
	}

	/// <summary>Handler of the box's key-up event.</summary>
	public delegate void DRichTextEvents_KeyUpEventHandler(object sender, DRichTextEvents_KeyUpEvent e);

	/// <summary>
	/// The rich-text box.
	/// </summary>
	public class AxRichTextBox : RichTextBox, ISupportInitialize
	{
		/// <summary>Creates the box.</summary>
		public AxRichTextBox()
		{
			HideSelection = false;
			SelectionChanged += delegate(object s, EventArgs e) { EventHandler h = SelChange; if (h != null) h(this, e); };
			KeyUp += delegate(object s, KeyEventArgs e)
			{
				DRichTextEvents_KeyUpEventHandler h = KeyUpEvent;
				if (h != null)
				{
					short shift = (short)((e.Shift ? 1 : 0) | (e.Control ? 2 : 0) | (e.Alt ? 4 : 0));
					h(this, new DRichTextEvents_KeyUpEvent((short)e.KeyCode, shift));
				}
			};
		}

		/// <summary>Raised when the selection changes.</summary>
		public event EventHandler SelChange;

		/// <summary>Raised when a key is released.</summary>
		public event DRichTextEvents_KeyUpEventHandler KeyUpEvent;

		/// <summary>The saved ActiveX state (not needed by the stand-in).</summary>
		[Browsable(false)]
		public AxHost.State OcxState { get; set; }

		/// <summary>The whole document as RTF.</summary>
		public string TextRTF { get { return Rtf; } set { Rtf = value; } }

		/// <summary>Whether the text is read-only.</summary>
		public bool Locked { get { return ReadOnly; } set { ReadOnly = value; } }

		/// <summary>Selection start.</summary>
		public int SelStart { get { return SelectionStart; } set { SelectionStart = Math.Max(0, Math.Min(value, TextLength)); } }

		/// <summary>Selection length.</summary>
		public int SelLength { get { return SelectionLength; } set { SelectionLength = Math.Max(0, value); } }

		/// <summary>Selected text.</summary>
		public string SelText { get { return SelectedText; } set { SelectedText = value ?? string.Empty; } }

		/// <summary>Selection as RTF.</summary>
		public string SelRTF { get { return SelectedRtf; } set { SelectedRtf = value; } }

		/// <summary>Bold (bool).</summary>
		public object SelBold { get { return HasStyle(FontStyle.Bold); } set { SetStyle(FontStyle.Bold, Convert.ToBoolean(value)); } }

		/// <summary>Italic (bool).</summary>
		public object SelItalic { get { return HasStyle(FontStyle.Italic); } set { SetStyle(FontStyle.Italic, Convert.ToBoolean(value)); } }

		/// <summary>Underline (bool).</summary>
		public object SelUnderline { get { return HasStyle(FontStyle.Underline); } set { SetStyle(FontStyle.Underline, Convert.ToBoolean(value)); } }

		/// <summary>Strike-through (bool).</summary>
		public object SelStrikeThru { get { return HasStyle(FontStyle.Strikeout); } set { SetStyle(FontStyle.Strikeout, Convert.ToBoolean(value)); } }

		/// <summary>Bullet (bool).</summary>
		public object SelBullet { get { return SelectionBullet; } set { SelectionBullet = Convert.ToBoolean(value); } }

		/// <summary>Alignment, read back as a boxed Int32 (see RichTextLib.SelAlignmentConstants).</summary>
		public object SelAlignment
		{
			get { return SelectionAlignment == HorizontalAlignment.Right ? (int)SelAlignmentConstants.rtfRight : SelectionAlignment == HorizontalAlignment.Center ? (int)SelAlignmentConstants.rtfCenter : (int)SelAlignmentConstants.rtfLeft; }
			set
			{
				int alignment = Convert.ToInt32(value);
				SelectionAlignment = alignment == (int)SelAlignmentConstants.rtfRight ? HorizontalAlignment.Right : alignment == (int)SelAlignmentConstants.rtfCenter ? HorizontalAlignment.Center : HorizontalAlignment.Left;
			}
		}

		/// <summary>Font name.</summary>
		public object SelFontName
		{
			get { return SelectionFont == null ? string.Empty : SelectionFont.Name; }
			set { Font current = SelectionFont ?? Font; SelectionFont = new Font(Convert.ToString(value), current.Size, current.Style); }
		}

		/// <summary>Font size in points.</summary>
		public object SelFontSize
		{
			get { return SelectionFont == null ? 0f : SelectionFont.SizeInPoints; }
			set { Font current = SelectionFont ?? Font; SelectionFont = new Font(current.FontFamily, Convert.ToSingle(value, System.Globalization.CultureInfo.InvariantCulture), current.Style); }
		}

		/// <summary>Colour as an OLE colour number.</summary>
		public object SelColor
		{
			get { return ColorTranslator.ToOle(SelectionColor); }
			set { SelectionColor = ColorTranslator.FromOle(Convert.ToInt32(value)); }
		}

		/// <summary>
		/// Takes the window system's keyboard focus for the box's window, as the native control does. Under X
		/// without a window manager no window of the program has it, and keys sent to the focused control
		/// (SendKeys, e.g. Ctrl+Z for undo) went nowhere.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			Form form = FindForm();
			if (Environment.OSVersion.Platform == PlatformID.Unix && form != null && Form.ActiveForm == null)
			{
				IntPtr display = XOpenDisplay(IntPtr.Zero);
				if (display != IntPtr.Zero)
				{
					XSetInputFocus(display, form.Handle, 2, IntPtr.Zero);
					XCloseDisplay(display);
				}
			}
		}

		/// <summary>Redraws the box after Ctrl+Z, whose undo the WinForms box does without redrawing (Mono).</summary>
		protected override void WndProc(ref Message m)
		{
			base.WndProc(ref m);
			if (m.Msg == 0x100 && ((Keys)m.WParam.ToInt32() & Keys.KeyCode) == Keys.Z && (ModifierKeys & Keys.Control) != 0)
			{
				Invalidate();
			}
		}

		[DllImport("libX11")]
		private static extern IntPtr XOpenDisplay(IntPtr name);

		[DllImport("libX11")]
		private static extern int XSetInputFocus(IntPtr display, IntPtr window, int revertTo, IntPtr time);

		[DllImport("libX11")]
		private static extern int XCloseDisplay(IntPtr display);

		/// <summary>Designer initialization start (nothing to do).</summary>
		public void BeginInit() { }

		/// <summary>Designer initialization end (nothing to do).</summary>
		public void EndInit() { }

		private bool HasStyle(FontStyle style)
		{
			return SelectionFont != null && (SelectionFont.Style & style) == style;
		}

		private void SetStyle(FontStyle style, bool on)
		{
			Font current = SelectionFont ?? Font;
			SelectionFont = new Font(current, on ? current.Style | style : current.Style & ~style);
		}
	}
}
