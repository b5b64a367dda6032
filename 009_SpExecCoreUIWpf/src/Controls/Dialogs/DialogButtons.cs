namespace SpExec.Core.UI.Wpf.Controls.Dialogs
{
  /// <summary>
  /// Button sets of the product's WPF message dialogs.
  /// </summary>
  public enum DialogButtons
  {
    /// <summary>An OK button.</summary>
    Ok,
    /// <summary>OK and Cancel.</summary>
    OkCancel,
    /// <summary>Yes and No.</summary>
    YesNo,
    /// <summary>Yes, No and Cancel.</summary>
    YesNoCancel
  }
}
