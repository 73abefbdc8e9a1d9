using Xunit;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    public class StartTests
    {
        [Fact]
        public void CommandLineSwitchesAreFoundAsWholeSwitchesAndValueSwitchesCarryTheirValue()
        {
            var info = new CommandLineInfo(new[] { "/h", "/P", "/update_regkeys=HKCU", "/activateselive:A1" });

            Assert.True(info.Hidden);
            Assert.True(info.DPMProtected);
            Assert.False(info.ViewProtected);
            Assert.False(info.ForcedHiddenMode);
            Assert.Equal("HKCU", info.UpdateRegKeys);
            Assert.Equal("A1", info.ActivateSELiveActivationID);
            Assert.Null(info.ActivateSELiveSubscriptionID);

            // "/forcedhidden" is not the hidden switch "/h".
            var forced = new CommandLineInfo(new[] { "/forcedhidden" });
            Assert.True(forced.ForcedHiddenMode);
            Assert.False(forced.Hidden);
        }
    }
}
