/*
 * Persists control values across sessions in a text file of escaped key=value lines. Update
 * restores a control's saved value the first time it sees that control and saves the current value
 * on every later call. The key is the top-level form's type name plus the control's name path.
 * Each save reads the whole file, merges the new pairs and rewrites it, so keys from other forms
 * are kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 记忆控件的值：保存在用户应用程序数据目录下的设置文件中（每行“键=值”），下次打开窗体时恢复。
    /// </summary>
    public class ControlMemory
    {
        /// <summary>
        /// 设置文件的路径。
        /// </summary>
        public static string FilePath
        {
            get
            {
                // Resolves to JALNENIA.BIM\ControlMemory.txt under the current user's roaming
                // application data folder.
                return Path.Combine(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "JALNENIA.BIM"), "ControlMemory.txt");
            }
        }

        // 本实例已恢复过的控件：第一次Update时恢复，以后的Update保存
        private readonly HashSet<Control> _restored = new HashSet<Control>();

        /// <summary>
        /// 第一次调用时把保存的值恢复到控件上（没有保存值时保存当前值），以后每次调用保存控件的当前值。
        /// </summary>
        public void Update(Control control)
        {
            if (control == null)
                return;
            string key = KeyOf(control);
            // HashSet.Add is true only the first time this instance sees a control, which picks
            // restore over save.
            if (_restored.Add(control))
            {
                string saved = LoadValueByKey(key);
                // With nothing saved, the first call falls through and stores the control's
                // current value instead.
                if (saved != null)
                {
                    SetValue(control, saved);
                    return;
                }
            }
            SaveKeyValue(key, GetValue(control));
        }

        public void SaveKeyValue<T>(string key, T value)
        {
            // A null value is stored as an empty string.
            SaveKeyValue(new Dictionary<string, string> { { key, value == null ? "" : value.ToString() } });
        }

        public void SaveKeyValue(Dictionary<string, string> keyValueMap)
        {
            // Read, merge, rewrite: the latest value given for a key replaces the stored one.
            var all = ReadAll();
            foreach (var kv in keyValueMap)
                all[kv.Key] = kv.Value;
            // Creates the settings folder on first save; CreateDirectory does nothing when it
            // exists.
            Directory.CreateDirectory(Path.GetDirectoryName(FilePath));
            File.WriteAllLines(FilePath, all.Select(kv => Escape(kv.Key) + "=" + Escape(kv.Value)).ToArray());
        }

        /// <summary>
        /// 读取键的值；没有时返回null。
        /// </summary>
        public string LoadValueByKey(string key)
        {
            string value;
            return ReadAll().TryGetValue(key, out value) ? value : null;
        }

        /// <summary>
        /// 读取多个键的值；只返回已保存的键。
        /// </summary>
        public Dictionary<string, string> LoadValueByKey(params string[] keys)
        {
            var all = ReadAll();
            // Distinct keeps repeated keys in the argument from making ToDictionary throw.
            return keys.Where(all.ContainsKey).Distinct().ToDictionary(k => k, k => all[k]);
        }

        /// <summary>
        /// 保存族类型选择控件选中的族和类型。
        /// </summary>
        public void SaveImageTypeLoadControlState(string guid, string famName, string famSymbolName)
        {
            SaveKeyValue(new Dictionary<string, string>
            {
                { "FamilySelected-" + guid, famName },
                { "FamilySymbolSelected-" + guid, famSymbolName }
            });
        }

        // 键：顶层窗体的类型名加控件在窗体中的名字路径
        private static string KeyOf(Control control)
        {
            var names = new List<string>();
            Control c = control;
            // Walks up to the top-level control, collecting names outermost first. For example,
            // txtWidth in group box grp on form App.SettingsForm gives
            // App.SettingsForm.grp.txtWidth.
            for (; c.Parent != null; c = c.Parent)
                names.Insert(0, c.Name);
            names.Insert(0, c.GetType().FullName);
            return string.Join(".", names.ToArray());
        }

        private static string GetValue(Control control)
        {
            if (control is CheckBox) return ((CheckBox)control).Checked.ToString();
            if (control is RadioButton) return ((RadioButton)control).Checked.ToString();
            // Invariant culture keeps numbers such as 12.5 readable under any user locale.
            if (control is NumericUpDown) return ((NumericUpDown)control).Value.ToString(System.Globalization.CultureInfo.InvariantCulture);
            return control.Text;
        }

        private static void SetValue(Control control, string value)
        {
            bool b;
            // Text that does not parse as a bool leaves a CheckBox or RadioButton unchanged.
            if (control is CheckBox && bool.TryParse(value, out b)) ((CheckBox)control).Checked = b;
            else if (control is RadioButton && bool.TryParse(value, out b)) ((RadioButton)control).Checked = b;
            else if (control is NumericUpDown)
            {
                decimal d;
                var num = (NumericUpDown)control;
                // A saved number is clamped into Minimum..Maximum, so setting Value cannot throw.
                // For example, 150 with Maximum 100 becomes 100.
                if (decimal.TryParse(value, System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture, out d))
                    num.Value = Math.Max(num.Minimum, Math.Min(num.Maximum, d));
            }
            else if (control is ComboBox && ((ComboBox)control).DropDownStyle == ComboBoxStyle.DropDownList)
            {
                var cmb = (ComboBox)control;
                // Only a DropDownList combo box selects by exact item text, and unknown text is
                // ignored; other controls get the raw text.
                int index = cmb.FindStringExact(value);
                if (index >= 0) cmb.SelectedIndex = index;
            }
            else control.Text = value;
        }

        private static Dictionary<string, string> ReadAll()
        {
            var all = new Dictionary<string, string>();
            if (!File.Exists(FilePath))
                return all;
            foreach (var line in File.ReadAllLines(FilePath))
            {
                int i = line.IndexOf('=');
                // Splits on the first '='. Escape turns '=' inside keys and values into \e, so
                // this one is the separator. Lines without '=', or starting with it, are skipped.
                if (i > 0)
                    all[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
            }
            return all;
        }

        private static string Escape(string s)
        {
            // Backslash is escaped first so the backslashes added by later replacements are not
            // doubled. For example, a=b\c becomes a\eb\\c.
            return (s ?? "").Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n").Replace("=", "\\e");
        }

        private static string Unescape(string s)
        {
            var sb = new System.Text.StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                // A lone trailing backslash is kept. An unknown escape keeps the next character,
                // so \\ yields a single backslash.
                if (s[i] == '\\' && i + 1 < s.Length)
                {
                    char c = s[++i];
                    sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'e' ? '=' : c);
                }
                else sb.Append(s[i]);
            }
            return sb.ToString();
        }
    }
}
