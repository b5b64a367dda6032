/*
 * Lists six SpeechExec application types; SysInfo builds one ApplicationInfo for each.
 */
namespace SpeechExecLogTool.DataHandling
{
    internal enum SEApplicationType
    {
        SEDict,
        SETrans,
        SEPDict,
        SEPTrans,
        SEEDict,
        SEETrans
    }
}
