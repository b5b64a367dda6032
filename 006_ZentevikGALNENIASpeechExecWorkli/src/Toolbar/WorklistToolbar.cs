using System;
using System.Collections.Generic;
using System.IO;
using SpExec.Controls.Wpf.Toolbar.ViewModels;
using SpExec.Functionality.Main;
using Zentevik.GALNENIA.SpeechExec.Worklist.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Toolbar
{
    /// <summary>
    /// The main toolbar of the worklist: the default layout (resource DefaultToolbar.xml), the
    /// texts of WLStrings and one binding per function.
    /// </summary>
    internal static class WorklistToolbar
    {
        /// <summary>The default toolbar layout of the worklist.</summary>
        internal static string DefaultToolbarXml
        {
            get
            {
                using (Stream stream = typeof(WorklistToolbar).Assembly.GetManifestResourceStream("Zentevik.GALNENIA.SpeechExec.Worklist.Resources.DefaultToolbar.xml"))
                using (var reader = new StreamReader(stream))
                    return reader.ReadToEnd();
            }
        }

        /// <summary>
        /// The main toolbar view model over the user's layout (null: the default one). Each function
        /// is bound under its text key with a GUID suffix, as the toolbar reads it; the action runs
        /// the function through <paramref name="execute"/>.
        /// </summary>
        internal static MainToolbarVM Create(string userToolbarXml, Action<MainFunctionality> execute)
        {
            Trace.LogEnter(nameof(WorklistToolbar), nameof(Create));
            var bindings = new Dictionary<MainFunctionality, FunctionalityBinding>();
            foreach (MainFunctionality functionality in Enum.GetValues(typeof(MainFunctionality)))
            {
                MainFunctionality f = functionality;
                bindings[f] = new FunctionalityBinding(f + "_" + Guid.NewGuid().ToString("N"), () => execute(f));
            }
            return new MainToolbarVM(bindings, userToolbarXml, DefaultToolbarXml, WLStrings.ResourceManager, false, false);
        }
    }
}
