using System.ComponentModel;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;

namespace SpExec.Controls.Wpf.Common.ViewModels
{
	/// <summary>
	/// The audio channel a volume indicator shows.
	/// </summary>
	public enum VolumeChannel
	{
		/// <summary>One channel.</summary>
		Mono,
		/// <summary>Left channel.</summary>
		Left,
		/// <summary>Right channel.</summary>
		Right,
		/// <summary>One channel of a played track.</summary>
		VolumeMonoTrack
	}

	/// <summary>
	/// The level of one volume indicator.
	/// </summary>
	public class VolumeVM : ObservableObject
	{
		/// <summary>
		/// Arguments raised when <see cref="Value"/> changes.
		/// </summary>
		public static readonly PropertyChangedEventArgs _ValueChangedArgs = CreateArgs<VolumeVM>(o => o.Value);

		private int _value;

		/// <summary>
		/// The channel shown.
		/// </summary>
		public VolumeChannel Channel { get; set; }

		/// <summary>
		/// The level (0..100).
		/// </summary>
		public int Value
		{
			get { return _value; }
			set
			{
				if (_value != value)
				{
					_value = value;
					RaisePropertyChanged(_ValueChangedArgs);
				}
			}
		}
	}
}
