using System.Collections.Generic;
using Zentevik.GALNENIA.SpeechExec.Recognition.Enums;
using Zentevik.GALNENIA.SpeechExec.Recognition.UI.Resources;

namespace Zentevik.GALNENIA.SpeechExec.Recognition.UI.ViewModel
{
    /// <summary>
    /// One choice of what happens to the document when a correction is finished.
    /// </summary>
    public class ExportOption
    {
        /// <summary>
        /// Creates the choice.
        /// </summary>
        public ExportOption(SRFinishExportMode id, string name)
        {
            ID = id;
            Name = name;
        }

        /// <summary>The export mode.</summary>
        public SRFinishExportMode ID { get; private set; }

        /// <summary>The text shown.</summary>
        public string Name { get; private set; }

        /// <summary>The text shown.</summary>
        public override string ToString() { return Name; }
    }

    /// <summary>
    /// The choices of the finish dialog of the correction: export mode and path, the adaptation flags
    /// and whether to ask again.
    /// </summary>
    public class CorrectionFinishDialogViewModel
    {
        private readonly List<ExportOption> _exportOptionList;

        /// <summary>
        /// Creates the choices; the first export option is selected.
        /// </summary>
        public CorrectionFinishDialogViewModel()
        {
            Trace.LogEnter("CorrectionFinishDialogViewModel", "CorrectionFinishDialogViewModel");
            _exportOptionList = new List<ExportOption>
            {
                new ExportOption(SRFinishExportMode.SaveAsRTF, SRUIStrings.EXPORT_OPTION_SAVE_AS_RTF),
                new ExportOption(SRFinishExportMode.SaveAsDOC, SRUIStrings.EXPORT_OPTION_SAVE_AS_DOC),
                new ExportOption(SRFinishExportMode.SaveAsDoNotExport, SRUIStrings.EXPORT_OPTION_DO_NOT_EXPORT),
                new ExportOption(SRFinishExportMode.ExportFilewithWord, SRUIStrings.EXPORT_OPTION_EXPORT_WITH_WORD),
                new ExportOption(SRFinishExportMode.ExportFilewithCrude, SRUIStrings.EXPORT_OPTION_EXPORT_CRUDE)
            };
            SelectedExportOption = _exportOptionList[0];
            AcousticAdaptation = true;
            LexiconAdaptation = true;
        }

        /// <summary>The export choices.</summary>
        public List<ExportOption> ExportOptionList
        {
            get { return _exportOptionList; }
        }

        /// <summary>The chosen export.</summary>
        public ExportOption SelectedExportOption { get; set; }

        /// <summary>The document (or export) path.</summary>
        public string ExportPath { get; set; }

        /// <summary>Whether the dialog is skipped next time.</summary>
        public bool DoNotShowAgain { get; set; }

        /// <summary>Whether the audio adapts the user's acoustic model.</summary>
        public bool AcousticAdaptation { get; set; }

        /// <summary>Whether the corrected text adapts the user's vocabulary.</summary>
        public bool LexiconAdaptation { get; set; }
    }
}
