/*
 * Collects the installed applications that can be activated and tells listeners when that
 * collection is done. QueryInstalledApplications starts a background worker that reads application
 * entries from the registry controller and turns them into InstalledApplicationInfo objects
 * through the factory. It keeps only entries whose executable is reported as existing and stores
 * them in InstalledApplicationInfoListForActivation. The completion callback then sets the final
 * progress text and raises QueryInstalledApplicationsFinished, so callers should read the stored
 * list only after that event. GetStartableApplicationInfoListForActivation later narrows the
 * stored list to the application types that belong to the role given on the command line.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;

using Zentevik.GALNENIA.SpeechExec;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.Core.Threading;

using SELive.ActivationStarter.Constants;
using SELive.ActivationStarter.Enums;
using SELive.ActivationStarter.Controls.Interfaces;
using SELive.ActivationStarter.Activation.Factories;
using SELive.ActivationStarter.Activation.InputArguments;
using SELive.ActivationStarter.Activation.Registry;
using SELive.ActivationStarter.Model;
using SELive.ActivationStarter.Resources;

namespace SELive.ActivationStarter.Activation
{
    public class ActivationController
    {
		#region Definition

		#region Private Properties

        /// <summary>
        /// Starts as an empty list, so before a query finishes, or when the registry yields
        /// nothing, the property returns an empty list rather than null.
        /// </summary>
        private List<InstalledApplicationInfo> m_InstalledApplicationInfoForActivation = new List<InstalledApplicationInfo>();
        #endregion

		#region Events

        /// <summary>
        /// Raised from the worker's completion callback on every run. This includes the early
        /// return on an empty registry result and runs where the work threw.
        /// </summary>
        public event Action QueryInstalledApplicationsFinished;
        #endregion

        #endregion

		#region Instance Properties

		/// <summary>
		/// The background query replaces the whole list with a new filtered one rather than adding
		/// to it. The setter stores whatever reference it is given.
		/// </summary>
		public virtual List<InstalledApplicationInfo> InstalledApplicationInfoListForActivation
		{
            get
            {
                return m_InstalledApplicationInfoForActivation;
            }
            set
            {
                m_InstalledApplicationInfoForActivation = value;
            }
		}
		#endregion

		#region Instance methods

        /// <summary>
        /// Checks the executable names of all four application types. Each name is passed without
        /// its extension, so "SEDict.exe" is checked as "SEDict". The method returns true at the
        /// first match and false when none of the four is found.
        /// </summary>
        public virtual bool IsAnySpeechExecProcessRunning()
        {
            Trace.LogEnter("ActivationController", "IsAnySpeechExecProcessRunning");

            ProcessHelper processHelper = ObjectFactory.GetInstance<ProcessHelper>();
            foreach (string seExecutableName in InstalledApplicationInfoFactory.SE_EXENAMES_BY_APPTYPE.Values)
            {
                if (processHelper.CheckProcessExists(System.IO.Path.GetFileNameWithoutExtension(seExecutableName)))
                {
                    return true;
                }   
            }
            return false;
        }

        /// <summary>
        /// Returns as soon as the work is handed to the background worker, and the result arrives
        /// later through QueryInstalledApplicationsFinished. The progress control is used from both
        /// the work and the completion delegates.
        /// </summary>
        public virtual void QueryInstalledApplications(IProgressControl startupProgressDisplayer)
        {
            Trace.LogEnter("ActivationController", "QueryInstalledApplications");

            ObjectFactory.GetInstance<ProcessHelper>().StartActionInBackgroundWorker(
                doWork: (object bw, DoWorkEventArgs e) =>
                {
                    startupProgressDisplayer.SetProgressText(ActivationStarterStrings.CheckingForInstalledApplicationsSuitableForActivation);
                    RegistryController regCtrl = ObjectFactory.GetInstance<RegistryController>();
                    List<InstalledApplicationRegistryInfo> regInfoList = regCtrl.QueryInstalledApplications();
                    // On a null or empty registry result the stored list is left as it was,
                    // whether that is the initial empty list or an earlier result. The completion
                    // delegate still runs and fires the event.
                    if (regInfoList == null || regInfoList.Count == 0)
                    {
                        return;
                    }

                    startupProgressDisplayer.SetProgressText(ActivationStarterStrings.CheckingStartableApplications);
                    InstalledApplicationInfoFactory infoFactory = ObjectFactory.GetInstance<InstalledApplicationInfoFactory>();
                    List<InstalledApplicationInfo> installedApplicationInfoList = infoFactory.CreateList(regInfoList);
                    // Assigned only when every earlier step succeeds, so an exception in the
                    // factory or the registry query leaves the previous list in place.
                    InstalledApplicationInfoListForActivation = FilterApplicationInfoList(installedApplicationInfoList);
                },
                workerCompleted: (object bw, RunWorkerCompletedEventArgs e) =>
                {
                    // An exception thrown in the work delegate arrives here as e.Error. It is only
                    // logged and the event still fires, so listeners cannot tell a failure apart
                    // from an empty result.
                    if (e.Error != null)
                    {
                        Trace.LogError(e.Error);
                    }
                    startupProgressDisplayer.SetProgressText(ActivationStarterStrings.FinishedCheckingForSuitableApplications);
                    FireQueryInstalledApplicationsFinishedEvent();
                });
        }

        /// <summary>
        /// Filters the list for such applications only that are really installed (that is, their executable 
        /// exists on the hard drive).
        /// </summary>
        internal List<InstalledApplicationInfo> FilterApplicationInfoList(List<InstalledApplicationInfo> sourceApplicationInfoList)
        {
            Trace.LogEnter("ActivationController", "FilterApplicationInfoList");

            // Always returns a new list and keeps the source order. A null source gives an empty
            // list, and entries with any ExecutableExists value other than Exists are dropped.
            List<InstalledApplicationInfo> _retVal = new List<InstalledApplicationInfo>();
            if (sourceApplicationInfoList != null)
            {
                sourceApplicationInfoList.ForEach(i =>
                {
                    // Only an entry whose executable exists is kept.
                    if (i.ExecutableExists == SEAppFileExists.Exists)
                        _retVal.Add(i);
                });
            }
            return _retVal;
        }

        internal virtual void SetProgressTextOnProgressControl(IProgressControl progressControl, string newProgressTextValue)
        {
            Trace.LogEnter("ActivationController", "SetProgressTextOnProgressControl", "{0}", newProgressTextValue);
            // Any exception from the control, including one caused by a null control, is logged
            // and swallowed, so the caller continues.
            try
            {
                progressControl.SetProgressText(newProgressTextValue);
            }
            catch (Exception ex)
            {
                Trace.LogError(ex);
            }
        }

        internal virtual void FireQueryInstalledApplicationsFinishedEvent()
        {
            Trace.LogEnter("ActivationController", "FireQueryInstalledApplicationsFinishedEvent");
            // Does nothing when no handler is attached.
            if (QueryInstalledApplicationsFinished != null)
                QueryInstalledApplicationsFinished();
        }

        internal virtual ParsedCommandLineInformation ParseCommandLine(CommandLineArguments args)
        {
            Trace.LogEnter("ActivationController", "ParseCommandLine");
            // A fresh parser is made for each call, so no parser state carries over between calls.
            CommandLineParser cmdLineParser = new CommandLineParser();
            return cmdLineParser.Parse(args);
        }

        #endregion

        #region Internal methods

        internal List<InstalledApplicationInfo> GetStartableApplicationInfoListForActivation(ActivationCommandLineInformation cmdLineInfo)
        {
            Trace.LogEnter("ActivationController", "GetStartableApplicationInfoListForActivation");

            // FindAll returns a new list in stored order and leaves
            // InstalledApplicationInfoListForActivation unchanged. An entry is kept when its
            // ApplicationType appears in the type list looked up for cmdLineInfo.SEAppRole.
            return InstalledApplicationInfoListForActivation.FindAll(
                i => RoleSpecificAppTypes.RoleSpecificAppTypeList[cmdLineInfo.SEAppRole].Contains(i.ApplicationType));
        }
        #endregion

    }
}
