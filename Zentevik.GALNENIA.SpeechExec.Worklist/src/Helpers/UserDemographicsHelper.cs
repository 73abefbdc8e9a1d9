using System.IO;
using System.Runtime.Serialization;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Constants;
using Zentevik.GALNENIA.SpeechExec.Worklist.NewLic.Model;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Helpers
{
    /// <summary>
    /// Reads the user's registration (demographics) file from the user's data folder.
    /// </summary>
    internal class UserDemographicsHelper
    {
        internal string FilePath => Path.Combine(SpeechExecEnvironment.I.UserDataDirectory, UserDemographicsConstants.ProductInfoXmlFileName);

        /// <summary>The stored registration; an empty one when none was stored yet.</summary>
        internal EULAProductInfo ReadUserDemographicsFile()
        {
            Trace.LogEnter("UserDemographicsHelper", "ReadUserDemographicsFile");
            if (!File.Exists(FilePath))
            {
                return new EULAProductInfo();
            }
            using (FileStream stream = File.OpenRead(FilePath))
            {
                return (EULAProductInfo)new DataContractSerializer(typeof(EULAProductInfo)).ReadObject(stream);
            }
        }
    }
}
