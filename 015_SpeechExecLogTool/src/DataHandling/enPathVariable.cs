/*
 * Declares three path variable identifiers, TEMP, SPEXECAPPDATA and EXEFILENAME.
 */
namespace SpeechExecLogTool.DataHandling
{
    internal enum enPathVariable
    {
        TEMP,
        SPEXECAPPDATA,
        EXEFILENAME
    }
}
