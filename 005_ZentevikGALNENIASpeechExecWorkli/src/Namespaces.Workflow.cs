// Namespaces that the workflow files import and that hold none of the types they use (see Namespaces.cs).

namespace Zentevik.GALNENIA.SpeechExec.Dictate { }
namespace Zentevik.GALNENIA.SpeechExec.SpeechControl.Common { }
