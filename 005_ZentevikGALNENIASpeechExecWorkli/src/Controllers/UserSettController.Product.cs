using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Enums;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Controllers
{
    internal partial class UserSettController
    {
        /// <summary>
        /// The product the running role uses: authors dictate, typists transcribe.
        /// </summary>
        internal ProductType CurrentProductType
        {
            get { return RoleInfo.IsAuthor ? ProductType.Dictate : ProductType.Transcribe; }
        }
    }
}
