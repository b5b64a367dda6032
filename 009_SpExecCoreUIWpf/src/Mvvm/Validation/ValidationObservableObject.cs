using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using SpExec.Core.UI.Wpf.Mvvm.Foundation;
using System.ComponentModel;

namespace SpExec.Core.UI.Wpf.Mvvm.Validation
{
    /// <summary>
    /// Dictionary to store errors and warnings and handle the situation, when no error or warning is reported but 
    /// a dictionary entry is returned
    /// If we try to read a non existing dictionary entry, then this dictionary returns String.Empty.
    /// Based on http://stackoverflow.com/questions/3227324/c-sharp-dictionary-and-default-value
    /// </summary>
    internal class NullDiscardingDictionary : Dictionary<string, string>
    {
        /// <summary>
        /// This hides the base indexer rather than overriding it. The empty-string default applies
        /// only through a NullDiscardingDictionary reference; through Errors or Warnings, typed as
        /// Dictionary, a missing key throws KeyNotFoundException.
        /// </summary>
        public new string this[string key]
        {
            get 
            {
                return ContainsKey(key) ? base[key] : "";
            }

            set 
            {
                base[key] = value;
            }
        }
    }

    public abstract class ValidationObservableObject : ObservableObject, IDataErrorInfo, IErrorMessageProvider
    {

        public ValidationObservableObject()
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("ValidationObservableObject", "ValidationObservableObject");
            // Field initializers run before this body, so _warningInfoStorage already exists here.
            // Warnings get their own notifier, which listens on the storage rather than on this
            // object.
            _hasError = new HasErrorNotifier(this);
            _hasWarning = new HasErrorNotifier(_warningInfoStorage);
        }

        private NullDiscardingDictionary _errorMessages = new NullDiscardingDictionary();

        protected void SetError(string propertyName, string error)
          {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("ValidationObservableObject", "SetError", "{0}, {1}", new object[]{propertyName, error});
              // Store the Dictionary and add the error at corresponding propertyName
              if (!_errorMessages.ContainsKey(propertyName))
              {
                  _errorMessages.Add(propertyName, error);
              }
              else
              {

                  _errorMessages[propertyName] = error;
              }

              // Any stored value, even null or empty, counts as an error for IsInvalid and
              // HasError until ClearError removes the key. "Item" refreshes the HasError indexer
              // and IDataErrorInfo lookups.
              RaisePropertyChanged(_HasErrorChangedArgs);
              RaisePropertyChanged(_ErrorsChangedArgs);
              RaisePropertyChanged("Item");
              RaisePropertyChanged(_IsInvalidChangedArgs);
          }

        protected void ClearError(string propertyName)
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("ValidationObservableObject", "ClearError", "{0}", new object[]{propertyName});
              // Removing an absent key is a no-op, but all notifications still fire. A null
              // propertyName throws ArgumentNullException.
              _errorMessages.Remove(propertyName);
              RaisePropertyChanged(_HasErrorChangedArgs);
              RaisePropertyChanged(_ErrorsChangedArgs);
              RaisePropertyChanged("Item");
              RaisePropertyChanged(_IsInvalidChangedArgs);
        }

        private DataWarningStorage _warningInfoStorage = new DataWarningStorage();

        protected void SetWarning(string propertyName, string error)
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("ValidationObservableObject", "SetWarning", "{0}, {1}", new object[]{propertyName, error});
          // Store the Dictionary and add the error at corresponding propertyName
          if (!_warningInfoStorage.WarningMessages.ContainsKey(propertyName))
          {
            _warningInfoStorage.WarningMessages.Add(propertyName, error);
          }
          else
          {
            _warningInfoStorage.WarningMessages[propertyName] = error;
          }
          // Warnings never touch IsInvalid or the IDataErrorInfo indexer, so they do not mark the
          // object invalid or show as WPF validation errors.
          RaisePropertyChanged(_HasWarningChangedArgs);
          RaisePropertyChanged(_WarningsChangedArgs);
          _warningInfoStorage.RaisePropertyChanged("Item");
        }

        protected void ClearWarning(string propertyName)
        {
          Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("ValidationObservableObject", "ClearWarning", "{0}", new object[]{ propertyName});

          _warningInfoStorage.WarningMessages.Remove(propertyName);
            RaisePropertyChanged(_HasWarningChangedArgs);
            RaisePropertyChanged(_WarningsChangedArgs);
            _warningInfoStorage.RaisePropertyChanged("Item");
        }    
        
        /// <summary>
        /// Static, so one args instance is shared by every object of every derived type.
        /// </summary>
        private static readonly PropertyChangedEventArgs _ErrorsChangedArgs = CreateArgs<ValidationObservableObject>(o => o.Errors);

          private HasErrorNotifier _hasError;
          private static readonly PropertyChangedEventArgs _HasErrorChangedArgs = CreateArgs<ValidationObservableObject>(o => o.HasError);
          private static readonly PropertyChangedEventArgs _IsInvalidChangedArgs = CreateArgs<ValidationObservableObject>(o => o.IsInvalid);


          public HasErrorNotifier HasError
          {
            get { return _hasError; }
          }

          private HasErrorNotifier _hasWarning;
          private static readonly PropertyChangedEventArgs _WarningsChangedArgs = CreateArgs<ValidationObservableObject>(o => o.Warnings);
          private static readonly PropertyChangedEventArgs _HasWarningChangedArgs = CreateArgs<ValidationObservableObject>(o => o.HasWarning);

          public HasErrorNotifier HasWarning
          {
            get { return _hasWarning; }
          }

          public Dictionary<string, string> Errors
          {
            get { return _errorMessages; }
          }

          public Dictionary<string, string> Warnings
          {
            get { return _warningInfoStorage.WarningMessages; }
          }

          public bool IsInvalid
          {
            // Counts errors only; warnings never make the object invalid.
            get { return _errorMessages.Count > 0; }
          }

          string IDataErrorInfo.Error
          {
            // No object-level error is ever reported; all errors are per property.
            get { return string.Empty; }
          }

          string IDataErrorInfo.this[string propertyName]
          {
              get
              {
                  // WPF treats an empty result as no error, so a property set with an empty
                  // message shows no error here yet still counts toward IsInvalid.
                  if (_errorMessages.ContainsKey(propertyName))
                  {
                      return _errorMessages[propertyName];
                  }
                  else
                  {
                      return ""; // no error found with given property name, return empty string
                  }
              }
          }


          bool IErrorMessageProvider.HasError(string propertyName)
          {
              bool hasError = _errorMessages.ContainsKey(propertyName);
              return hasError;
          }         
    }

    /// <summary>
    /// This class allows creating single warning storage the way
    /// 1. warning messages are handled almost by the same way as errors
    ///    int was beneficial to handle warnings using the same interface ValidationObservableObject 
    /// 2. also HasError event cannot be used here as this class should not inherit ValidationObservableObject
    ///    Insteand IErrorMessageProvider is used here and the HasError is its member and is moved to interface
    /// </summary>
    public class DataWarningStorage : ObservableObject, IErrorMessageProvider
    {
        private NullDiscardingDictionary _warningMessages = new NullDiscardingDictionary();

        internal NullDiscardingDictionary WarningMessages { get { return _warningMessages; } private set { _warningMessages = value; } }

        bool IErrorMessageProvider.HasError(string propertyName)
        {
            // Same presence rule as errors: any stored warning, even an empty one, counts.
            bool hasError = _warningMessages.ContainsKey(propertyName);
            return hasError;
        }   
	}
}
