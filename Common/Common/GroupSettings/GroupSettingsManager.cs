using System;
using System.IO;
using System.Linq;
using System.Xml;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;

namespace Zentevik.GALNENIA.SpeechExec.Common.GroupSettings
{
    /// <summary>
    /// The user groups an administrator defines in the group definition file of the application
    /// folder: the groups' members and how users log on. Without the file no user is in a group
    /// and users log on with their Windows name.
    /// </summary>
    public class GroupSettingsManager
    {
        public static GroupSettingsManager I { get; } = new GroupSettingsManager();

        public string GroupDefinitionFile
        {
            get { return Path.Combine(SpeechExecEnvironment.I.ApplicationDirectory, "GALNENIA.SpeechExec.GroupDefinition.xml"); }
        }

        private XmlDocument load()
        {
            if (!File.Exists(GroupDefinitionFile))
            {
                return null;
            }
            XmlDocument doc = new XmlDocument();
            doc.Load(GroupDefinitionFile);
            return doc;
        }

        /// <summary>
        /// The running user is a member ("User" element) of a group.
        /// </summary>
        public bool UserIsInGroup
        {
            get
            {
                XmlDocument doc = load();
                return doc != null && doc.GetElementsByTagName("User").OfType<XmlElement>()
                    .Any(u => String.Equals(u.GetAttribute("Name"), SpeechExecEnvironment.I.UserName, StringComparison.OrdinalIgnoreCase));
            }
        }

        /// <summary>
        /// The log-on type named by the file's "LoginType" attribute.
        /// </summary>
        public LoginSettings LoginSettings
        {
            get
            {
                XmlDocument doc = load();
                string loginType = doc == null ? "" : doc.DocumentElement.GetAttribute("LoginType");
                return new LoginSettings { LoginType = loginType == "" ? LoginTypeEnum.Windows : (LoginTypeEnum)Enum.Parse(typeof(LoginTypeEnum), loginType, true) };
            }
        }
    }
}
