namespace JALNENIA.BIM.RevitToolBox
{
    using Autodesk.Revit.DB;

    /// <summary>
    /// 标高封装类
    /// </summary>
    public class LzLevel
    {
        /// <summary>
        /// 标高
        /// </summary>
        private Level m_level;

        /// <summary>
        /// 预览名
        /// </summary>
        private string m_previewName;

        /// <summary>
        /// 名称
        /// </summary>
        private string m_name;

        /// <summary>
        /// 标高值
        /// </summary>
        private double m_value;

        /// <summary>
        /// Initializes a new instance of the <see cref="LzLevel"/> class.
        /// </summary>
        public LzLevel()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LzLevel"/> class.
        /// </summary>
        /// <param name="level">标高</param>
        public LzLevel(Level level)
        {
            // A null level is allowed; name, preview name and value then keep their defaults.
            this.m_level = level;
            if (level != null)
            {
                this.m_name = level.Name;
                this.m_previewName = level.Name;
                // Elevation is read once here and is not refreshed if the level moves later.
                this.m_value = level.Elevation;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LzLevel"/> class.
        /// </summary>
        /// <param name="value">标高值</param>
        /// <param name="name">名称</param>
        public LzLevel(double value, string name)
        {
            // This overload has no Level, so ReNameLevel does nothing for it and only
            // ReNameLzLevel applies.
            this.m_value = value;
            this.m_name = name;
            this.m_previewName = name;
        }

        /// <summary>
        /// 获取设置预览名
        /// </summary>
        public string PreviewName
        {
            get
            {
                return this.m_previewName;
            }

            set
            {
                this.m_previewName = value;
            }
        }

        /// <summary>
        /// 获取设置名称
        /// </summary>
        public string Name
        {
            get
            {
                return this.m_name;
            }

            set
            {
                this.m_name = value;
            }
        }

        /// <summary>
        /// 获取设置标高值
        /// </summary>
        public double Value
        {
            get
            {
                return this.m_value;
            }

            set
            {
                this.m_value = value;
            }
        }

        /// <summary>
        /// 获取标高
        /// </summary>
        public Level Level
        {
            get
            {
                return this.m_level;
            }
        }

        /// <summary>
        /// 按预览名重命名标高
        /// </summary>
        public void ReNameLevel()
        {
            // A null or empty preview name leaves both the model level and the cached name
            // unchanged.
            if (this.m_level != null && !string.IsNullOrEmpty(this.m_previewName))
            {
                // Setting Level.Name changes the model, so this must run inside an open
                // transaction; the model can reject a duplicate name by throwing.
                this.m_level.Name = this.m_previewName;
                // The cached name is updated only after the model rename succeeds.
                this.m_name = this.m_previewName;
            }
        }

        /// <summary>
        /// 按预览名重命名封装的名称
        /// </summary>
        public void ReNameLzLevel()
        {
            // Updates only the wrapper's name and leaves the model level untouched.
            if (!string.IsNullOrEmpty(this.m_previewName))
            {
                this.m_name = this.m_previewName;
            }
        }
    }
}
