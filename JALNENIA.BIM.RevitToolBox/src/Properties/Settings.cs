using System.Collections.Specialized;
using System.Configuration;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 用户设置（保存在用户的配置文件中）
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        /// <summary>
        /// 外侧梁宽度列表；未保存过时为空列表
        /// </summary>
        [UserScopedSetting]
        public StringCollection BeamWidth
        {
            get { return List("BeamWidth"); }
            set { this["BeamWidth"] = value; }
        }

        /// <summary>
        /// 柱截面尺寸列表；未保存过时为空列表
        /// </summary>
        [UserScopedSetting]
        public StringCollection ColumnHrozontalVertical
        {
            get { return List("ColumnHrozontalVertical"); }
            set { this["ColumnHrozontalVertical"] = value; }
        }

        /// <summary>
        /// 柱旋转角度列表；未保存过时为空列表
        /// </summary>
        [UserScopedSetting]
        public StringCollection ColumnRotateAngle
        {
            get { return List("ColumnRotateAngle"); }
            set { this["ColumnRotateAngle"] = value; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("外侧梁的宽度（毫米）")]
        public string OutBeamWidthTip
        {
            get { return (string)this["OutBeamWidthTip"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("请输入有效的数值")]
        public string OutBeamWidthIllegalTip
        {
            get { return (string)this["OutBeamWidthIllegalTip"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("依次点选起点和终点插入梁")]
        public string Tip_InsertBeam
        {
            get { return (string)this["Tip_InsertBeam"]; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("框选区域，在区域内的轴线上插入梁")]
        public string Tip_ZoneInsertBeam
        {
            get { return (string)this["Tip_ZoneInsertBeam"]; }
        }

        private StringCollection List(string name)
        {
            if (this[name] == null)
            {
                this[name] = new StringCollection();
            }
            return (StringCollection)this[name];
        }
    }
}
