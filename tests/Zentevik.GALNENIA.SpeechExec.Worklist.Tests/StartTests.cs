/*
 * Two tests of the program start: how command-line switches become CommandLineInfo flags and
 * values, and what a start installed for the transcriptionist role sets up. The second test writes
 * system defaults with a pending folder and listens on the static FunctionalityAdded event while
 * the start steps run. Its finally block removes the handler, ends the environment (which deletes
 * the registry role) and deletes the temporary folder.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    public class StartTests
    {
        [Fact]
        public void CommandLineSwitchesAreFoundAsWholeSwitchesAndValueSwitchesCarryTheirValue()
        {
            // Two flag switches and two value switches: a value switch carries the text after its
            // '=' or ':', here "HKCU" and "A1".
            var info = new CommandLineInfo(new[] { "/h", "/P", "/update_regkeys=HKCU", "/activateselive:A1" });

            Assert.True(info.Hidden);
            Assert.True(info.DPMProtected);
            Assert.False(info.ViewProtected);
            Assert.False(info.ForcedHiddenMode);
            Assert.Equal("HKCU", info.UpdateRegKeys);
            Assert.Equal("A1", info.ActivateSELiveActivationID);
            // A value switch that is not given leaves its property null.
            Assert.Null(info.ActivateSELiveSubscriptionID);

            // "/forcedhidden" is not the hidden switch "/h".
            var forced = new CommandLineInfo(new[] { "/forcedhidden" });
            Assert.True(forced.ForcedHiddenMode);
            Assert.False(forced.Hidden);
        }

        // Installed for the transcriptionist, the start creates the typist's missing standard
        // folder and registers the typist's commands, not the author's.
        [Fact]
        public void StartInstalledForTheTranscriptionistRegistersTheTypistsCommands()
        {
            string dir = TestEnvironment.NewTempFolder("st"), pending = Path.Combine(dir, "Pending");
            TestEnvironment.UseFolder(dir);
            var defaults = new SettingsBase();
            // Folder list 1 holds the defaults the transcriptionist start reads. The pending
            // folder is not created here, so the Directory.Exists check below shows that the start
            // created it.
            defaults.getFolders(1).Add(new FolderItem("p1", FolderType.TRAN_PENDING_FOLDER, pending, "Pending"));
            defaults.save(SpeechExecEnvironment.I.SystemDefaultSettingsFilePath);
            var registered = new List<FunctionalityID>();
            // Kept in a variable so the same delegate can be removed from the static event in
            // finally; left subscribed, it would keep collecting IDs in later tests.
            DelFunctionalityAdded added = registered.Add;
            FunctionalityController.FunctionalityAdded += added;
            try
            {
                TestEnvironment.Start("Transcriptionist");
                WorklistMainClass.registerFunctionalities();

                Assert.True(Directory.Exists(pending));
                Assert.Contains(FunctionalityID.MNU_FILE_TRANS_TRANSCRIBE, registered);
                Assert.Contains(FunctionalityID.FUNC_START_NEXT_TRANSCRIPTION, registered);
                Assert.DoesNotContain(FunctionalityID.MNU_FILE_CREATE_DICTATION, registered);
            }
            finally
            {
                FunctionalityController.FunctionalityAdded -= added;
                TestEnvironment.End();
                Directory.Delete(dir, true);
            }
        }
    }
}
