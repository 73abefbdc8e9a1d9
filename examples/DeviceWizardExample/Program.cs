/*
 * Connects devices built in code through ConnectedDevices and calls the configuration wizard
 * against them, printing a device's settings and button events after each step so each call's
 * effect on the same Device object can be seen. The job argument picks the steps: all runs the
 * wizard, the reset and the info in that order, while foot runs only the foot control wizard.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using SpeechMikeDevice;
using Zentevik.GALNENIA.SpeechExec.AudioManager.Enums;
using Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard;

namespace DeviceWizardExample
{
    /// <summary>
    /// Connects a stand-in SpeechMike (model given by LFH number, default 3500) and a stand-in foot
    /// control, then runs the configuration wizard and upload, the factory reset and the device
    /// info, pedal style and device count. Usage: DeviceWizardExample.exe [wizard|foot|reset|info|all] [LFH]
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms dialogs such as the wizard need a single-threaded apartment.
        /// </summary>
        [STAThread]
        static int Main(string[] args)
        {
            string job = args.Length > 0 ? args[0] : "all";
            // A second argument that is not a number makes int.Parse throw before anything is
            // connected.
            int lfh = args.Length > 1 ? int.Parse(args[1]) : 3500;
            Application.EnableVisualStyles();

            // Wireless only for LFH 3000 to 3099 and 4000 to 4099, since && binds tighter than ||:
            // the default 3500 is wired, 3050 wireless.
            Device mike = ConnectedDevices.Connect(new Device
            {
                LFHNumber = lfh, FirmwareVersion = 0x0123, FirmwareVersionMajor = 2, FirmwareVersionMinor = 5,
                SerialNumber = "SN-" + lfh + "-0001", Wireless = lfh >= 3000 && lfh < 3100 || lfh >= 4000 && lfh < 4100
            });
            // Trackball settings and swapped mouse buttons are set before any job, so later prints
            // can be compared with these values.
            mike.Settings["Trackball"] = 1;
            mike.Settings["TrackballSpeed"] = 3;
            mike.ButtonEvents["ButtonMouseLeft"] = "MouseRight";
            mike.ButtonEvents["ButtonMouseRight"] = "MouseLeft";
            Print("Connected", mike);

            DCWizard wizard = new DCWizard();
            if (job == "wizard" || job == "all")
            {
                enDevConfWizResult result = wizard.ShowWizard(null, SpeechMikeDeviceType.Undefined);
                Console.WriteLine("D1 ShowWizard: " + result);
                Print("After wizard", mike);
            }
            // Not part of all: the foot control wizard runs only when foot is asked for.
            if (job == "foot")
            {
                Device foot = ConnectedDevices.Connect(new Device { LFHNumber = 2330, FootControl = true, FirmwareVersion = 0x0110, SerialNumber = "FC-2330-0001" });
                // Host callbacks for the wizard: hands-free mode is reported off, switching it
                // always reports success, and re-initialising audio only prints.
                wizard.GetHandsFreeMode += () => false;
                wizard.SetHandsFreeMode += on => { Console.WriteLine("   host: hands-free mode " + on); return true; };
                wizard.ReInitializeAudioControl += () => Console.WriteLine("   host: audio control re-initialised");
                Console.WriteLine("D1 ShowWizard (foot control): " + wizard.ShowWizard(null, SpeechMikeDeviceType.FootControl));
                Print("Foot control after wizard", foot);
            }
            if (job == "reset" || job == "all")
            {
                Console.WriteLine("D2 ResetDevice: " + wizard.ResetDevice());
                Print("After reset", mike);
            }
            if (job == "info" || job == "all")
            {
                DeviceInfo info;
                Console.WriteLine("D3 GetDeviceInfo: " + wizard.GetDeviceInfo(out info));
                Console.WriteLine("   name=" + info.DeviceName + " firmware=" + info.FirmwareVersion + " serial=" + info.SerialNumber);
                // In this branch the program has connected no foot control yet when hand
                // microphones are counted; one is connected and its pedals mapped before foot
                // controls are counted and the pedal style is read.
                Console.WriteLine("   hand microphones counted: " + DCWizard.CheckNumberOfDevices(false, SpeechMikeDeviceType.None));
                Device foot = ConnectedDevices.Connect(new Device { LFHNumber = 2330, FootControl = true, FirmwareVersion = 0x0110, SerialNumber = "FC-2330-0001" });
                foot.ButtonEvents["PedalLeft"] = "FastRewind";
                foot.ButtonEvents["PedalMiddle"] = "Play";
                foot.ButtonEvents["PedalRight"] = "FastForward";
                Console.WriteLine("   foot controls counted: " + DCWizard.CheckNumberOfDevices(false, SpeechMikeDeviceType.FootControl));
                Console.WriteLine("   foot control pedal style: " + wizard.GetFootControlPedalStyle());
            }
            return 0;
        }

        static void Print(string title, Device device)
        {
            Console.WriteLine(title + ": LFH" + device.LFHNumber + " uploads=" + device.UploadCount);
            // Keys are sorted so the output does not depend on dictionary order.
            Console.WriteLine("   settings: " + string.Join(", ", device.Settings.OrderBy(s => s.Key).Select(s => s.Key + "=" + s.Value)));
            Console.WriteLine("   buttons:  " + string.Join(", ", device.ButtonEvents.OrderBy(s => s.Key).Select(s => s.Key + "=" + s.Value)));
        }
    }
}
