namespace JALNENIA.BIM.RevitCommonLib
{
    using System.Collections.ObjectModel;

    /// <summary>
    /// 参数集合
    /// </summary>
    public class RfaParamCollection : System.Collections.ObjectModel.ObservableCollection<RfaParam>
    {
        /// <summary>
        /// 初始化类 RfaParamCollection的实例
        /// </summary>
        public RfaParamCollection() { }

        /// <summary>
        /// 初始化类RfaParamCollection的新实例，并加入一个参数
        /// </summary>
        /// <param name="group">组名</param>
        /// <param name="name">参数名</param>
        /// <param name="value">值</param>
        /// <param name="type">类型</param>
        /// <param name="formulor">公式</param>
        public RfaParamCollection(string group, string name, string value, string type, string formulor)
        {
            // The collection starts with exactly one parameter built from the five strings; more
            // are added with the usual collection methods.
            this.Add(new RfaParam()
            {
                Group = group,
                Name = name,
                Value = value,
                Type = type,
                Formulor = formulor,
            });
        }
    }
}
