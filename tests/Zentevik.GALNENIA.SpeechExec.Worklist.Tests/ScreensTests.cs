using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Forms;

// s-ui: the screens of W20 (error list, splash, new-user wizard) and the folder commands of W4.
public class ScreensTests
{
    private static void invoke(Control control, string method, params object[] args)
    {
        control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, args.Select(a => a.GetType()).ToArray(), null).Invoke(control, args);
    }

    // W20: the error list shows one row per error; a double click on a row opens its full text.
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
            Point onRow = Enumerable.Range(0, 60).SelectMany(y => Enumerable.Range(0, 60).Select(x => new Point(x * 8, y * 4)))
                .First(p => grid.CellElementFromPoint(p) != null);

            string shown = null;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                FrmWarningList dlg = Application.OpenForms.OfType<FrmWarningList>().FirstOrDefault();
                if (dlg == null) return;
                timer.Stop();
                shown = dlg.Text + ": " + dlg.textWarnings.Text;
                dlg.Close();
            };
            timer.Start();
            invoke(grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 2, onRow.X, onRow.Y, 0));
            invoke(grid, "OnDoubleClick", EventArgs.Empty);
            Assert.Equal("a.dss: not added: the file is locked", shown);
        }
    }
}
