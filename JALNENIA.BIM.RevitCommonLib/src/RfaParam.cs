namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 族文件参数
    /// </summary>
    public class RfaParam
    {
        /// <summary>
        /// 参数组名
        /// </summary>
        private string group;
        /// <summary>
        /// 参数名称
        /// </summary>
        private string name;
        /// <summary>
        /// 值
        /// </summary>
        private string value;
        /// <summary>
        /// 类型
        /// </summary>
        private string type;
        /// <summary>
        /// 公式
        /// </summary>
        private string formulor;

        /// <summary>
        /// 获取或设置参数的组名
        /// </summary>
        public string Group
        {
            get
            {
                return group;
            }

            set
            {
                group = value;
            }
        }

        /// <summary>
        /// 获取或设置族参数的名称
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }

        /// <summary>
        /// 获取或设置族参数的值
        /// </summary>
        public string Value
        {
            get
            {
                // May be null when the parameter holds no readable value, such as an ElementId
                // that names no element.
                return this.value;
            }

            set
            {
                this.value = value;
            }
        }

        /// <summary>
        /// 获取或设置族参数的类型
        /// </summary>
        public string Type
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
            }
        }

        /// <summary>
        /// 获取或设置参数的公式
        /// </summary>
        public string Formulor
        {
            get
            {
                return formulor;
            }

            set
            {
                formulor = value;
            }
        }

        /// <summary>
        /// Plain data holder with no change notification; ParameterWindow fills the rows once for a
        /// read-only grid, so later changes to a row would not reach the grid.
        /// </summary>
        public RfaParam()
        {

        }
    }
}
