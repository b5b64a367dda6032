// Namespaces the sources import that supply no type to this assembly. Declaring them here lets
// those using directives compile.
namespace SpExec.WebDrive.Client.Activation.Dialogs { }
namespace SpExec.WebDrive.Client.Activation.Native.Spch { }
namespace SpExec.WebDrive.Client.Activation.Utils { }
namespace SpExec.WebDrive.Client.Activation.FileOperations { }
namespace SpExec.WebDrive.Client.Activation.Configuration.Helper { }
namespace SpExec.WebDrive.Client.Views { }
namespace SpExec.WebDrive.Client.Controllers.ServiceContract { }
namespace Zentevik.GALNENIA.SpeechExec.WebDriveClient { }
namespace Zentevik.GALNENIA.SpeechExec.WebDrive { }
namespace Zentevik.GALNENIA.SpeechExec.WebDrive.Logic { }
namespace Zentevik.GALNENIA.SpeechExec.Core.Interfaces.Core { }
namespace Zentevik.GALNENIA.SpeechExec.Core.UI.Windows { }
namespace SpeechExec.Common.Environment { }
namespace SpExec.Core.UI.Wpf.Controls.Dialogs { }
namespace SpExec.Core.UI.Wpf.Mvvm.Foundation.Behaviors { }
