using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SpExec.Common.Environment;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Constants;
using Zentevik.GALNENIA.SpeechExec.Common.IDs;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings;
using Zentevik.GALNENIA.SpeechExec.Common.SystemSettings.SettingItems;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.UICommon.Controls.Filtering;
using Zentevik.GALNENIA.SpeechExec.UICommon.Filtering;
using Zentevik.GALNENIA.SpeechExec.Worklist;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controllers;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls;
using Zentevik.GALNENIA.SpeechExec.Worklist.Controls.Panels.Filter;
using Zentevik.GALNENIA.SpeechExec.Worklist.FolderManagement;

// The filter panel on the dictation list of a folder, as the main window sets it up
// (UpdateFilterPanel) and applies it (ApplyQuickFilter).
public class FilterPanelTests : IDisposable
{
    private const string LongName = "Urgent dictations of all authors, to type first";
    private readonly string _dir = TestEnvironment.NewTempFolder("wlflt");
    private readonly DSFILELIST _list;
    private readonly Form _form = new Form();
    private readonly FilterPanel _panel = new FilterPanel { Dock = DockStyle.Fill };

    public FilterPanelTests()
    {
        TestEnvironment.UseFolderAsAuthor(_dir);
        TestEnvironment.LoadConfiguration();
        foreach (string author in new[] { "Jones", "Smith" })
        {
            string file = Path.Combine(_dir, author + ".dss");
            File.WriteAllText(file, "x");
            IDictationProperty props = DictContWrapper.getDictationPropertyObject(file);
            props.Author = author;
            props.Priority = author == "Jones" ? 9 : 2;
            props.SaveDictationProperties();
        }
        FolderDSManager.initialize();
        FolderDSManager.I.addWatchedFolder(new FolderItem("f1", FolderType.AUTH_FINISH_FOLDER, _dir, "Finished"), true);
        _list = FolderDSManager.I.getFolderDataSet("f1");
        // the start has made the main class (no main window here)
        if (WorklistMainClass.I == null) typeof(WorklistMainClass).GetProperty("I", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, new WorklistMainClass());
        FileListController.Instance.attachGrid(new FileListGrid());
        FileListController.Instance.setDS(FileListController.Instance.Grid, _list);
        _panel.Initialize();
        _form.Controls.Add(_panel);
    }

    public void Dispose()
    {
        _form.Dispose();
        FileListController.Instance.detachGrid();
        FolderDSManager.deinitialize();
        Directory.Delete(_dir, true);
    }

    private void loadSettings(bool locked)
    {
        var filters = new FilterList();
        filters.AddOrUpdateUserFilter(GridFilterManager.createGridFilter(FilterLogicalOperatorEnum.AND,
            new[] { new GridFilterItem("Priority", "Priority", FilterOperatorEnum.LessThan, "5") }, "Smith", "g2"));
        filters.AddOrUpdateUserFilter(GridFilterManager.createGridFilter(FilterLogicalOperatorEnum.AND,
            new[] { new GridFilterItem("Priority", "Priority", FilterOperatorEnum.GreaterThan, "5") }, LongName, "g1"));
        var defaults = new SettingsBase();
        defaults.setItem(new SettingItemBase(SettingIDs.WL_Filters, 0, filters.ToBase64(), locked));
        TestEnvironment.LoadSettings(defaults);

        _panel.SelectableColumns = FileListController.Instance.FilterableGridColumns;
        _panel.FilterList = UserSettController.I.getFilterList();
        _panel.Locked = UserSettController.I.GetFilterLockType();
        _panel.DisplayedFilter = UserSettController.I.getDefaultFilter();
        _form.Show();
    }

    private T find<T>(string name) where T : class
    {
        return (T)(object)_panel.Controls.Find(name, true).FirstOrDefault()
            ?? (T)typeof(FilterPanel).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_panel);
    }

    // a click on a filter in the menu the filter combo drops down (Mono's PerformClick does
    // not reach the menu's ItemClicked)
    private static void choose(ContextMenuStrip menu, string guid)
    {
        typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.Instance | BindingFlags.NonPublic)
            .Invoke(menu, new object[] { new ToolStripItemClickedEventArgs(menu.Items[guid]) });
    }

    private int applyDisplayedFilter()
    {
        StringCollection unmatched = null;
        FolderDSManager.I.setFileListFilter(_panel.DisplayedFilter,
            GridFilterStringFactory.createGridFilterString(_panel.DisplayedFilter, _panel.SelectableColumns, ref unmatched));
        return _list.DICTATION.DefaultView.Count;
    }

    // The saved default filter (priority above 5) shows its criterion and narrows the list to
    // Jones's dictation; another saved filter chosen from the menu shows Smith's; the long-named filter chosen again
    // keeps its full name (its menu text is shortened).
    [Fact]
    public void SavedFiltersAreShownChosenAndApplied()
    {
        loadSettings(false);
        Assert.Equal(2, _list.DICTATION.Rows.Count);
        Assert.Equal("5", _panel.DisplayedFilter.FilterItems.Single().Value);
        Assert.Equal(1, applyDisplayedFilter());
        Assert.Equal("Jones.dss", _list.DICTATION.DefaultView[0]["FILENAME"]);

        ContextMenuStrip menu = find<ContextMenuStrip>("ctxMenuFilters");
        choose(menu, "g2");
        Assert.Equal("Smith", _panel.SelectedFilter.Name);
        Assert.Equal("Smith.dss", applyDisplayedFilter() == 1 ? _list.DICTATION.DefaultView[0]["FILENAME"] : null);

        Assert.EndsWith("...", menu.Items["g1"].Text);
        choose(menu, "g1");
        Assert.Equal(LongName, _panel.SelectedFilter.Name);
        Assert.Contains(LongName, FilterList.Serialize(_panel.FilterList));
    }

    // A filter the administrator locked: it is shown with the lock, and neither it nor its
    // criteria can be changed or saved.
    [Fact]
    public void LockedFilterShowsTheLockAndCannotBeChanged()
    {
        loadSettings(true);
        Assert.Equal(FilterLockType.Full, _panel.Locked);
        Assert.True(find<Control>("panLock").Visible);
        Assert.False(find<Control>("btnSaveFilter").Enabled);
        Assert.False(find<Control>("btnClearCriterias").Enabled);
        Assert.True(find<Control>("panFilterCriteria").Controls.Cast<FilterCriteriaControl>().All(c => c.Locked));
        Assert.Equal(1, applyDisplayedFilter());
    }

    // A criterion on a text column, picked from the values the list holds, is saved as a new
    // filter under the name given; the saved filters setting then holds it, the menu offers it,
    // and it narrows the list to Smith's dictation.
    [Fact]
    public void EnteredCriteriaAreSavedAsANamedFilter()
    {
        loadSettings(false);
        ContextMenuStrip menu = find<ContextMenuStrip>("ctxMenuFilters");
        choose(menu, menu.Items[0].Name); // "New filter"
        Assert.Null(_panel.SelectedFilter);
        ((Button)find<Control>("btnAddCriteria")).PerformClick();
        FilterCriteriaControl added = find<Control>("panFilterCriteria").Controls.Cast<FilterCriteriaControl>().Last();
        added.FilterItem = new GridFilterItem("Author", "Author", FilterOperatorEnum.IsEqualTo, "Smith");

        TestEnvironment.OnDialog<FrmFilterName>(dlg =>
        {
            dlg.Controls.OfType<TextBox>().Single().Text = "Smith's";
            dlg.AcceptButton.PerformClick();
        });
        ((Button)find<Control>("btnSaveFilter")).PerformClick();

        GridFilter saved = UserSettController.I.getFilterList().Filters.Single(f => f.Name == "Smith's");
        Assert.Equal("Smith", saved.FilterItems.Single().Value);
        Assert.Equal(3, UserSettController.I.getFilterList().Filters.Length);
        Assert.Equal(saved.Guid, UserSettController.I.getDefaultFilter().Guid);
        Assert.NotNull(menu.Items[saved.Guid]);
        Assert.Equal("Smith.dss", applyDisplayedFilter() == 1 ? _list.DICTATION.DefaultView[0]["FILENAME"] : null);
    }

    // The filter string: each criterion on an offered column, typed by that column, joined by
    // the filter's operator; a criterion on a column not offered is left out and reported.
    [Fact]
    public void FilterStringIsBuiltFromTheOfferedColumnsCriteria()
    {
        var columns = new GridColumnCollection
        {
            new GridColumn("Author", "Author") { Datatype = enGridColumnDataTypes.String },
            new GridColumn("Priority", "Priority") { Datatype = enGridColumnDataTypes.Int },
        };
        GridFilter filter = GridFilterManager.createGridFilter(FilterLogicalOperatorEnum.OR, new[]
        {
            new GridFilterItem("Author", "Author", FilterOperatorEnum.IsEqualTo, "O'Neil"),
            new GridFilterItem("Priority", "Priority", FilterOperatorEnum.GreateOrEqualThan, "7"),
            new GridFilterItem("Gone", "Gone", FilterOperatorEnum.IsNull, ""),
        }, "f", "g");
        StringCollection unmatched = null;
        string rowFilter = GridFilterStringFactory.createGridFilterString(filter, columns, ref unmatched);
        Assert.Equal("([Author] = 'O''Neil') OR ([Priority] >= 7)", rowFilter);
        Assert.Equal(new[] { "Gone" }, unmatched.Cast<string>());
        FolderDSManager.I.setFileListFilter(filter, rowFilter);
        Assert.Equal(1, _list.DICTATION.DefaultView.Count);
    }
}
