/*
 * Eight log levels a LogComponent is built with, mixing On and Off with severity levels.
 */
using System.Resources;
using System.Diagnostics;
using SpeechExecLogTool.Resources;

namespace SpeechExecLogTool.DataHandling
{
    internal enum enLogLevel
    {
        On,
        Off,
        Debug,
        Info,
        Error,
        Fatal,
        Multiple,
        Verbose
    }
}
