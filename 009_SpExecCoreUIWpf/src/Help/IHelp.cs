namespace SpeechExec.Core.UI
{
  /// <summary>
  /// A window that offers context help: F1 shows the topic of <see cref="HelpId"/>.
  /// </summary>
  public interface IHelp
  {
    /// <summary>Help topic of the window.</summary>
    int HelpId { get; set; }

    /// <summary>Shows the window's help topic.</summary>
    void ShowHelp();

    /// <summary>Shows the given help topic.</summary>
    void ShowHelp(int helpId);
  }
}
