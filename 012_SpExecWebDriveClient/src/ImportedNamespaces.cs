// Namespaces the sources import that supply no type to this assembly. Declaring them here lets
// those using directives compile.
namespace Zentevik.GALNENIA.SpeechExec.Controls { }
namespace Zentevik.GALNENIA.SpeechExec.Interfaces.Dictionary { }
namespace Zentevik.GALNENIA.SpeechExec.Shared { }
namespace Zentevik.GALNENIA.SpeechExec.ServiceProvider { }
namespace Zentevik.GALNENIA.SpeechExec.Core.Enums { }
namespace Zentevik.GALNENIA.SpeechExec.Common.Helpers { }
namespace Zentevik.GALNENIA.SpeechExec.Internal.Common.Constants { }
namespace Zentevik.GALNENIA.SpeechExec.Internal.Common.ExtensionMethods { }
namespace Zentevik.GALNENIA.SpeechExec.Dictcontroller.DataModel { }
namespace SpExec.WebDrive.Controller { }
