/*
 * A named log-level node with optional children, from which the application and driver trees are
 * built. When children exist, the node's level is derived from theirs at construction, and the
 * level passed in is used only when there are none. IsLocked is only stored here;
 * LogComponentHelper uses it to keep template levels instead of configured ones.
 */
using System.Collections.Generic;
namespace SpeechExecLogTool.DataHandling {

    internal class LogComponent {
        protected bool m_isLocked;
        protected string m_sName = "";
        protected SpeechExecLogTool.DataHandling.enLogLevel m_logLevel = SpeechExecLogTool.DataHandling.enLogLevel.Off;
        protected System.Collections.Generic.List<SpeechExecLogTool.DataHandling.LogComponent> m_subComponents;

        internal LogComponent(string sName, SpeechExecLogTool.DataHandling.enLogLevel logLevel, System.Collections.Generic.List<SpeechExecLogTool.DataHandling.LogComponent> subComponents) {
            this.m_sName = sName;
            this.m_logLevel = logLevel;
            this.m_subComponents = subComponents;
            this.ReEvaluateLogLevel();
        }

        /// <summary>
        /// isLocked is set after the chained constructor has run, which is fine because that
        /// constructor does not read it.
        /// </summary>
        internal LogComponent(string sName, SpeechExecLogTool.DataHandling.enLogLevel logLevel, bool isLocked, System.Collections.Generic.List<SpeechExecLogTool.DataHandling.LogComponent> subComponents) : this(sName, logLevel, subComponents) {
            this.m_isLocked = isLocked;
        }

        /// <summary>
        /// Sets this node's level from its non-null children: their common level if all agree,
        /// otherwise Multiple. For example, [Fatal, Fatal] gives Fatal and [Fatal, Off] gives
        /// Multiple. If every child is null the result is Off, and a null or empty list keeps the
        /// current level. It reads the children's stored levels without recursing, and setting
        /// LogLevel later does not call it.
        /// </summary>
        internal void ReEvaluateLogLevel() {
            if ((this.m_subComponents != null) && (this.m_subComponents.Count > 0)) {
                SpeechExecLogTool.DataHandling.enLogLevel level = SpeechExecLogTool.DataHandling.enLogLevel.Off;
                bool isFirst = true;
                foreach (SpeechExecLogTool.DataHandling.LogComponent component in this.m_subComponents) {
                    if (component != null) {
                        if (isFirst) {
                            level = component.LogLevel;
                            isFirst = false;
                            continue;
                        }
                        if ((level != SpeechExecLogTool.DataHandling.enLogLevel.Multiple) && (component.LogLevel != level)) {
                            level = SpeechExecLogTool.DataHandling.enLogLevel.Multiple;
                        }
                    }
                }
                this.m_logLevel = level;
            }
        }

        internal string Name {
            get {
                return this.m_sName;
            }
        }

        internal SpeechExecLogTool.DataHandling.enLogLevel LogLevel {
            get {
                return this.m_logLevel;
            }
            set {
                this.m_logLevel = value;
            }
        }

        internal bool IsLocked {
            get {
                return this.m_isLocked;
            }
        }

        internal System.Collections.Generic.List<SpeechExecLogTool.DataHandling.LogComponent> SubComponents {
            get {
                return this.m_subComponents;
            }
        }
    }
}
