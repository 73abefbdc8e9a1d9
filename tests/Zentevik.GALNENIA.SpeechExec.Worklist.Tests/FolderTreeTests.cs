/*
 * Exercises the worklist's folder tree: each test builds nodes in a DictationFoldersTree hosted on
 * a form over a temporary folder, drives drag-drop, the properties dialog, cloud-folder node
 * creation or the controller's tree building, and then checks both the disk and the nodes. The
 * constructor points the environment at the folder and starts FolderDSManager. Dispose shuts these
 * down and deletes the folder, so each test starts from a fresh directory. addFolder and drop are
 * the shared helpers: one makes a physical folder node, the other simulates a file drop on a node.
 * Tests that register objects with ObjectFactory remove them in a finally block so later tests do
 * not see them.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SpExec.WebDrive.Client;
using SpExec.WebDrive.Client.Activation.ClientSettings;
using SpExec.WebDrive.Client.Folders.Controls.Treenodes;
using SpExec.WebDrive.Client.Folders.FolderTree;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.Core;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Treenodes;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.FolderTree;
using Zentevik.GALNENIA.SpeechExec.Worklist.WebDrive.FolderTree.Treenodes;

// The folder tree's nodes and commands (drop of dictations, folder properties, cloud folders).
public class FolderTreeTests : IDisposable
{
    private readonly string _dir = TestEnvironment.NewTempFolder("wltree");
    /// <summary>
    /// The fixed client size gives the tree room to lay out its nodes. drop needs a node's Bounds
    /// to compute a point on it.
    /// </summary>
    private readonly Form _form = new Form { ClientSize = new Size(300, 300) };
    private readonly DictationFoldersTree _tree = new DictationFoldersTree { Dock = DockStyle.Fill };

    public FolderTreeTests()
    {
        // The role is set between pointing the environment at the folder and loading the
        // configuration. FolderDSManager starts only after the configuration has loaded.
        TestEnvironment.UseFolder(_dir);
        SpExec.Common.Environment.ApplicationInfo.I.Role = SpExec.Common.Environment.Role.Author;
        TestEnvironment.LoadConfiguration();
        FolderDSManager.initialize();
        _form.Controls.Add(_tree);
    }

    /// <summary>
    /// The form goes first, then the folder manager, and the directory is deleted last, after
    /// everything that used it is shut down.
    /// </summary>
    public void Dispose()
    {
        _form.Dispose();
        FolderDSManager.deinitialize();
        Directory.Delete(_dir, true);
    }

    /// <summary>
    /// Creates the directory on disk and adds a top-level node keyed by the bare name, with a null
    /// last argument. BaseText is the plain name, while Text later gains a dictation count, as in
    /// "target (2)".
    /// </summary>
    private PhysFolderNode addFolder(string name, FolderType type)
    {
        Directory.CreateDirectory(Path.Combine(_dir, name));
        var node = new PhysFolderNode(name, Path.Combine(_dir, name), type, null) { BaseText = name };
        _tree.Nodes.Add(node);
        return node;
    }

    /// <summary>
    /// Drag event arguments take screen coordinates. The point is therefore computed 2 pixels in
    /// from the node's left edge, at half its height, and converted with PointToScreen. Copy and
    /// Move are both allowed, and the effect argument picks one. OnDragDrop is protected, so it is
    /// invoked by reflection to run the tree's DragDrop handling without a real drag.
    /// </summary>
    private void drop(TreeNode node, string file, DragDropEffects effect)
    {
        Point onNode = _tree.PointToScreen(new Point(node.Bounds.Left + 2, node.Bounds.Top + node.Bounds.Height / 2));
        var data = new DataObject(DataFormats.FileDrop, new[] { file });
        var args = new DragEventArgs(data, 0, onNode.X, onNode.Y, DragDropEffects.Copy | DragDropEffects.Move, effect);
        typeof(Control).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(_tree, new object[] { args });
    }

    // Dictation files dropped on a physical folder are copied there (moved with the move
    // effect); a folder that is no physical folder takes no drop.
    [Fact]
    public void DroppedDictationsAreCopiedOrMovedIntoTheFolder()
    {
        PhysFolderNode target = addFolder("target", FolderType.AUTH_FINISH_FOLDER);
        var virtualNode = new VirtualFolderNode("todo") { BaseText = "To do" };
        _tree.Nodes.Add(virtualNode);
        // The form must be shown before the drops so the nodes have real bounds for drop to aim
        // at.
        _form.Show();
        // Only files with the listed extension count as dictations here, which is why the dropped
        // files end in ".dss".
        CopyPasteController.I.Initialize(new[] { ".dss" });
        TreeDragDropController.I.attachControl(_tree);
        string a = Path.Combine(_dir, "a.dss"), b = Path.Combine(_dir, "b.dss");
        File.WriteAllText(a, "x");
        File.WriteAllText(b, "y");

        // A copy leaves the source in place, while the move below removes it. The assertions check
        // both sides.
        drop(target, a, DragDropEffects.Copy);
        Assert.True(File.Exists(Path.Combine(_dir, "target", "a.dss")) && File.Exists(a));
        drop(target, b, DragDropEffects.Move);
        Assert.True(File.Exists(Path.Combine(_dir, "target", "b.dss")) && !File.Exists(b));
        // After both drops the folder holds two dictations, and the node's Text shows that count
        // after its BaseText.
        Assert.Equal("target (2)", target.Text);

        // b was moved away above, so it is written again to give the virtual-node check an
        // existing file.
        File.WriteAllText(b, "y");
        // getDropTarget returns null for the virtual node, so a drop there is refused before any
        // file is touched.
        Assert.Null(TreeDragDropController.I.getDropTarget(_tree, _tree.PointToScreen(new Point(virtualNode.Bounds.Left + 2, virtualNode.Bounds.Top + 2)), new DataObject(DataFormats.FileDrop, new[] { b })));
    }

    // The folder properties of an added subfolder: a new name entered there renames the folder
    // on disk.
    [Fact]
    public void FolderPropertiesRenameTheFolder()
    {
        PhysFolderNode parent = addFolder("pending", FolderType.TRAN_PENDING_FOLDER);
        Directory.CreateDirectory(Path.Combine(_dir, "pending", "old"));
        // The key joins the parent's key and the subfolder name with "|", the same form the tree
        // builds for subfolders of added folders ("add|2026" below).
        var sub = new PurePhysFolderNode("pending|old", Path.Combine(_dir, "pending", "old"), FolderType.TRAN_PENDING_FOLDER, true) { BaseText = "old" };
        sub.SetFlags(true, false, true);
        parent.Nodes.Add(sub);
        _form.Show();

        // The handler is registered before the call because showActiveFolderNodeProperties blocks
        // while the modal property list is open. The handler edits the value cell of the second
        // row and then accepts.
        TestEnvironment.OnDialog<Zentevik.GALNENIA.SpeechExec.UICommon.Forms.FrmPropertyList>(dlg =>
        {
            DataGridView grid = dlg.Controls.OfType<DataGridView>().Single();
            grid.Rows[1].Cells[1].Value = "new";
            dlg.AcceptButton.PerformClick();
        });
        FolderTreeController.showActiveFolderNodeProperties(sub);

        Assert.True(Directory.Exists(Path.Combine(_dir, "pending", "new")));
        Assert.False(Directory.Exists(Path.Combine(_dir, "pending", "old")));
        // The renamed folder is empty, so the count shown is 0.
        Assert.Equal("new (0)", sub.Text);
    }

    // Cloud folders get their nodes from the folder tree: added folders may be renamed and
    // removed, the cloud's workflow folders are fixed, the to-do list is virtual; each node is
    // online or offline and keeps that state when copied.
    [Fact]
    public void CloudFoldersGetNodesOfTheirKind()
    {
        var performer = new WebDriveFolderTreeNodeOperationPerformer();
        var key = new SELiveFolderKey(7, Guid.NewGuid());
        // Per the assertions, a GENERIC_FOLDER item yields a renamable, removable
        // WebDriveSpecialPhysFolderNode whose Key is the item key's FolderKey.
        var added = (FolderNodeBase)performer.CreateFolderTreeNode(new SELiveFolderItem(key, FolderType.GENERIC_FOLDER, _dir, "Shared"));
        // A TRAN_PENDING_FOLDER item yields a WebDrivePurePhysFolderNode that can be neither
        // renamed, removed nor deleted, and that keeps the item's path.
        var inbox = (FolderNodeBase)performer.CreateFolderTreeNode(new SELiveFolderItem(new SELiveFolderKey(7, Guid.NewGuid()), FolderType.TRAN_PENDING_FOLDER, _dir, "Inbox"));
        // A VIRTUAL_FOLDER item with an empty path yields the to-do node.
        var todo = (FolderNodeBase)performer.CreateFolderTreeNode(new SELiveFolderItem(new SELiveFolderKey(7, Guid.NewGuid()), FolderType.VIRTUAL_FOLDER, "", "To do"));

        Assert.IsType<WebDriveSpecialPhysFolderNode>(added);
        Assert.Equal(key.FolderKey, added.Key);
        Assert.True(added.Renamable && added.Removable);
        Assert.IsType<WebDrivePurePhysFolderNode>(inbox);
        Assert.False(inbox.Renamable || inbox.Removable || inbox.Deletable);
        Assert.Equal(_dir, ((PhysFolderNode)inbox).FolderPath);
        Assert.IsType<WebDriveToDoFolderNode>(todo);
        Assert.Equal("Shared", added.BaseText);

        ((IOnlineOfflineTreenode)inbox).OnlineOfflineBehavior.IsOnline = true;
        // The online flag is set on the original node only. The clone reporting it online shows
        // that cloneNode carries the state over.
        Assert.True(((IOnlineOfflineTreenode)inbox.cloneNode()).OnlineOfflineBehavior.IsOnline);
    }

    // Applying the cloud settings builds the cloud part of the tree: the account's top node
    // beside the local folders, holding a node of its kind for each selected folder; a folder
    // deselected later loses its node.
    [Fact]
    public void CloudSettingsBuildTheSelectedCloudFolderNodes()
    {
        Guid mine = Guid.NewGuid(), typing = Guid.NewGuid(), other = Guid.NewGuid();
        // The app settings are built in memory. Of the three folder rows, the third is not
        // selected and must get no node. FolderTypeForCurrentUser 1 and 2 map to the finished and
        // pending folder types, as the assertions below show.
        var ds = new DSAPPSETTINGS();
        ds.APPSETTINGS.SetSettingValue("WebDrive_UseWebDrive", true);
        ds.APPSETTINGS.SetSettingValue("WebDrive_AccountName", "anna@example.com");
        foreach (var f in new[] { Tuple.Create(mine, "Mine", 1, true), Tuple.Create(typing, "Typing", 2, true), Tuple.Create(other, "Other", 1, false) })
        {
            DSAPPSETTINGS.LIVEFOLDERSRow row = ds.LIVEFOLDERS.NewLIVEFOLDERSRow();
            row.SubscriptionID = 7; row.FolderID = f.Item1; row.FolderName = f.Item2; row.FolderTypeForCurrentUser = f.Item3; row.IsSelected = f.Item4;
            ds.LIVEFOLDERS.AddLIVEFOLDERSRow(row);
        }
        var settings = new WebDriveSettingsController { Settings = ds };
        var utility = new WebDriveUtility(Path.Combine(_dir, "WebDrive"));
        // Both objects are registered so the controller's tree building can find them. The finally
        // block removes the registrations again.
        ObjectFactory.RegisterInstance(settings);
        ObjectFactory.RegisterInstance(utility);
        try
        {
            // A separate, unused tree stands in for the devices tree that initialize also takes.
            FolderTreeController.initialize(_tree, new DictationFoldersTree());
            FolderTreeController.rebuildWebDriveTree();

            Assert.IsType<LocalFoldersTopNode>(_tree.Nodes[0]);
            SELiveFoldersTopNode top = _tree.Nodes.OfType<SELiveFoldersTopNode>().Single();
            Assert.Equal("anna@example.com", top.Text);
            // Only the selected rows get nodes, and they appear in row order.
            Assert.Equal(new[] { "Mine", "Typing" }, top.Nodes.Cast<FolderNodeBase>().Select(n => n.BaseText));
            var typingNode = (PhysFolderNode)top.Nodes[1];
            Assert.IsAssignableFrom<IOnlineOfflineTreenode>(typingNode);
            Assert.Equal(FolderType.TRAN_PENDING_FOLDER, typingNode.FolderType);
            // The node's path comes from the registered utility's local path for the subscription
            // and folder ID.
            Assert.Equal(utility.GetLocalPathForWebfolderId(7, typing), typingNode.FolderPath);
            Assert.Equal(FolderType.AUTH_FINISH_FOLDER, ((PhysFolderNode)top.Nodes[0]).FolderType);
            Assert.Equal("anna@example.com", FolderTreeController.SpeechLiveTopNodeWithAccountName);

            // After a folder is deselected, the rebuild removes its node. It keeps the remaining
            // node as the same instance rather than creating a new one.
            ds.LIVEFOLDERS.Single(f => f.FolderID == mine).IsSelected = false;
            FolderTreeController.rebuildWebDriveTree();
            Assert.Same(typingNode, top.Nodes.Cast<FolderNodeBase>().Single());
            // The rebuilding flag is cleared once the rebuild has returned.
            Assert.False(FolderTreeController.IsRebuildingSELiveTree);
        }
        finally
        {
            ObjectFactory.UnregisterInstance(settings);
            ObjectFactory.UnregisterInstance(utility);
        }
    }

    // The user's folders fill the trees (added folders with their subfolders, the portable
    // recorder in the devices tree, hidden and temporary folders left out); a subfolder created
    // under an added folder is named by the label edit and renamed on disk; an added folder
    // removed from the tree leaves the user's folders but stays on disk.
    [Fact]
    public void UserFoldersFillTheTreesAndFolderCommandsWork()
    {
        // A subfolder inside the added folder's directory, which must show up as a child node of
        // that folder.
        Directory.CreateDirectory(Path.Combine(_dir, "letters", "2026"));
        var defaults = new SettingsBase();
        // Per the assertions, the folder with the three false flags and the temporary folder get
        // no node. The recorder folder goes to the devices tree as the DPMNode singleton.
        defaults.getFolders(0).AddRange(new[]
        {
            new FolderItem("fin", FolderType.AUTH_FINISH_FOLDER, _dir, "Finished"),
            new FolderItem("add", FolderType.GENERIC_FOLDER, Path.Combine(_dir, "letters"), "Letters", true, false, true),
            new FolderItem("hid", FolderType.AUTH_ARCHIVE_FOLDER, _dir, "Archive", false, false, false),
            new FolderItem("tmp", FolderType.TEMP_FOLDER, _dir, "Temp"),
            new FolderItem("dpm", FolderType.DPM_FOLDER, _dir, "Recorder"),
        });
        TestEnvironment.LoadSettings(defaults);
        var devices = new DictationFoldersTree();
        _form.Controls.Add(devices);
        _form.Show();

        FolderTreeController.initialize(_tree, devices);
        TreeNode top = _tree.Nodes.Cast<TreeNode>().Single();
        // All kept folders sit under a single top node, in the order they were defined.
        Assert.Equal(new[] { "fin", "add" }, top.Nodes.Cast<FolderNodeBase>().Select(n => n.Key));
        FolderNodeBase letters = FolderTreeController.getNode("add");
        Assert.Equal("add|2026", letters.Nodes.Cast<FolderNodeBase>().Single().Key);
        Assert.Same(DPMNode.I, devices.Nodes.Cast<TreeNode>().Single());
        Assert.False(FolderTreeController.getNode("fin").Renamable);

        // Selecting the node makes it the active folder node that the following commands act on.
        letters.Selected = true;
        // Creates a directory under the folder with a name of the controller's choosing and
        // selects its new node, which the next line reads back.
        FolderTreeController.createSubFolderUnderActiveFolderNode();
        FolderNodeBase created = FolderTreeController.SelectedFolderNode;
        Assert.True(Directory.Exists(Path.Combine(_dir, "letters", created.BaseText)));
        // OnAfterLabelEdit is protected, so it is invoked by reflection. The label is passed with
        // surrounding spaces, and the resulting directory and text show that it is trimmed before
        // the rename.
        typeof(TreeView).GetMethod("OnAfterLabelEdit", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(_tree, new object[] { new NodeLabelEditEventArgs(created, " Invoices ") });
        Assert.True(Directory.Exists(Path.Combine(_dir, "letters", "Invoices")));
        Assert.Equal("Invoices (0)", created.Text);

        // Creating the subfolder moved the selection to the new node, so the added folder is
        // selected again before it is removed.
        letters.Selected = true;
        FolderTreeController.removeActiveFolderNodeFromTree();
        Assert.Null(FolderTreeController.getNode("add"));
        // Removing the node also removes the folder from the user's folder settings, but the
        // directory stays on disk, as the next assertion checks.
        Assert.DoesNotContain(UserSettController.I.getFolderItems(), f => f.ID == "add");
        Assert.True(Directory.Exists(Path.Combine(_dir, "letters", "Invoices")));
    }
}
