// Registers a made-up SEDict installation whose folder is ./app, in the registry that
// MONO_REGISTRY_PATH names (run from the try folder: csharp setup.csx).
var dir = System.Environment.CurrentDirectory;
var k = Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Zentevik Speech\SpeechExec\Dictate");
k.CreateSubKey("Setup").SetValue("Path", System.IO.Path.Combine(dir, "app"));
k.SetValue("DictationCfgFile", System.IO.Path.Combine(dir, "app", "GALNENIA.SpeechExec.DictationPropConfiguration.xml"));
k.SetValue("UserCfgDir", System.IO.Path.Combine(dir, "app"));
k.Close();
System.IO.File.WriteAllText(System.IO.Path.Combine(dir, "app", System.Environment.UserName + ".xml"), "<UserSettings/>");
// the application's log file, where its SpeechExecLog.config puts it (%TEMP%)
System.IO.Directory.CreateDirectory(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SpeechExecLogToolTry"));
System.IO.File.WriteAllText(System.IO.Path.Combine(System.IO.Path.GetTempPath(), "SpeechExecLogToolTry", "SEDict.log"), "SEDict log line");
