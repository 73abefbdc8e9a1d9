using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;

namespace SpExec.WebDrive.Client.Activation.ClientSettings
{
    /// <summary>
    /// Typed access to the named values of APPSETTINGS. Values are stored as invariant-culture
    /// text; a dictionary is stored as "key=value" pairs separated by ';'.
    /// </summary>
    public static class AppSettingsExtensions
    {
        /// <summary>The stored value, or <paramref name="defaultValue"/> when none is stored.</summary>
        public static T GetSettingValue<T>(this DSAPPSETTINGS.APPSETTINGSDataTable table, string name, T defaultValue)
        {
            DSAPPSETTINGS.APPSETTINGSRow row = table.FindByNAME(name);
            if (row == null || row.VALUE == null)
            {
                return defaultValue;
            }
            return (T)TypeDescriptor.GetConverter(typeof(T)).ConvertFromInvariantString(row.VALUE);
        }

        /// <summary>The stored text, or an empty string when none is stored.</summary>
        public static string GetSettingValue(this DSAPPSETTINGS.APPSETTINGSDataTable table, string name)
        {
            return table.GetSettingValue(name, string.Empty);
        }

        public static void SetSettingValue<T>(this DSAPPSETTINGS.APPSETTINGSDataTable table, string name, T value)
        {
            string text = TypeDescriptor.GetConverter(typeof(T)).ConvertToInvariantString(value);
            DSAPPSETTINGS.APPSETTINGSRow row = table.FindByNAME(name);
            if (row == null)
            {
                table.Rows.Add(name, text);
            }
            else
            {
                row.VALUE = text;
            }
        }

        /// <summary>The stored subscription id to folder id pairs, or null when none are stored.</summary>
        public static Dictionary<int, Guid> GetSettingDictionary(this DSAPPSETTINGS.APPSETTINGSDataTable table, string name)
        {
            string text = table.GetSettingValue<string>(name, null);
            if (text == null)
            {
                return null;
            }
            return text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)
                .Select(pair => pair.Split('='))
                .ToDictionary(pair => int.Parse(pair[0], CultureInfo.InvariantCulture), pair => Guid.Parse(pair[1]));
        }

        /// <summary>Stores the single pair <paramref name="key"/>, <paramref name="value"/> under <paramref name="name"/>.</summary>
        public static void SetSettingDictionary(this DSAPPSETTINGS.APPSETTINGSDataTable table, string name, int key, Guid value)
        {
            table.SetSettingValue(name, key.ToString(CultureInfo.InvariantCulture) + "=" + value.ToString());
        }
    }
}
