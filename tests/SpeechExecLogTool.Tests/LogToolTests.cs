/*
 * Runs the log tool's helpers against a throw-away installation that the static constructor builds
 * once under a unique temp folder. The installation has registry keys for two applications,
 * configuration files, a log4net config with per-logger levels, a driver INI file and a few log
 * files. The registry location, the current directory and these files are shared by the whole
 * process, and several tests rewrite them, so test parallelization is turned off. The tests load
 * levels, change them through the DSLogTool data set and save them back. They also zip collected
 * log files with a progress callback, write a diagnostics file, copy configuration files and
 * resolve path variables.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ICSharpCode.SharpZipLib.Zip;
using Microsoft.Win32;
using SpeechExecLogTool.DataHandling;
using SpeechExecLogTool.DataSets;
using SpeechExecLogTool.Forms.ProgressForms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SpeechExecLogTool.Tests
{
    /// <summary>
    /// Runs the tool's classes on a made-up installation: a registry of its own (Mono's
    /// MONO_REGISTRY_PATH), SEDict with a log config, SEEDict without one, a driver INI file in the
    /// system directory (the current directory under Mono).
    /// </summary>
    public class LogToolTests
    {
        /// <summary>
        /// Static, so every test works on the one installation.
        /// </summary>
        static readonly string Root = Path.Combine(Path.GetTempPath(), "logtool-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// Joins Root with any number of parts, so P("logs", "ddi.log") gives Root/logs/ddi.log.
        /// </summary>
        static string P(params string[] parts) => Path.Combine(new[] { Root }.Concat(parts).ToArray());
        /// <summary>
        /// Creates the parent folder, writes the text and returns the path, so a file can be
        /// written and its path stored as a registry value in one expression.
        /// </summary>
        static string Write(string path, string text) { Directory.CreateDirectory(Path.GetDirectoryName(path)); File.WriteAllText(path, text); return path; }

        static LogToolTests()
        {
            // Set before any Registry call below, so the keys are created under Root.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", P("registry"));
            Directory.CreateDirectory(Root);
            Environment.CurrentDirectory = Root;
            using (var k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Zentevik Speech\SpeechExec\Dictate"))
            {
                // The Dictate key points to the application folder, two configuration files and a
                // user folder, which holds a file named after the current user.
                k.CreateSubKey("Setup").SetValue("Path", P("app"));
                k.SetValue("DictationCfgFile", Write(P("cfg", "dict.xml"), "<d/>"));
                k.SetValue("SystemDefFile", Write(P("cfg", "sys.xml"), "<s/>"));
                k.SetValue("UserCfgDir", P("user"));
            }
            Write(P("user", Environment.UserName + ".xml"), "<u/>");
            // The second application gets a root folder but no SpeechExecLog.config in its
            // application folder, which the defaults test relies on.
            using (var k = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Zentevik Speech\SpeechExec\EnterpriseDictate"))
            {
                k.CreateSubKey("Setup").SetValue("Path", P("see"));
                k.SetValue("SEE_Root", P("seeroot"));
            }
            // Only the DictationProperties folder is expected to be copied; Other is there to show
            // that it is not.
            Write(P("seeroot", "DictationProperties", "a.xml"), "a");
            Write(P("seeroot", "Other", "c.xml"), "c");
            // Licensing is set to DEBUG here, although the tests expect Off for it, because that
            // logger is locked.
            Write(P("app", "SpeechExecLog.config"), "<log4net><appender><param name=\"File\" value=\"" + P("logs", "%EXEFILENAME%.log") + "\"/></appender>"
                + "<logger name=\"SEDict\"><priority value=\"DEBUG\"/></logger><logger name=\"Zentevik.GALNENIA.SpeechExec.Common\"><priority value=\"debug\"/></logger>"
                + "<logger name=\"SpExec.WebDrive.Client\"><priority value=\"INFO\"/></logger><logger name=\"Licensing\"><priority value=\"DEBUG\"/></logger></log4net>");
            Write(P("logs", "SEDict.log"), "app");
            // The hand-written comment line is expected to be gone after the rewrite, and an
            // AppendToFile line to be added.
            Write(P("xpspddi.ini"), "[LOGInitSettings]\r\nEnable=yes\r\nFile=" + P("logs", "ddi.log") + "\r\n; hand edit\r\n");
            Write(P("logs", "ddi.log"), "ddi");
        }

        /// <summary>
        /// Fetched anew from LogComponentHelper.I on each access.
        /// </summary>
        static SEAppLogInfo Dict => LogComponentHelper.I.GetSEAppLogInfoForAppType(SEApplicationType.SEDict);
        /// <summary>
        /// Searches the sub-components of every component and takes the first with that name; First
        /// throws if none matches.
        /// </summary>
        static LogComponent Sub(SEAppLogInfo info, string name) => info.LogComponents.SelectMany(c => c.SubComponents).First(c => c.Name == name);
        static SELogComponent Comp(SEAppLogInfo info, string name) => info.LogComponents.First(c => c.Name == name);

        [Fact]
        public void LoadsLevelsFromConfig_AndSavesAChangedLevel()
        {
            var info = Dict;
            Assert.Equal(enLogLevel.Debug, Comp(info, "Application").LogLevel);      // equal children
            Assert.Equal(enLogLevel.Multiple, Comp(info, "Cloud").LogLevel);         // Info + Fatal
            Assert.Equal(enLogLevel.Fatal, Sub(info, "SpExec.WebDrive.LocalCache.Repository").LogLevel); // missing from config: not the previous one's Info
            Assert.Equal(enLogLevel.Off, Sub(info, "Licensing").LogLevel);           // locked: template level, config ignored

            DSLogTool ds = DSLogToolWrapper.LoadDataSet(info);
            // Multiple shows in the data set as the localized multiple-selections text.
            Assert.Equal(Resources.SELogToolStrings.TEXT_MULTIPLE_SELECTIONS, ds.T_Components.Rows.Cast<DSLogTool.T_ComponentsRow>().First(r => r.C_ComponentName == "Cloud").C_LogLevel);
            // The level is changed as text on one data set row; SaveDataSet carries it into info,
            // and SaveSELogConfigFile writes it to the file.
            ds.T_SubComponents.Rows.Cast<DSLogTool.T_SubComponentsRow>().First(r => r.C_ComponentName == "Zentevik.GALNENIA.SpeechExec.Worklist").C_LogLevel = "Warn";
            DSLogToolWrapper.SaveDataSet(ds, info);
            SELogConfigHelper.SaveSELogConfigFile(info.AppInfo.ApplicationDir + "SpeechExecLog.config", info);

            Assert.Equal(enLogLevel.Warn, Comp(info, "Worklist").LogLevel);
            var saved = SELogConfigHelper.LoadSELogConfigFile(info.AppInfo.ApplicationDir + "SpeechExecLog.config");
            // Saved levels are upper case, untouched loggers keep their levels, and the File
            // parameter keeps %EXEFILENAME% unresolved.
            Assert.Equal("WARN", saved["Zentevik.GALNENIA.SpeechExec.Worklist"]);
            Assert.Equal("DEBUG", saved["SEDict"]);
            Assert.Equal(P("logs", "%EXEFILENAME%.log"), saved["File"]);
        }

        [Fact]
        public void WithoutConfigOrInstallation_UsesDefaults()
        {
            // SEEDict has registry keys but no config, so it gets an empty log path and template
            // levels; SETrans has no key and yields null.
            var info = LogComponentHelper.I.GetSEAppLogInfoForAppType(SEApplicationType.SEEDict);
            Assert.Equal("", info.LogFilePath);
            Assert.Equal(enLogLevel.Fatal, Sub(info, "SEEDict").LogLevel);
            Assert.Equal(enLogLevel.Off, Sub(info, "Licensing").LogLevel);
            Assert.True(Sub(info, "Licensing").IsLocked);
            Assert.Null(LogComponentHelper.I.GetSEAppLogInfoForAppType(SEApplicationType.SETrans));
        }

        [Fact]
        public void LevelOfParent_IsDerivedFromChildren()
        {
            // Builds a parent with its own level Error and one child per argument, with a null
            // argument giving a null child.
            LogComponent Parent(params enLogLevel?[] levels) => new LogComponent("p", enLogLevel.Error,
                levels.Select(l => l == null ? null : new LogComponent("c", l.Value, null)).ToList());
            // Null children are skipped when the other children agree, only null children give
            // Off, and no children at all fall back to the parent's Error.
            Assert.Equal(enLogLevel.Debug, Parent(enLogLevel.Debug, null, enLogLevel.Debug).LogLevel);
            Assert.Equal(enLogLevel.Multiple, Parent(enLogLevel.Debug, enLogLevel.Info, enLogLevel.Debug).LogLevel);
            Assert.Equal(enLogLevel.Off, Parent(null, null).LogLevel);
            Assert.Equal(enLogLevel.Error, Parent().LogLevel);
        }

        [Fact]
        public void LoadsDriverIni_AndRewritesItFromTemplate()
        {
            // The driver group is found regardless of case, as "audio drivers" here and "Audio
            // drivers" below show.
            DriverLogComponent ddi = (DriverLogComponent)LogComponentHelper.I.GetDriverLogInfo("audio drivers").SubComponents.First(c => c.Name == "xpspddi");
            // Enable=yes reads as Detail, and File gives the log path.
            Assert.Equal(enLogLevel.Detail, ddi.LogLevel);
            Assert.Equal(P("logs", "ddi.log"), ddi.LogFilePath);

            DSLogTool ds = DSLogToolWrapper.LoadDataSet(LogComponentHelper.I.DriverLogComponents);
            ds.T_SubComponents.Rows.Cast<DSLogTool.T_SubComponentsRow>().First(r => r.C_ComponentName == "xpspddi").C_LogLevel = "Off";
            DSLogToolWrapper.SaveDataSet(ds, LogComponentHelper.I.DriverLogComponents);
            string[] failed = LogComponentHelper.I.SaveDriverLogComponents();

            Assert.Equal(enLogLevel.Off, LogComponentHelper.I.GetDriverLogInfo("Audio drivers").LogLevel);
            // The INI is rewritten from a template: Enable=no for Off, File kept, the comment
            // dropped and AppendToFile=yes added; line endings are normalized before comparing.
            Assert.Equal("[LOGInitSettings]\r\nEnable=no\r\nFile=" + P("logs", "ddi.log") + "\r\nAppendToFile=yes\r\n", File.ReadAllText(P("xpspddi.ini")).Replace(Environment.NewLine, "\r\n"));
            Assert.Equal(enLogLevel.Off, DriverIniHelper.I.LoadLogComponentFromIniFile("xpspddi.ini").LogLevel);
            Assert.Contains(failed, f => f.StartsWith("SmExAudio ("));   // its shared components folder does not exist
        }

        /// <summary>
        /// Records the maximum passed to Begin, the sum of the increments and the number of End
        /// calls; setting Abort makes IsAborting true from the start.
        /// </summary>
        class Progress : IProgressCallback
        {
            public bool Abort; public int Max = -1, Steps, Ends;
            public void Begin(int minimum, int maximum) => Max = maximum;
            public void Increment(int val) => Steps += val;
            public bool IsAborting => Abort;
            public void End() => Ends++;
        }

        [Fact]
        public void CollectsLogFiles_AndZipsThemRenamingDuplicates()
        {
            // Starts from the log files found for the application, then adds three files of the
            // same name, two of them under the folder F.
            var files = LogComponentHelper.I.CollectLogFiles(Dict).Cast<string>().Select(f => new LogFileInfo(f, null)).ToList();
            files.Add(new LogFileInfo(Write(P("d1", "same.log"), "1"), "F"));
            files.Add(new LogFileInfo(Write(P("d2", "same.log"), "2"), "F"));
            files.Add(new LogFileInfo(Write(P("d3", "same.log"), "3"), null));
            var progress = new Progress();

            Assert.True(Helper.ZipFiles(files.ToArray(), P("logs.zip"), progress));

            using (var zip = new ZipFile(P("logs.zip")))
                Assert.Equal(new[] { "SEDict.log", "ddi.log", "F/same.log", "F/same_2.log", "same.log" }, zip.Cast<ZipEntry>().Select(e => e.Name));
            // Five files give a maximum of 5, increments adding up to 5, and one End.
            Assert.Equal(new[] { 5, 5, 1 }, new[] { progress.Max, progress.Steps, progress.Ends });
            Assert.False(File.Exists(P("logs.zip.tmp")));
        }

        [Fact]
        public void AbortedZip_LeavesTheOldArchive()
        {
            File.WriteAllText(P("old.zip"), "old");
            var progress = new Progress { Abort = true };
            // Aborting makes ZipFiles return false and leaves the existing archive untouched, with
            // no .tmp file left and End still called once.
            Assert.False(Helper.ZipFiles(new[] { new LogFileInfo(P("logs", "SEDict.log"), null) }, P("old.zip"), progress));
            Assert.Equal("old", File.ReadAllText(P("old.zip")));
            Assert.False(File.Exists(P("old.zip.tmp")));
            Assert.Equal(1, progress.Ends);
        }

        [Fact]
        public void WritesDiagnosticsFile()
        {
            Directory.CreateDirectory(P("diag"));
            // The text file must hold the application folder, the SystemDefFile path from the
            // registry and a System32 section.
            new DiagnosticsWriter(SysInfo.I).WriteDiagnosticsFile(P("diag"), Dict.AppInfo.ApplicationDir);
            string text = File.ReadAllText(P("diag", "SpeechExecSystemInfo.txt"));
            Assert.Contains("Application Directory: \t" + Dict.AppInfo.ApplicationDir, text);
            Assert.Contains("SystemDefFile: " + P("cfg", "sys.xml"), text);
            Assert.Contains("[System32]", text);
        }

        [Fact]
        public void CopiesConfigurationFiles()
        {
            Directory.CreateDirectory(P("copy"));
            // For the first application, the two configuration files are copied under fixed names
            // and the user file keeps its own name.
            Helper.CopyFiles(SysInfo.I, Dict.AppInfo, P("copy"));
            Assert.Equal(new[] { "GALNENIA.SpeechExec.DictationPropConfiguration.xml", "GALNENIA.SpeechExec.SystemDefaultSettings.xml", Environment.UserName + ".xml" },
                Directory.GetFiles(P("copy")).Select(Path.GetFileName).OrderBy(f => f, StringComparer.Ordinal));

            // For the second application, only the DictationProperties folder of its root is
            // copied, under SEE_Root.
            Helper.CopyFiles(SysInfo.I, SysInfo.I.GetSpeechExecApplication(SEApplicationType.SEEDict), P("copy"));
            Assert.True(File.Exists(P("copy", "SEE_Root", "DictationProperties", "a.xml")));
            Assert.False(Directory.Exists(P("copy", "SEE_Root", "Other")));
        }

        [Fact]
        public void PathVariables_AreResolved()
        {
            // every slash becomes a backslash, also those of the resolved folder
            Assert.Equal((Helper.AddMissingBackslash(Path.GetTempPath()) + @"sub\x.log").Replace("/", "\\"), Helper.ResolvePath(@"C:\ignored%temp%sub/x.log", SEApplicationType.SEDict));
            // %SPEXECAPPDATA% becomes the tool's app-data folder and %EXEFILENAME% the application
            // type's name, SETrans here.
            Assert.Equal((Helper.SpeechExecAppDataFolder + "SETrans.log").Replace("/", "\\"), Helper.ResolvePath("%SPEXECAPPDATA%%EXEFILENAME%.log", SEApplicationType.SETrans));
            // Names are trimmed and matched regardless of case; an unknown name throws a plain
            // Exception whose message contains it.
            Assert.Equal(enPathVariable.TEMP, Helper.GetPathVariableEnumFromString(" Temp "));
            Assert.Contains("bogus", Assert.Throws<Exception>(() => Helper.GetPathVariableEnumFromString("bogus")).Message);
        }
    }
}
