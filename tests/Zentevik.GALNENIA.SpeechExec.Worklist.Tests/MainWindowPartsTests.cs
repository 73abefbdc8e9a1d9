/*
 * Checks how the worklist window's folder tree and file list work together: a PhysFolderNode built
 * on a temp folder loads that folder's dictations, shows their count after its BaseText, and
 * becomes the tree's selected folder, while a FileListGrid bound to the node's list reports the
 * selected row. The constructor loads the configuration and initializes FolderDSManager before any
 * node exists; Dispose deinitializes it before the folder is deleted.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;

public class MainWindowPartsTests : IDisposable
{
    private readonly string _dir = TestEnvironment.NewTempFolder("wlui");

    public MainWindowPartsTests()
    {
        TestEnvironment.UseFolder(_dir);
        TestEnvironment.LoadConfiguration();
        FolderDSManager.initialize();
    }

    public void Dispose()
    {
        FolderDSManager.deinitialize();
        Directory.Delete(_dir, true);
    }

    // A folder node in the tree lists its folder's dictations and shows their number;
    // the file list grid shows that list and reports the dictation selected in it.
    [Fact]
    public void FolderNodeShowsItsDictationsInTheTreeAndTheFileList()
    {
        string folderPath = Path.Combine(_dir, "finished");
        Directory.CreateDirectory(folderPath);
        File.WriteAllText(Path.Combine(folderPath, "a.dss"), "x");
        File.WriteAllText(Path.Combine(folderPath, "b.dss"), "x");

        var tree = new DictationFoldersTree();
        var node = new PhysFolderNode("f1", folderPath, FolderType.AUTH_FINISH_FOLDER, null) { BaseText = "Finished" };
        tree.Nodes.Add(node);
        node.refreshInfo();
        // Two .dss files give a count of 2 after the base text.
        Assert.Equal("Finished (2)", node.Text);
        Assert.True(node.IsInitialized);

        node.Selected = true;
        Assert.Same(node, tree.SelectedFolderNode);

        var grid = new FileListGrid();
        grid.setDS(node.DictationList);
        Assert.Equal(2, grid.Rows.Count);
        // Selecting the second grid row must map back both to index 1 and to that row's data row.
        grid.Selected.Rows.All = new object[] { grid.Rows[1] };
        Assert.Equal(1, grid.FirstSelectedRowIndex);
        Assert.Equal(grid.getDataRowOfGridRow(grid.Rows[1]), grid.SelectedDictationRow);

        // a folder that cannot be reached gives an empty list, not an error
        var missing = new PhysFolderNode("f2", Path.Combine(_dir, "gone"), FolderType.GENERIC_FOLDER, null) { BaseText = "Gone" };
        missing.refreshInfo();
        // A missing folder sets FolderContentsAvailable to false and shows a count of 0.
        Assert.False(missing.FolderContentsAvailable);
        Assert.Equal("Gone (0)", missing.Text);
    }
}
