/*
 * Drives a step-by-step wizard whose pages are the values of an enum, in the order Enum.GetValues
 * yields them. The constructor builds the page array, then the Back and Next commands, then sets
 * the start index to 0. The enable and visibility flags are all computed from CurrentPageIndex
 * against Pages.Length. Back and Next move the index by one and raise change notifications for
 * every dependent property, so bound buttons and the help id follow the page.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Zentevik.GALNENIA.SpeechExec.Core.Interfaces;
using System.Linq.Expressions;

namespace SpExec.Core.UI.Wpf.Mvvm.Foundation
{
  /// <summary>
  /// Implements INotifyPropertyChanged, with some utility methods to adapt the interface to be valid for WPF.
  /// </summary>
  public class WpfWizardViewModelBase<TEnumPages> : ObservableObject, IWizard<TEnumPages>
    where TEnumPages : IComparable, IFormattable, IConvertible
  {
    /// <summary>
    /// The constructor calls virtual methods, so overrides in derived classes run before the
    /// derived constructor body and cannot rely on fields that body sets.
    /// </summary>
    public WpfWizardViewModelBase()
    {
      Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WpfWizardViewModelBase<TEnumPages>", "WpfWizardViewModelBase");
      InitializeWizardPages();
      InitializeCommands();
      CurrentPageIndex = 0;
    }

    protected virtual void InitializeWizardPages()
    {
      Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WpfWizardViewModelBase<TEnumPages>", "InitializeWizardPages");
      //Enum order is order of pages in wizard
      List<TEnumPages> pages = new List<TEnumPages>();
      // Enum.GetValues returns values sorted by their underlying numeric value, so that ordering
      // fixes the page sequence.
      foreach (TEnumPages elem in Enum.GetValues(typeof(TEnumPages)))
      {
        pages.Add(elem);
      }
      Pages = pages.ToArray();
    }

    protected virtual void InitializeCommands()
    {
      Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WpfWizardViewModelBase<TEnumPages>", "InitializeCommands");
      // Each command's can-execute test reads the matching flag, so Back is blocked on the first
      // page and Next on the last.
      BackCommand = new RelayCommand(Back, () => IsBackEnabled)
        .ListenOn(this, x => x.IsBackEnabled);
      NextCommand = new RelayCommand(Next, () => IsNextEnabled)
        .ListenOn(this, x => x.IsNextEnabled);
    }

    public virtual bool IsBackEnabled
    {
      get
      {
        return (CurrentPageIndex > 0);
      }
    }

    public virtual bool IsNextEnabled
    {
      get
      {
        // With three pages, index 2 gives 2 < 2, which is false, so Next is disabled and
        // IsFinishEnabled becomes true.
        return (CurrentPageIndex < (Pages.Length - 1));
      }
    }

    public virtual bool IsFinishEnabled
    {
      get
      {
        return !IsNextEnabled;
      }
    }

    public virtual bool IsCancelEnabled
    {
      get
      {
        return true;
      }
    }

    public virtual bool IsNextVisible
    {
      get
      {
        return CurrentPageIndex < (Pages.Length - 1);
      }
    }

    public virtual bool IsFinishVisible
    {
      get
      {
        return !IsNextVisible;
      }
    }

    public virtual bool IsBackVisible
    {
      get
      {
        return true;
      }
    }

    public virtual bool IsCancelVisible
    {
      get
      {
        return true;
      }
    }

    #region IWizard implementation

    public TEnumPages[] Pages
    {
      get;
      protected set;
    }

    public TEnumPages CurrentPage
    {
      get
      {
        // Throws if Pages is empty or the index is out of range.
        return Pages[CurrentPageIndex];
      }
    }

    public int CurrentPageIndex
    {
      get;
      protected set;
    }

    public virtual void Back()
    {
      Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WpfWizardViewModelBase<TEnumPages>", "Back");
      // There is no bounds check here; the index stays valid only because BackCommand is disabled
      // at index 0.
      CurrentPageIndex--;
      RaisePropertyChanged("CurrentPageIndex");
      RaisePropertyChanged("CurrentPage");
      RaisePropertyChanged("IsBackEnabled");
      RaisePropertyChanged("IsNextEnabled");
      RaisePropertyChanged("IsFinishEnabled");
      RaisePropertyChanged("IsNextVisible");
      RaisePropertyChanged("IsFinishVisible");
      RaisePropertyChanged("HelpID");
    }

    public virtual void Next()
    {
      Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WpfWizardViewModelBase<TEnumPages>", "Next");
      CurrentPageIndex++;
      RaisePropertyChanged("CurrentPageIndex");
      RaisePropertyChanged("CurrentPage");
      RaisePropertyChanged("IsBackEnabled");
      RaisePropertyChanged("IsNextEnabled");
      RaisePropertyChanged("IsFinishEnabled");
      RaisePropertyChanged("IsNextVisible");
      RaisePropertyChanged("IsFinishVisible");
      RaisePropertyChanged("HelpID");
    }

    public virtual void Finish()
    {
      Zentevik.GALNENIA.SpeechExec.Trace.LogEnter("WpfWizardViewModelBase<TEnumPages>", "Finish");
      // Nothing special to do!
    }
    #endregion

    public virtual int HelpID
    {
      // Always 0 here; it is re-raised on each page change so overrides that depend on the current
      // page refresh.
      get { return 0; }
    }
    public RelayCommand BackCommand
    {
      get;
      private set;
    }

    public RelayCommand NextCommand
    {
      get;
      private set;
    }
  }
}
