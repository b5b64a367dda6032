/*
 * Raises error events so a subscriber can decide how a sync error is handled. Each Fire method
 * traces its arguments, copies the event delegate into a local, invokes it and passes the
 * handler's answer back. If nothing is subscribed, each Fire method throws a plain Exception, so
 * handlers must be attached before any error can be raised. If several handlers are attached to
 * one of the Func events, only the last one's return value comes back, as C# multicast delegates
 * do.
 */
using System;
using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Enums;
using Zentevik.GALNENIA.SpeechExec.Dictcontroller.DataModel;
using SpExec.WebDrive.Client.ErrorHandling;
using SpExec.WebDrive.Client.Helpers;
using SpExec.WebDrive.Client.WebDriveServer;
using SpExec.WebDrive.LocalCache.Model;

namespace SpExec.WebDrive.Client
{
    public class EventManager
    {
        #region Events

		/// <summary>
		/// The handler receives the dictation path and whether local export is possible, and
		/// returns the chosen conflict resolution.
		/// </summary>
		public virtual event Func<string, bool, DictationConflictResolveType> DictationChangedErrorOccured;
        public virtual event Func<string, bool, bool> PreviewDictationAlreadyExistsErrorOccured;
        public virtual event Func<string, bool> SubscriptionSuspendedErrorOccured;
        public virtual event Action<string, int> SubscriptionCanceledErrorOccured;
        public virtual event Func<GenericFaultDetail, DictationConflictResolveType> GenericErrorOccured;

        #endregion // Events

        #region Methods

		public virtual DictationConflictResolveType FireDictationChangedErrorOccuredEvent(string dictationFilePath, bool canExportLocally)
		{
			Trace.LogEnter("EventManager", "FireDictationChangedErrorOccuredEvent", "dictationFilePath: {0}, canExportLocally: {1}", dictationFilePath, canExportLocally);

			// Copying the delegate to a local means a handler removed on another thread between
			// the null check and the call cannot cause a NullReferenceException.
			var errorOccured = DictationChangedErrorOccured;
			if (errorOccured != null)
			{
				return errorOccured(dictationFilePath, canExportLocally);
			}

			throw new Exception("ErrorOccured event handler shouldn't be null");
		}

		/// <summary>
		/// canAbort is passed to the handler but not written to the trace.
		/// </summary>
		public virtual bool FirePreviewDictationAlreadyExistsErrorOccuredEvent(string dictationFilePath, bool canAbort)
        {
            Trace.LogEnter("EventManager", "FirePreviewDictationAlreadyExistsErrorOccuredEvent", "dictationFilePath: {0}", dictationFilePath);

			var errorOccured = PreviewDictationAlreadyExistsErrorOccured;
            if (errorOccured != null)
            {
				return errorOccured(dictationFilePath, canAbort);
            }

            throw new Exception("ErrorOccured event handler shouldn't be null");
        }

        public virtual bool FireSubscriptionSuspendedErrorOccuredEvent(string dictationFilePath)
        {
            // The trace entry is recorded under the name FireUnsavedWorkErrorOccuredEvent, so look
            // for that name in logs.
            Trace.LogEnter("EventManager", "FireUnsavedWorkErrorOccuredEvent", "dictationFilePath: {0}", dictationFilePath);

            var errorOccured = SubscriptionSuspendedErrorOccured;
            if (errorOccured != null)
            {
                return errorOccured(dictationFilePath);
            }

            throw new Exception("ErrorOccured event handler shouldn't be null");
        }

        /// <summary>
        /// Only notifies the subscriber and gets no answer back, but it still throws when no
        /// handler is attached.
        /// </summary>
        public virtual void FireSubscriptionCanceledErrorOccuredEvent(string dictationFilePath, int accountId)
        {
            Trace.LogEnter("EventManager", "FireSubscriptionCanceledErrorOccuredEvent", "dictationFilePath: {0}, accountId: {1}", dictationFilePath, accountId);

            var errorOccured = SubscriptionCanceledErrorOccured;
            if (errorOccured != null)
            {
                errorOccured(dictationFilePath, accountId);
            }
            else
            {
                throw new Exception("ErrorOccured event handler shouldn't be null");
            }
        }

		public virtual DictationConflictResolveType FireGenericErrorOccuredEvent(GenericFaultDetail faultDetail)
		{
			// faultDetail is dereferenced here for the trace, so a null argument throws
			// NullReferenceException before any handler runs.
			Trace.LogEnter("EventManager", "FireGenericErrorOccuredEvent", "actionsToProvide: {0}", faultDetail.ActionsToProvide);

			var errorOccured = GenericErrorOccured;
			if (errorOccured != null)
			{
				return errorOccured(faultDetail);
			}

			throw new Exception("ErrorOccured event handler shouldn't be null");
		}

		#endregion // Methods
	}
}
