/*
 * Bundles an exception with a dictation file path, a help reference and actions to provide, as
 * plain settable properties.
 */
using System;

namespace SpExec.WebDrive.Client.ErrorHandling
{
    public class GenericFaultDetail
    {
        public Exception Exception { get; set; }
        public string DictationFilePath { get; set; }
        public WebDriveServer.HelpReference HelpReference { get; set; }
        public WebDriveServer.ActionsToProvide ActionsToProvide { get; set; }
    }
}
