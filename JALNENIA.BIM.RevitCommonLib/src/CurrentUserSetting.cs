/*
 * Reads boolean user options from a text file in the roaming application data folder, rereading
 * the file on every call, and falls back to a per-key default when the file, the line or a
 * readable value is missing.
 */
using System;
using System.IO;
using System.Linq;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 当前用户的设置：&lt;ApplicationData&gt;/JALNENIA.BIM/UserSetting.txt 中的 key=true|false 行；
    /// 没有的项取默认值(载入自带族为是，其余为否)
    /// </summary>
    public static class CurrentUserSetting
    {
        public static string SettingFile
        {
            get
            {
                return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "JALNENIA.BIM", "UserSetting.txt");
            }
        }

        public static bool GetUserSetting(UserSettingKeys key)
        {
            if (File.Exists(SettingFile))
            {
                // A line matches when the text before its first '=' equals the enum name exactly,
                // case included; with duplicate keys the first line wins.
                var line = File.ReadAllLines(SettingFile).FirstOrDefault(l => l.Split('=')[0].Trim() == key.ToString());
                bool value;
                // The value is everything after the first '=', parsed case-insensitively, so
                // "IsLoadDefaultFam = True" gives true; a value like "yes" falls through to the
                // default.
                if (line != null && bool.TryParse(line.Substring(line.IndexOf('=') + 1).Trim(), out value))
                {
                    return value;
                }
            }

            return key == UserSettingKeys.IsLoadDefaultFam;
        }
    }
}
