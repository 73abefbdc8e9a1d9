/*
 * Holds the device configuration for each model in three tables keyed by the LFH number. Each
 * model has one Device row, and its button mapping rows and settings rows hang from that row as
 * children. The constructor builds the tables and their columns, then links the children to Device
 * through two named relations, which the typed rows use to reach their children. Every column is
 * mapped as an XML attribute, so DataSet XML reading and writing turns each row into one element
 * that carries its values as attributes.
 */
using System;
using System.Data;
using Zentevik.GALNENIA.SpeechExec.Internal;

namespace Zentevik.GALNENIA.SpeechExec.DeviceConfigurationWizard
{
    /// <summary>
    /// Typed DataSet of the factory configuration per device model (DeviceConfiguration.config):
    /// a Device row per LFH number with its button mappings and its device settings. Every
    /// column is an XML attribute, so each row is one element.
    /// </summary>
    public class DeviceConfigDS : DataSet
    {
        public DeviceConfigDS()
        {
            DataSetName = "DeviceConfigDS";
            Device = new DeviceDataTable();
            ButtonConfiguration = new ButtonConfigurationDataTable();
            DeviceConfiguration = new DeviceConfigurationDataTable();
            // The tables must belong to this DataSet before the relations are added, because
            // Relations.Add rejects columns from tables outside it.
            Tables.Add(Device);
            Tables.Add(ButtonConfiguration);
            Tables.Add(DeviceConfiguration);
            // This Relations.Add overload also creates constraints: a unique constraint on
            // Device.LFH and a foreign key on the child LFH. While constraints are enforced, a
            // child row whose LFH has no Device row is rejected.
            Relations.Add("Device_ButtonConfiguration", Device.Columns["LFH"], ButtonConfiguration.Columns["LFH"]);
            Relations.Add("Device_DeviceConfiguration", Device.Columns["LFH"], DeviceConfiguration.Columns["LFH"]);
        }

        public DeviceDataTable Device { get; private set; }

        public ButtonConfigurationDataTable ButtonConfiguration { get; private set; }

        public DeviceConfigurationDataTable DeviceConfiguration { get; private set; }

        /// <summary>
        /// Adds one column of the given type per name, each written to and read from XML as an
        /// attribute of the row's element rather than as a child element.
        /// </summary>
        private static void AddColumns(DataTable table, Type type, params string[] names)
        {
            foreach (string name in names)
            {
                table.Columns.Add(name, type).ColumnMapping = MappingType.Attribute;
            }
        }

        public class DeviceDataTable : TypedDataTable<DeviceRow>
        {
            /// <summary>
            /// The lambda builds a DeviceRow from a DataRowBuilder for the base table; the casts in
            /// FindByLFH and GetButtonConfigurationRows rely on the rows being of these typed
            /// classes.
            /// </summary>
            public DeviceDataTable() : base("Device", builder => new DeviceRow(builder))
            {
                AddColumns(this, typeof(int), "LFH");
                // LFH is the key, so Rows.Find searches by it and a second Device row with the
                // same LFH is rejected.
                PrimaryKey = new[] { Columns["LFH"] };
            }

            public DeviceRow FindByLFH(int LFH)
            {
                // Returns null when no row has that LFH, and the cast passes the null through.
                return (DeviceRow)Rows.Find(LFH);
            }
        }

        public class DeviceRow : DataRow
        {
            internal DeviceRow(DataRowBuilder builder) : base(builder) { }

            /// <summary>
            /// Each typed getter casts the stored value, so a column left as DBNull, such as an
            /// attribute missing from the element, makes the cast throw InvalidCastException.
            /// </summary>
            public int LFH { get { return (int)this["LFH"]; } }

            public ButtonConfigurationRow[] GetButtonConfigurationRows()
            {
                // Children are found through the relation added in the constructor, matched by
                // equal LFH values; no children gives an empty array.
                return Array.ConvertAll(GetChildRows("Device_ButtonConfiguration"), r => (ButtonConfigurationRow)r);
            }

            public DeviceConfigurationRow[] GetDeviceConfigurationRows()
            {
                return Array.ConvertAll(GetChildRows("Device_DeviceConfiguration"), r => (DeviceConfigurationRow)r);
            }
        }

        public class ButtonConfigurationDataTable : TypedDataTable<ButtonConfigurationRow>
        {
            public ButtonConfigurationDataTable() : base("ButtonConfiguration", builder => new ButtonConfigurationRow(builder))
            {
                // This table sets no key, so one model can have any number of button rows,
                // duplicates included.
                AddColumns(this, typeof(int), "LFH");
                AddColumns(this, typeof(string), "ButtonId", "EventId");
                AddColumns(this, typeof(bool), "MapBarcode");
            }
        }

        public class ButtonConfigurationRow : DataRow
        {
            internal ButtonConfigurationRow(DataRowBuilder builder) : base(builder) { }

            public string ButtonId { get { return (string)this["ButtonId"]; } }
            public string EventId { get { return (string)this["EventId"]; } }
            public bool MapBarcode { get { return (bool)this["MapBarcode"]; } }
        }

        public class DeviceConfigurationDataTable : TypedDataTable<DeviceConfigurationRow>
        {
            public DeviceConfigurationDataTable() : base("DeviceConfiguration", builder => new DeviceConfigurationRow(builder))
            {
                // This table has no key either, so several settings rows may share one LFH, and
                // GetDeviceConfigurationRows returns all of them.
                AddColumns(this, typeof(int), "LFH", "TrackballSpeed", "PickAndDropDelay", "SleepModeTime", "PowerOffTime",
                    "OORDisconnectTimeoutSec", "MicrophoneMotionControl");
                AddColumns(this, typeof(bool), "EnableScrollWheel", "EnableScrollWheelVolumeControl", "EnableTrackball",
                    "EnableButtonClickSuppression", "StandardPowerMode", "LockDeviceSettings", "BarcodeScanModeHIDEvent",
                    "EnableDynamicCursor", "EnableHapticalWarning", "EnableAcousticWarning");
            }
        }

        public class DeviceConfigurationRow : DataRow
        {
            internal DeviceConfigurationRow(DataRowBuilder builder) : base(builder) { }

            public bool EnableScrollWheel { get { return (bool)this["EnableScrollWheel"]; } }
            public bool EnableScrollWheelVolumeControl { get { return (bool)this["EnableScrollWheelVolumeControl"]; } }
            public bool EnableTrackball { get { return (bool)this["EnableTrackball"]; } }
            public bool EnableButtonClickSuppression { get { return (bool)this["EnableButtonClickSuppression"]; } }
            public bool StandardPowerMode { get { return (bool)this["StandardPowerMode"]; } }
            public bool LockDeviceSettings { get { return (bool)this["LockDeviceSettings"]; } }
            public bool BarcodeScanModeHIDEvent { get { return (bool)this["BarcodeScanModeHIDEvent"]; } }
            public bool EnableDynamicCursor { get { return (bool)this["EnableDynamicCursor"]; } }
            public bool EnableHapticalWarning { get { return (bool)this["EnableHapticalWarning"]; } }
            public bool EnableAcousticWarning { get { return (bool)this["EnableAcousticWarning"]; } }
            public int TrackballSpeed { get { return (int)this["TrackballSpeed"]; } }
            public int PickAndDropDelay { get { return (int)this["PickAndDropDelay"]; } }
            public int SleepModeTime { get { return (int)this["SleepModeTime"]; } }
            public int PowerOffTime { get { return (int)this["PowerOffTime"]; } }
            public int OORDisconnectTimeoutSec { get { return (int)this["OORDisconnectTimeoutSec"]; } }
            public int MicrophoneMotionControl { get { return (int)this["MicrophoneMotionControl"]; } }
        }
    }
}
