using System.IO;
using System.Windows.Forms;

namespace SpeechExec.Core.UI.Help
{
  /// <summary>
  /// Opens topics of one compiled HTML help file (.chm) of the product.
  /// </summary>
  public class HelpWrapper
  {
    /// <summary>
    /// Creates the wrapper for the help file in the given folder.
    /// </summary>
    /// <param name="helpDirectory">Folder of the help file (the language folder of the application).</param>
    /// <param name="helpFileName">File name of the help file, e.g. "Help.chm".</param>
    public HelpWrapper(string helpDirectory, string helpFileName)
    {
      Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("HelpWrapper", "HelpWrapper", "{0}, {1}", new object[] { helpDirectory, helpFileName });
      HelpFilePath = Path.Combine(helpDirectory ?? string.Empty, helpFileName);
    }

    /// <summary>Full path of the help file.</summary>
    public string HelpFilePath { get; private set; }

    /// <summary>
    /// Opens the help file at the topic with the given id.
    /// </summary>
    /// <param name="helpId">Topic id (context id) inside the help file.</param>
    public virtual void Help(int helpId)
    {
      Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("HelpWrapper", "Help", "{0}", new object[] { helpId });
      System.Windows.Forms.Help.ShowHelp(null, HelpFilePath, HelpNavigator.TopicId, helpId.ToString());
    }
  }
}
