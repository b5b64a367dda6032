// Namespaces the sources import that supply no type to this assembly. Declaring them here lets
// those using directives compile.
namespace Zentevik.GALNENIA.SpeechExec.Shared.Utility { }
namespace Zentevik.GALNENIA.SpeechExec.Common.Conversion { }
namespace Zentevik.GALNENIA.SpeechExec.Core.Audio { }
