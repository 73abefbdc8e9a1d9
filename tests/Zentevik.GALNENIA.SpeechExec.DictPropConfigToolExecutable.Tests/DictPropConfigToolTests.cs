/*
 * Tests for the dictation property configuration tool give each case a fresh temporary XML file
 * and the tool's key under HKEY_LOCAL_MACHINE. Dispose removes both and puts back the thread's
 * cultures. The manager is built from a flag and the file path. Tests edit its Properties, call
 * saveConfiguration, and build a second manager on the same file to check what was written. Window
 * cases find controls by name and answer message boxes from a WinForms timer. Language cases write
 * the Language value, read it with MainClass.getLanguageCodeFromRegistry and pass it to
 * CultureInfoManager.changeCulture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.Common.Resources;
using Zentevik.GALNENIA.SpeechExec.DictController;
using Zentevik.GALNENIA.SpeechExec.DictationPropertyConfigurationTool;
using Zentevik.GALNENIA.SpeechExec.DictationPropertyConfigurationTool.Helper;
using Zentevik.GALNENIA.SpeechExec.DictPropConfigToolExecutable;
using Zentevik.GALNENIA.SpeechExec.Shared;

public class DictPropConfigToolTests : IDisposable
{
    private const string KEY = @"SOFTWARE\Zentevik Speech\SpeechExec\Dictation Property Configuration";
    /// <summary>
    /// A GUID name gives each test its own file, so cases do not share state. The file is not
    /// created here, so a new manager starts with no properties.
    /// </summary>
    private readonly string _file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");
    /// <summary>
    /// Both cultures are captured at construction so that Dispose can undo any switch made by a
    /// language test.
    /// </summary>
    private readonly CultureInfo _uiCulture = Thread.CurrentThread.CurrentUICulture;
    private readonly CultureInfo _culture = Thread.CurrentThread.CurrentCulture;

    public void Dispose()
    {
        File.Delete(_file);
        // The false argument lets this run even when no test created the key. Deleting under
        // LocalMachine needs write rights to that hive.
        Registry.LocalMachine.DeleteSubKeyTree(KEY, false);
        Thread.CurrentThread.CurrentUICulture = _uiCulture;
        Thread.CurrentThread.CurrentCulture = _culture;
    }

    // Load, add, edit, order, remove, save; a new start reads the saved file back.
    [Fact]
    public void EditedConfigurationIsSavedAndReadBack()
    {
        var manager = new DictationPropertyConfigurationToolManager(false, _file);
        Assert.Empty(manager.Properties);
        var first = manager.addProperty();
        var second = manager.addProperty();
        var third = manager.addProperty();
        // New properties get sequential default identifiers in the order they are added.
        Assert.Equal(new[] { "Property1", "Property2", "Property3" }, manager.Properties.Select(p => p.PropertyIdentifier));

        second.PropertyIdentifier = "Worktype";
        second.Type = enBasicTypes.ENUM;
        second.RequiredByAuthor = true;
        // The read-back expects 3=Letter, 4=Memo and 1=Report. The blank line is dropped and
        // spaces around the equals sign are trimmed. Memo has no number, so it takes the one after
        // the preceding 3.
        second.EnumValues = DictPropHelper.parseEnumValues("3=Letter\r\nMemo\r\n\r\n1 = Report");
        // Moving up by one from index 1 returns the new index 0. The repeated call, already at the
        // top, stays at 0.
        Assert.Equal(0, manager.moveProperty(second, -1));
        Assert.Equal(0, manager.moveProperty(second, -1));
        manager.removeProperty(third);
        // A null result means the save succeeded.
        Assert.Null(manager.saveConfiguration());

        // A second manager on the same file checks what was actually written: the third property
        // is gone and Worktype now comes before Property1.
        var reread = new DictationPropertyConfigurationToolManager(false, _file);
        Assert.Equal(new[] { "Worktype", "Property1" }, reread.Properties.Select(p => p.PropertyIdentifier));
        var worktype = reread.Properties[0];
        Assert.Equal(enBasicTypes.ENUM, worktype.Type);
        // Properties added through the tool read back marked as CustomProperty.
        Assert.True(worktype.RequiredByAuthor && worktype.CustomProperty && !worktype.RequiredByTranscriptionist);
        Assert.Equal(new[] { "3=Letter", "4=Memo", "1=Report" }, worktype.EnumValues.Select(v => v.Value + "=" + v.Identifier));
        // A property left at its defaults reads back as a string type with no enum values.
        Assert.Null(reread.Properties[1].EnumValues);
        Assert.Equal(enBasicTypes.sze_typ_string, reread.Properties[1].Type);
    }

    [Fact]
    public void EmptyOrRepeatedIdentifierIsNotSaved()
    {
        var manager = new DictationPropertyConfigurationToolManager(false, _file);
        manager.addProperty();
        manager.addProperty().PropertyIdentifier = "property1";
        // On failure saveConfiguration returns the offending identifier. The check ignores case,
        // so property1 clashes with the default Property1.
        Assert.Equal("property1", manager.saveConfiguration());
        manager.Properties[1].PropertyIdentifier = "";
        // An empty identifier is returned as the empty string, distinct from the null of success.
        // The file is written in neither case.
        Assert.Equal("", manager.saveConfiguration());
        Assert.False(File.Exists(_file));
    }

    // A directory property is shown with its type (the last of the type list).
    [Fact]
    public void DirectoryPropertyIsShownWithItsType()
    {
        var manager = new DictationPropertyConfigurationToolManager(false, _file);
        manager.addProperty().Type = enBasicTypes.Directory;
        Assert.Null(manager.saveConfiguration());
        using (Form form = new DictationPropertyConfigurationToolManager(false, _file).DictationPropertyConfigurationFrm)
        {
            // The combo box index is compared with the enum's numeric value, so this holds only
            // while the list entries follow the enum order.
            Assert.Equal((int)enBasicTypes.Directory, ((ComboBox)form.Controls.Find("cmbType", true)[0]).SelectedIndex);
        }
    }

    // The user is told that the file could not be read; Save asks before it replaces the file.
    [Fact]
    public void UnreadableFileIsToldAndNotOverwrittenUnasked()
    {
        // The content breaks off inside an attribute, so it cannot be parsed as XML.
        const string content = "<DictationPropertyConfiguration><Property Identifier=";
        File.WriteAllText(_file, content);
        int messages = 0;
        // The timer ticks on the UI thread even while a modal box runs its own loop. Each tick
        // answers No to every open form whose type name contains MessageBox and counts it.
        var answer = new System.Windows.Forms.Timer { Interval = 50 };
        answer.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.GetType().Name.Contains("MessageBox")).ToList()
            .ForEach(f => { messages++; f.DialogResult = DialogResult.No; });
        answer.Start();
        var manager = new DictationPropertyConfigurationToolManager(false, _file);
        using (Form form = manager.DictationPropertyConfigurationFrm)
        {
            form.Show();
            // DoEvents lets the load error message appear and be answered before the count is
            // checked.
            Application.DoEvents();
            Assert.Equal(1, messages);
            Assert.Empty(manager.Properties);
            ((Button)form.Controls.Find("btnSave", true)[0]).PerformClick();
        }
        answer.Dispose();
        // The second message is the question Save asks before it replaces the file. Answering No
        // leaves the broken content as it was.
        Assert.Equal(2, messages);
        Assert.Equal(content, File.ReadAllText(_file));
    }

    // A language that is no culture leaves the default language; the tool starts.
    [Fact]
    public void LanguageThatIsNoCultureKeepsTheDefaultLanguage()
    {
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KEY))
        {
            key.SetValue("Language", "bogus");
        }
        CultureInfoManager.changeCulture(MainClass.getLanguageCodeFromRegistry());
        // The UI culture is still the one captured at construction.
        Assert.Equal(_uiCulture, Thread.CurrentThread.CurrentUICulture);
        using (var form = new DictationPropertyConfigurationToolManager(false, _file).DictationPropertyConfigurationFrm)
        {
            // StartsWith allows further text after the title.
            Assert.StartsWith("Dictation Property Configuration", form.Text);
        }
    }

    // The registry value names the UI language; the window then shows its texts in it.
    [Fact]
    public void ConfiguredLanguageIsUsedByTheWindow()
    {
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KEY))
        {
            key.SetValue("Language", "de-DE");
        }
        string language = MainClass.getLanguageCodeFromRegistry();
        Assert.Equal("de-DE", language);
        CultureInfoManager.changeCulture(language);
        Assert.Equal("de-DE", CultureInfoManager.CurrentSpeechExecCultureInfo.Name);
        using (var form = new DictationPropertyConfigurationToolManager(false, _file).DictationPropertyConfigurationFrm)
        {
            // With de-DE set, the title comes from the German resources.
            Assert.StartsWith("Konfiguration der Diktateigenschaften", form.Text);
        }
    }

    [Fact]
    public void MissingOrUnreadableLanguageGivesEmpty()
    {
        Registry.LocalMachine.DeleteSubKeyTree(KEY, false);
        // Without the key, the code is the empty string, not null.
        Assert.Equal("", MainClass.getLanguageCodeFromRegistry());
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KEY))
        {
            key.SetValue("Language", "");
        }
        Assert.Equal("", MainClass.getLanguageCodeFromRegistry());
        using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KEY))
        {
            // A DWORD value instead of a string also gives the empty string.
            key.SetValue("Language", 7, RegistryValueKind.DWord);
        }
        Assert.Equal("", MainClass.getLanguageCodeFromRegistry());
    }
}
