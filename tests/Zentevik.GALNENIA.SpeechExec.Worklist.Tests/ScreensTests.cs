/*
 * Tests that drive the worklist's forms directly: the error list grid opening a warning dialog on
 * double click, the new-user wizard saving a custom user name, and the main class showing and then
 * hiding the splash screen. Each test runs against its own temp folder with the configuration
 * loaded. Dispose deletes that folder and resets the role. Non-public members are reached by
 * reflection.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using SpExec.Common.Environment;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms.NewUserWizard;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;

// The screens (error list, splash, new-user wizard) and the folder commands.
public class ScreensTests : IDisposable
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets a separate folder.
    /// </summary>
    private readonly string _dir = TestEnvironment.NewTempFolder("wlscr");

    public ScreensTests()
    {
        TestEnvironment.UseFolder(_dir);
        SpeechExecEnvironment.I.UserName = "tester";
        TestEnvironment.LoadConfiguration();
    }

    public void Dispose()
    {
        // The role lives on shared application state, and the wizard test sets it to
        // Transcriptionist, so it is put back to Author for the tests that follow.
        ApplicationInfo.I.Role = Role.Author;
        Directory.Delete(_dir, true);
    }

    private static void invoke(Control control, string method, params object[] args)
    {
        // The overload is chosen by the runtime types of the arguments, so a null argument cannot
        // be passed here: calling GetType on it would throw.
        control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(control, args);
    }

    // The error list shows one row per error; a double click on a row opens its full text.
    [Fact]
    public void ErrorListOpensTheFullTextOfADoubleClickedRow()
    {
        using (FrmErrorList form = new FrmErrorList())
        {
            form.AddLogItem(new LogItem { ItemName = "a.dss", Description = "not added", FullDescription = "not added: the file is locked" });
            form.Description = "These dictations were not added:";
            form.Show();
            var grid = (Zentevik.GALNENIA.SpeechExec.UICommon.Controls.ExecUltraGrid)form.Controls.Find("gri", false)[0];
            Assert.Equal(1, grid.Rows.Count);
            // Tries a 60 by 60 set of points, x from 0 to 472 in steps of 8 and y from 0 to 236 in
            // steps of 4, and takes the first one that lands on a cell; if none does, First
            // throws.
            Point onRow = Enumerable.Range(0, 60).SelectMany(y => Enumerable.Range(0, 60).Select(x => new Point(x * 8, y * 4)))
                .First(p => grid.CellElementFromPoint(p) != null);

            string shown = null;
            // Registered before the double click because the dialog opens during that call;
            // closing it lets the call return.
            TestEnvironment.OnDialog<FrmWarningList>(dlg =>
            {
                shown = dlg.Text + ": " + dlg.textWarnings.Text;
                dlg.Close();
            });
            // The mouse-down comes first so that the grid knows which row is under the pointer
            // when the double click follows.
            invoke(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 2, onRow.X, onRow.Y, 0));
            invoke(grid, "OnDoubleClick", EventArgs.Empty);
            // The title is the item name and the text is the full description, joined by the
            // separator built at 59.
            Assert.Equal("a.dss: not added: the file is locked", shown);
        }
    }

    // A new typist walks the wizard's pages and finishes it; the name entered becomes the
    // displayed user name.
    [Fact]
    public void NewUserWizardStoresTheEnteredUserName()
    {
        ApplicationInfo.I.Role = Role.Transcriptionist;
        var defaults = new SettingsBase();
        // Gives the transcriptionist's settings a pending folder inside the temp folder.
        defaults.getFolders(1).Add(new FolderItem("p1", FolderType.TRAN_PENDING_FOLDER, _dir, "Pending"));
        TestEnvironment.LoadSettings(defaults);

        using (FrmNewUserWizard form = new FrmNewUserWizard())
        {
            form.SettingsObject = UserSettController.I.SettingsObject;
            form.Show();
            ((RadioButton)form.Controls.Find("radUseCustomUserName", true)[0]).Checked = true;
            form.Controls.Find("txtUserName", true)[0].Text = "Mary";
            Button next = form.Controls.OfType<FlowLayoutPanel>().Single().Controls.OfType<Button>().Single(b => b.Text == "Next >");
            var titles = new System.Collections.Generic.List<string>();
            // Stops once the wizard closes with OK; the cap of 20 clicks keeps a page that never
            // advances from looping forever. Each title is recorded so the test can check that the
            // Folders page was reached.
            for (int i = 0; i < 20 && form.DialogResult != DialogResult.OK; i++)
            {
                next.PerformClick();
                titles.Add(form.Text);
            }
            Assert.Equal(DialogResult.OK, form.DialogResult);
            Assert.Contains("Folders", titles);
        }
        Assert.Equal("Mary", UserSettController.I.getStringItem(SettingIDs.User_DisplayedName).Value);
    }

    // The start shows the splash screen, without a border, until it hides it.
    [Fact]
    public void SplashScreenShowsUntilTheStartHidesIt()
    {
        var main = new Zentevik.GALNENIA.SpeechExec.Worklist.WorklistMainClass();
        main.GetType().GetMethod("showSplashScreen", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(main, null);
        FrmStaticSplashScreen splash = Application.OpenForms.OfType<FrmStaticSplashScreen>().Single();
        Assert.True(splash.Visible);
        Assert.Equal(FormBorderStyle.None, splash.FormBorderStyle);
        main.hideSplashScreen();
        // Hiding disposes the splash form rather than only making it invisible.
        Assert.True(splash.IsDisposed);
        Assert.Empty(Application.OpenForms.OfType<FrmStaticSplashScreen>());
    }
}
