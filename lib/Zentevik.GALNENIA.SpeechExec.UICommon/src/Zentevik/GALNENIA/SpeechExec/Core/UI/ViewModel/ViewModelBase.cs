using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Zentevik.GALNENIA.SpeechExec.Core.UI.ViewModel
{
	/// <summary>Numbers of the fields a view model keeps errors for.</summary>
	public enum Field
	{
		/// <summary>The main text field.</summary>
		TEXT,
	}

	/// <summary>
	/// Base of the WinForms view models: property change notification and numbered errors (one
	/// text per field number). Setting or clearing an error raises ErrorsChanged and a change of
	/// the HasError indexer. Each property also shows as a "&lt;Property&gt;Changed" event raised with
	/// PropertyChanged: a binding that listens only to such events (Mono's) follows it too.
	/// </summary>
	[TypeDescriptionProvider(typeof(ChangedEventsProvider))]
	public class ViewModelBase : INotifyPropertyChanged
	{
		private readonly Dictionary<int, string> m_errors = new Dictionary<int, string>();
		private readonly Dictionary<string, EventHandler> m_changed = new Dictionary<string, EventHandler>();
		private readonly ErrorFlags m_hasError;

		/// <summary>Creates the view model.</summary>
		public ViewModelBase()
		{
			m_hasError = new ErrorFlags(this);
		}

		/// <summary>A property changed.</summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>An error was set or cleared; the field number is given.</summary>
		public event System.Action<int> ErrorsChanged;

		/// <summary>Whether field [n] has an error.</summary>
		public ErrorFlags HasError
		{
			get { return m_hasError; }
		}

		/// <summary>The error text of field <paramref name="field"/>, null when it has none.</summary>
		public string GetError(int field)
		{
			string text;
			return m_errors.TryGetValue(field, out text) ? text : null;
		}

		/// <summary>Raises PropertyChanged.</summary>
		protected void OnPropertyChanged(string propertyName)
		{
			if (PropertyChanged != null)
			{
				PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
			EventHandler changed;
			if (m_changed.TryGetValue(propertyName, out changed) && changed != null) { changed(this, EventArgs.Empty); }
		}

		/// <summary>Gives field <paramref name="field"/> the error <paramref name="message"/>.</summary>
		protected void SetError(int field, string message)
		{
			string old;
			if (m_errors.TryGetValue(field, out old) && old == message) { return; }
			m_errors[field] = message;
			OnErrorsChanged(field);
		}

		/// <summary>Clears the error of field <paramref name="field"/>.</summary>
		protected void ClearError(int field)
		{
			if (m_errors.Remove(field)) { OnErrorsChanged(field); }
		}

		private void OnErrorsChanged(int field)
		{
			OnPropertyChanged("HasError");
			if (ErrorsChanged != null) { ErrorsChanged(field); }
		}

		private sealed class ChangedEventsProvider : TypeDescriptionProvider
		{
			public ChangedEventsProvider() : base(TypeDescriptor.GetProvider(typeof(object))) { }

			public override ICustomTypeDescriptor GetTypeDescriptor(Type objectType, object instance)
			{
				return new ChangedEvents(base.GetTypeDescriptor(objectType, instance));
			}
		}

		private sealed class ChangedEvents : CustomTypeDescriptor
		{
			public ChangedEvents(ICustomTypeDescriptor parent) : base(parent) { }

			public override EventDescriptorCollection GetEvents() { return GetEvents(null); }

			public override EventDescriptorCollection GetEvents(Attribute[] attributes)
			{
				IEnumerable<EventDescriptor> changed = GetProperties().Cast<PropertyDescriptor>().Select(p => (EventDescriptor)new ChangedEvent(p.Name));
				return new EventDescriptorCollection(base.GetEvents(attributes).Cast<EventDescriptor>().Concat(changed).ToArray(), true);
			}
		}

		private sealed class ChangedEvent : EventDescriptor
		{
			private readonly string m_property;
			public ChangedEvent(string property) : base(property + "Changed", null) { m_property = property; }
			public override Type ComponentType { get { return typeof(ViewModelBase); } }
			public override Type EventType { get { return typeof(EventHandler); } }
			public override bool IsMulticast { get { return true; } }

			public override void AddEventHandler(object component, Delegate value)
			{
				Dictionary<string, EventHandler> changed = ((ViewModelBase)component).m_changed;
				EventHandler handlers;
				changed.TryGetValue(m_property, out handlers);
				changed[m_property] = (EventHandler)Delegate.Combine(handlers, value);
			}

			public override void RemoveEventHandler(object component, Delegate value)
			{
				Dictionary<string, EventHandler> changed = ((ViewModelBase)component).m_changed;
				EventHandler handlers;
				if (changed.TryGetValue(m_property, out handlers)) { changed[m_property] = (EventHandler)Delegate.Remove(handlers, value); }
			}
		}

		/// <summary>The error flags by field number.</summary>
		public sealed class ErrorFlags
		{
			private readonly ViewModelBase m_owner;
			internal ErrorFlags(ViewModelBase owner) { m_owner = owner; }

			/// <summary>Whether field <paramref name="field"/> has an error.</summary>
			public bool this[int field]
			{
				get { return m_owner.m_errors.ContainsKey(field); }
			}
		}
	}
}
