using SpExec.Common.Environment;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal partial class UserSettController
    {
        /// <summary>
        /// The product the running application is licensed as: the author role is licensed as
        /// Dictate, the transcriptionist role as Transcribe; other roles have no product.
        /// </summary>
        internal ProductType CurrentProductType
        {
            get
            {
                switch (ApplicationInfo.I.Role)
                {
                    case Role.Author:
                        return ProductType.Dictate;
                    case Role.Transcriptionist:
                        return ProductType.Transcribe;
                    default:
                        return ProductType.None;
                }
            }
        }
    }
}
