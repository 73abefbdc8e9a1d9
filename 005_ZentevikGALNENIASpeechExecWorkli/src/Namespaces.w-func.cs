// Namespaces that files of the start and the commands import and that hold none of the types
// they use (as Namespaces.cs).

namespace Galnenia.SpeechExec.Updater { }
namespace Galnenia.SpeechExec.Updater.UI { }
namespace SpeechExec.Common.Enums { }
namespace SpeechExec.Analytics.Models.Engine { }
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Analytics.Log { }
namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers.Analytics { }
