/*
 * Models an audio toolbar button as a view-model tool. It keeps the command the button triggers
 * and six image sets, covering the idle and ongoing states each as normal, mouse-over and pressed.
 * It also holds a visibility flag that bound views observe. All images are fixed at construction,
 * and only IsVisible changes afterwards, notifying listeners through the base class.
 */
using Zentevik.GALNENIA.SpeechExec;
using SpExec.Common.Tools;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using System.ComponentModel;

namespace SpExec.Recorder.UI.Wpf.Mvvm.Layout
{
	public class AudioButtonTool : Tool
	{
		#region Constructors

		/// <summary>
		/// For buttons with no separate ongoing look, the ongoing images reuse the pressed,
		/// mouse-over and pressed images, in that order. The full constructor runs and logs first,
		/// and then this body logs again.
		/// </summary>
		internal AudioButtonTool(CommandTool commandTool, RecorderAudioFunctionalityImages imageSource, RecorderAudioFunctionalityImages imageMouseOverSource, RecorderAudioFunctionalityImages imageMousePressSource, string toolTipText)
			: this(commandTool, imageSource, imageMouseOverSource, imageMousePressSource, imageMousePressSource, imageMouseOverSource, imageMousePressSource, toolTipText)
		{
			this.LogEnter(toolTipText);
		}

		internal AudioButtonTool(CommandTool commandTool, RecorderAudioFunctionalityImages imageSource, RecorderAudioFunctionalityImages imageMouseOverSource, RecorderAudioFunctionalityImages imageMousePressSource, RecorderAudioFunctionalityImages imageMouseOnGoingSource, RecorderAudioFunctionalityImages imageMouseOnGoingOverSource, RecorderAudioFunctionalityImages imageMouseOnGoingPressSource, string toolTipText)
			: base(commandTool.ID, toolTipText)
		{
			this.LogEnter(toolTipText);

			this.CommandTool = commandTool;
			this.ImageSource = imageSource;
			this.ImageMouseOverSource = imageMouseOverSource;
			this.ImageMousePressSource = imageMousePressSource;
			this.ImageMouseOnGoingSource = imageMouseOnGoingSource;
			this.ImageMouseOnGoingOverSource = imageMouseOnGoingOverSource;
			this.ImageMouseOnGoingPressSource = imageMouseOnGoingPressSource;
		}
		#endregion

		#region Public Properties
		public CommandTool CommandTool { get; private set; }

		private bool _IsVisible;
		/// <summary>
		/// Built once per type and reused on every change, so raising the event never allocates new
		/// event args.
		/// </summary>
		private static readonly PropertyChangedEventArgs _IsVisibleChangedArgs = ObservableObject.CreateArgs<AudioButtonTool>(o => o.IsVisible);

		/// <summary>
		/// Symbolizes the visibility of the button belonging to the CommandTool
		/// </summary>
		public bool IsVisible
		{
			get { return _IsVisible; }
			set
			{
				// Only a real change raises PropertyChanged, and assigning the current value again
				// stays silent.
				if (_IsVisible != value)
				{
					_IsVisible = value;
					base.RaisePropertyChanged(_IsVisibleChangedArgs);
				}
			}
		}
		public RecorderAudioFunctionalityImages ImageSource { get; private set; }
		public RecorderAudioFunctionalityImages ImageMouseOverSource { get; private set; }
		public RecorderAudioFunctionalityImages ImageMousePressSource { get; private set; }
		public RecorderAudioFunctionalityImages ImageMouseOnGoingSource { get; private set; }
		public RecorderAudioFunctionalityImages ImageMouseOnGoingOverSource { get; private set; }
		public RecorderAudioFunctionalityImages ImageMouseOnGoingPressSource { get; private set; }
		#endregion

	}
}
