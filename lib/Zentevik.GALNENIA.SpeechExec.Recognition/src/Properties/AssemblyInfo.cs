using System.Runtime.CompilerServices;

// The recognition texts are internal (the online recognition UI imports another Strings); the offline
// recognition UI and the tests read them.
[assembly: InternalsVisibleTo("Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI")]
[assembly: InternalsVisibleTo("Zentevik.GALNENIA.SpeechExec.Recognition.Offline.UI.Tests")]
