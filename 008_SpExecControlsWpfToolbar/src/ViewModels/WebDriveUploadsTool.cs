/*
 * A toolbar tool that carries two extra pieces of display state: QueuedItemCount as text and a
 * HasConflict flag. Each setter stores the value and raises a change notification only when the
 * value differs from the stored one. Each property reuses a single cached args instance.
 */
using System.ComponentModel;
using System.Diagnostics;
using SpExec.Common.Tools;

namespace SpExec.Controls.Wpf.Toolbar.ViewModels
{
    public class WebDriveUploadsTool : TemporaryHideableTool
    {
        public WebDriveUploadsTool(SpExec.Common.Tools.CommandTool commandTool, string text, bool alwaysVisible)
            : base(commandTool, text, alwaysVisible)
        {
            Zentevik.GALNENIA.SpeechExec.Trace.LogEnter(GetType().Name, "WebDriveUploadsTool", "{0}, {1}", text, alwaysVisible);
        }

        private string _QueuedItemCount;
        public string QueuedItemCount
        {
            get
            {
                return _QueuedItemCount;
            }
            set
            {
                // For strings, != compares the text, so assigning an equal string again, for
                // example "3", raises no notification; null is also a valid value and takes part
                // in the comparison.
                if (_QueuedItemCount != value)
                {
                    _QueuedItemCount = value;
                    RaisePropertyChanged(_QueuedItemCountChangedArgs);
                }
            }
        }
        bool _HasConflict;
        public bool HasConflict
        {
            get
            {
                return _HasConflict;
            }
            set
            {
                if (_HasConflict != value)
                {
                    _HasConflict = value;
                    RaisePropertyChanged(_HasConflictChangedArgs);
                }
            }
        }
        private static readonly PropertyChangedEventArgs _QueuedItemCountChangedArgs = CreateArgs<WebDriveUploadsTool>(o => o.QueuedItemCount);
        private static readonly PropertyChangedEventArgs _HasConflictChangedArgs = CreateArgs<WebDriveUploadsTool>(o => o.HasConflict);
    }
}
