using System;
using System.Drawing;
using System.Windows.Forms;

namespace Zentevik.GALNENIA.SpeechExec.AudioCustomControls
{
	/// <summary>What a slider sets.</summary>
	public enum enAudioType
	{
		/// <summary>Playback volume.</summary>
		Volume,
		/// <summary>Playback speed.</summary>
		Speed,
		/// <summary>Playback tone.</summary>
		Tone
	}

	/// <summary>
	/// A small pop-up window with one slider.
	/// </summary>
	public class SliderControl : Form
	{
		private readonly TrackBar m_trackBar = new TrackBar { Dock = DockStyle.Fill, TickStyle = TickStyle.None };

		/// <summary>Creates the window.</summary>
		public SliderControl()
		{
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ClientSize = new Size(200, 45);
			Controls.Add(m_trackBar);
			m_trackBar.ValueChanged += delegate
			{
				Action<int, enAudioType> handler = SliderValueChanged;
				if (handler != null)
				{
					handler(m_trackBar.Value, Type);
				}
			};
		}

		/// <summary>Raised with the new value and what it sets.</summary>
		public event Action<int, enAudioType> SliderValueChanged;

		/// <summary>What the slider sets.</summary>
		public enAudioType Type { get; set; }
		/// <summary>Lowest value.</summary>
		public int Minimum { get { return m_trackBar.Minimum; } set { m_trackBar.Minimum = value; } }
		/// <summary>Highest value.</summary>
		public int Maximum { get { return m_trackBar.Maximum; } set { m_trackBar.Maximum = value; } }
		/// <summary>The value.</summary>
		public int Value { get { return m_trackBar.Value; } set { m_trackBar.Value = Math.Max(Minimum, Math.Min(Maximum, value)); } }
		/// <summary>The picture beside the slider.</summary>
		public Image Picture { get; set; }
		/// <summary>The caption.</summary>
		public string SliderText { get { return Text; } set { Text = value; } }
		/// <summary>Whether a balance slider is shown.</summary>
		public bool ShowBalance { get; set; }
		/// <summary>The balance caption.</summary>
		public string BalanceText { get; set; }
	}
}
