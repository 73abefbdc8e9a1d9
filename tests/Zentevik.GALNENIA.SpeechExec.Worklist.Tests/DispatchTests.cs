using System.Collections.Generic;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Worklist.FunctionalityManagement;

namespace Zentevik.GALNENIA.SpeechExec.Worklist.Tests
{
    public class DispatchTests
    {
        [Fact]
        public void CommandsFallThroughTheLevelsAndARefusedCommandStaysDisabled()
        {
            var app = new EnabledFunctionalities();
            var role = app.createNextLevelFunctionalitiesObject();
            var ui = role.createNextLevelFunctionalitiesObject();
            int runs = 0;
            var create = FunctionalityID.MNU_FILE_CREATE_DICTATION;
            var sendReceive = FunctionalityID.ICON_FILE_SEND_RECEIVE_NOW;
            app.addFunctionality(create, true, () => runs++);
            role.addFunctionality(sendReceive, false, false, () => runs++);

            // Registered at the application level, found and run from the UI level.
            Assert.True(ui.isFunctionalityEnabled(create));
            ((DelVoidFunctionality)ui.getFunctionality(create).FunctionalityExecutorHandler)();
            Assert.Equal(1, runs);

            // A command registered as not allowed to be enabled stays disabled.
            ui.setFunctionalityEnabledState(sendReceive, true);
            Assert.False(ui.isFunctionalityEnabled(sendReceive));

            // A context command added and removed at the UI level leaves the lower one in place.
            var removed = new List<FunctionalityID>();
            ui.FunctionalityRemoved += id => removed.Add(id);
            ui.addFunctionality(create, false, () => runs += 10);
            Assert.False(ui.isFunctionalityEnabled(create));
            ui.removeFunctionality(create);
            Assert.Equal(new[] { create }, removed);
            Assert.True(ui.isFunctionalityEnabled(create));
        }
    }
}
