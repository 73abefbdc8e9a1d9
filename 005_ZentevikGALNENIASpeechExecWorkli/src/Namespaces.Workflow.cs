// Namespaces that the workflow files import and that hold none of the types they use (see Namespaces.cs).

namespace Zentevik.GALNENIA.SpeechExec.Dictate { }
namespace Delivery { }
namespace SpeechControl.Controls.Helpers { }
namespace SpeechControl.Controls.Wpf.SpeechMicButton.Interfaces { }
namespace SpeechControl.SpeechControlUi { }
namespace SpeechExec.Common.Enums { }
namespace Zentevik.GALNENIA.SpeechExec.Common.Property.Properties { }
