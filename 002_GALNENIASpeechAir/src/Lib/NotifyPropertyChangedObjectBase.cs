using Common = GALNENIA.SpeechAir.Common;
using IO = System.IO;
using GALNENIA.SpeechAir.Common;
using NLog;
using System;
using System.ComponentModel;

namespace GALNENIA.SpeechAir.Lib
{
    internal class NotifyPropertyChangedObjectBase : INotifyPropertyChanged
    {
        #region Fields

        public NotifyPropertyChangedObjectBase()
        {
            // ClearModified is virtual, so an override runs here before the derived constructor
            // body.
            ClearModified();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Assigns a value to `storage` variable only if the value has changed.
        /// If the value has changed then the IsModified is set and property changed event is rised
        /// </summary>
        /// <typeparam name="TYPE">The type of the property</typeparam>
        /// <param name="storage">Local storage field.</param>
        /// <param name="newValue">The new value.</param>
        /// <param name="propertyName">The property name.</param>
        /// <returns>True if the value was changed, false it it stays the same.</returns>
        protected bool SetValue<TYPE>(ref TYPE storage, TYPE newValue, string propertyName)
        {
            // When storage is null, any non-null newValue counts as a change; assigning null again
            // does not. For non-nullable value types only
            // Equals decides.
            if (storage == null ? newValue != null : !storage.Equals(newValue))
            {
                storage = newValue;
                IsModified = true;
                RaisePropertyChangedEvent(propertyName);
                return true;
            }
            return false;
        }

        protected void RaisePropertyChangedEvent(string propertyName)
        {
            // Copy the delegate so a handler removed between the null check and the call cannot
            // cause a NullReferenceException.
            var handlers = PropertyChanged;
            if (handlers != null)
            {
                logger.Debug(string.Format("{0} (Property={1}) raised", "RaisePropertyChangedEvent", propertyName));
                handlers(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region INotifyPropertyChanged Members

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Only SetValue sets this and only ClearModified resets it; neither raises PropertyChanged
        /// for IsModified itself.
        /// </summary>
        public virtual bool IsModified { get; private set; }
        public virtual void ClearModified()
        {
            IsModified = false;
        }
        static NLog.ILogger logger = SDKLog.Factory.GetCurrentClassLogger();

        #endregion
    }
}
