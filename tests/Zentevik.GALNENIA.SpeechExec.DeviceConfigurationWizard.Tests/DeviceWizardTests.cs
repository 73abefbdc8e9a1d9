/*
 * Tests the device configuration wizard against devices added to the ConnectedDevices list, which
 * is cleared before and after each test. The wizard classes read the connected devices from this
 * list and write settings back to the Device objects, so the tests assert on ButtonEvents,
 * Settings and UploadCount. Calls that open modal Windows Forms dialogs run inside Drive, whose
 * timer closes message boxes and clicks Next on the wizard until it closes. Parallelization is off
 * because the device list and the open forms are shared by the whole process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SpeechMikeDevice;
using Xunit;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Exceptions;
using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard.Tests
{
    public class DeviceWizardTests : IDisposable
    {
        /// <summary>
        /// Cleared again in Dispose, so a test that fails midway leaves no devices behind for the
        /// next one.
        /// </summary>
        public DeviceWizardTests() { ConnectedDevices.DisconnectAll(); }

        public void Dispose() { ConnectedDevices.DisconnectAll(); }

        static Device Connect(int lfh, bool wireless = false, bool foot = false)
        {
            // Every device gets the same firmware fields and serial SN1; DeviceInfoText shows
            // which of these fields each model displays.
            return ConnectedDevices.Connect(new Device { LFHNumber = lfh, Wireless = wireless, FootControl = foot, FirmwareVersion = 0x0123, FirmwareVersionMajor = 2, FirmwareVersionMinor = 5, SerialNumber = "SN1" });
        }

        static T Field<T>(object o, string name)
        {
            // Reads a private instance field by reflection and casts it to T; a wrong name fails
            // with an exception.
            return (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        static List<string> PageTitles(IWizardControl wizard)
        {
            // Begins with the first page title and calls ShowNextPage until IsLastPage, so the
            // list holds every title in order, including the last one.
            var titles = new List<string> { wizard.FirstPage };
            while (!wizard.IsLastPage)
                titles.Add(wizard.ShowNextPage());
            return titles;
        }

        // Runs the action while a timer drives open dialogs like a user: any message box is
        // closed, and the wizard gets the given page action and then Next until it closes.
        static T Drive<T>(Func<T> action, Action<SpeechMikeWizard> onPage = null)
        {
            // A Windows Forms timer ticks on the UI message loop, which keeps running while the
            // action shows a modal dialog.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Copied to a list because closing a form changes Application.OpenForms while it
                // is being iterated.
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    if (!(form is FrmDialogWizard))
                    {
                        // Closes one non-wizard form per tick and returns, leaving the wizard for
                        // a later tick.
                        form.Close();
                        return;
                    }
                }
                var wiz = Application.OpenForms.OfType<FrmDialogWizard>().FirstOrDefault();
                if (wiz == null) return;
                // The current page is the first control in the panel's client area; any other page
                // type gives null and gets no page action.
                var page = Field<Infragistics.Win.Misc.UltraPanel>(wiz, "panWizardControl").ClientArea.Controls[0] as SpeechMikeWizard;
                // The page action runs on every tick while such a page is shown, before each Next.
                if (page != null && onPage != null) onPage(page);
                // Clicked from the message loop, not inside Tick, so that the timer keeps
                // ticking while the click shows a message box.
                wiz.BeginInvoke((Action)Field<Button>(wiz, "btnNext").PerformClick);
            };
            timer.Start();
            // The timer is disposed even if the action throws, so it cannot act on forms of later
            // tests.
            try { return action(); }
            finally { timer.Dispose(); }
        }

        [Fact]
        public void WizardPagesFollowDeviceCapabilities()
        {
            Connect(3600); // Premium with barcode reader
            var wizard = new SpeechMikeWizard();
            // LoadWizard picks the pages from the connected device's capabilities, and the list of
            // titles shows which pages it chose.
            Assert.True(wizard.LoadWizard());
            Assert.Equal(new[] { "SpeechMike Premium Barcode 3600", "Trackball and function keys", "Mouse and device", "Barcode scanner", "Complete" }, PageTitles(wizard));

            ConnectedDevices.DisconnectAll();
            Connect(4000, wireless: true); // Premium Air: air page, no barcode page
            wizard = new SpeechMikeWizard();
            Assert.True(wizard.LoadWizard());
            Assert.Equal(new[] { "SpeechMike Premium Air 4000", "Trackball and function keys", "Mouse and device", "Wireless connection", "Complete" }, PageTitles(wizard));

            // A foot control with a custom pedal mapping must have a layout chosen on the next page.
            Connect(2330, foot: true);
            var foot = new FootControlWizard();
            Assert.True(foot.LoadWizard());
            Assert.Equal(enFootControlPedalStyle.kCustom, foot.PedalStyle);
            Assert.True(foot.IsMandatorySelectionPage);
        }

        [Fact]
        public void ShowWizardUploadsTheChosenSettingsAndReportsSuccess()
        {
            Device mike = Connect(3500);
            // The two mouse buttons are swapped and the trackball speed changed; choosing
            // right-handed on the page restores the two buttons, while the speed stays at 3.
            mike.ButtonEvents["ButtonMouseLeft"] = "MouseRight";
            mike.ButtonEvents["ButtonMouseRight"] = "MouseLeft";
            mike.Settings["TrackballSpeed"] = 3;

            enDevConfWizResult result = Drive(() => new DCWizard().ShowWizard(null, SpeechMikeDeviceType.Undefined),
                page => Field<RadioButton>(page, "rbRightHanded").Checked = true);

            Assert.Equal(enDevConfWizResult.Success, result);
            Assert.Equal("MouseLeft", mike.ButtonEvents["ButtonMouseLeft"]);
            Assert.Equal("MouseRight", mike.ButtonEvents["ButtonMouseRight"]);
            Assert.Equal(3, mike.Settings["TrackballSpeed"]);
            // At least one upload to the device took place.
            Assert.True(mike.UploadCount > 0);
        }

        [Fact]
        public void ShowWizardWithoutDeviceIsCancelled()
        {
            // With no device connected, the wizard ends as Cancelled; Drive closes any message box
            // shown meanwhile.
            Assert.Equal(enDevConfWizResult.Cancelled, Drive(() => new DCWizard().ShowWizard(null, SpeechMikeDeviceType.Undefined)));
        }

        [Fact]
        public void ResetDeviceWritesTheFactoryConfigurationOfTheModel()
        {
            Device mike = Connect(3000, wireless: true); // Air Pro
            mike.Settings["TrackballSpeed"] = 3;
            mike.Settings["SleepModeTime"] = 5;
            mike.ButtonEvents["ButtonPointer"] = "MouseRight";

            // This reset runs without Drive.
            Assert.Equal(enDevConfWizResult.Success, new DCWizard().ResetDevice());

            // The changed values come back to those expected for this model, and SwitchOffTime and
            // LowPowerMode, which the test never touched, are written too.
            Assert.Equal(1, mike.Settings["TrackballSpeed"]);
            Assert.Equal(240, mike.Settings["SleepModeTime"]);
            Assert.Equal(120, mike.Settings["SwitchOffTime"]);
            Assert.Equal(0, mike.Settings["LowPowerMode"]); // standard power mode
            Assert.Equal("MouseLeft", mike.ButtonEvents["ButtonPointer"]);
            Assert.Equal(3, DCWizard.DeviceConfiguration.Device.FindByLFH(3000).GetButtonConfigurationRows().Length);

            // A model the wizard does not know cannot be reset.
            ConnectedDevices.DisconnectAll();
            Connect(9999);
            // Run inside Drive so that any dialog the reset opens is closed.
            Assert.Equal(enDevConfWizResult.UnknownLFHNumber, Drive(() => new DCWizard().ResetDevice()));
        }

        [Fact]
        public void DeviceInfoText()
        {
            Connect(3500);
            DeviceInfo info;
            // Here the name ends in an LFH suffix, the firmware shows FirmwareVersion as 01.23,
            // and the serial is shown as it is.
            Assert.Equal(enDevConfWizResult.Success, new DCWizard().GetDeviceInfo(out info));
            Assert.Equal("SpeechMike Premium 3500 (LFH3500)", info.DeviceName);
            Assert.Equal("01.23", info.FirmwareVersion);
            Assert.Equal("SN1", info.SerialNumber);

            ConnectedDevices.DisconnectAll();
            Connect(4010, wireless: true).SerialNumberEncrypted = true;
            new DCWizard().GetDeviceInfo(out info);
            // The second model shows an SMP suffix, the firmware as major.minor, 2.5, and an
            // encrypted serial as "(encrypted)".
            Assert.Equal("SpeechMike Premium Air 4010 (SMP4010)", info.DeviceName);
            Assert.Equal("2.5", info.FirmwareVersion);
            Assert.Equal("(encrypted)", info.SerialNumber);
        }

        [Fact]
        public void FootControlPedalStyleAndItsErrors()
        {
            Device foot = Connect(6212, foot: true);
            foot.ButtonEvents["PedalLeft"] = "Play";
            foot.ButtonEvents["PedalMiddle"] = "FastRewind";
            foot.ButtonEvents["PedalRight"] = "FastForward";
            // Play, FastRewind and FastForward on the left, middle and right pedals give
            // kVariant3.
            Assert.Equal(enFootControlPedalStyle.kVariant3, new DCWizard().GetFootControlPedalStyle());

            Connect(2310, foot: true);
            // A second foot control makes the call throw a plain Exception.
            Assert.Throws<Exception>(() => new DCWizard().GetFootControlPedalStyle()); // two foot controls

            ConnectedDevices.Disconnect(foot);
            // The remaining foot control has no pedal events set, which gives
            // PedalSettingsNotAvailableException.
            Assert.Throws<PedalSettingsNotAvailableException>(() => new DCWizard().GetFootControlPedalStyle());
        }

        [Fact]
        public void DeviceCountRules()
        {
            Assert.Equal(enDevConfWizResult.NoDeviceConnected, DCWizard.CheckNumberOfDevices(false, SpeechMikeDeviceType.None));
            Connect(3500);
            Connect(2330, foot: true);
            // One device plus a foot control is Success, whether the foot control type is asked
            // for or not; a further wireless device gives TooManyDevicesConnected.
            Assert.Equal(enDevConfWizResult.Success, DCWizard.CheckNumberOfDevices(false, SpeechMikeDeviceType.None));
            Assert.Equal(enDevConfWizResult.Success, DCWizard.CheckNumberOfDevices(false, SpeechMikeDeviceType.FootControl));
            Connect(3010, wireless: true);
            Assert.Equal(enDevConfWizResult.TooManyDevicesConnected, DCWizard.CheckNumberOfDevices(false, SpeechMikeDeviceType.None));
            // With the prompt, Cancel on the retry box gives up.
            Assert.Equal(enDevConfWizResult.Cancelled, Drive(() => DCWizard.CheckNumberOfDevices(true, SpeechMikeDeviceType.None)));
        }
    }
}
