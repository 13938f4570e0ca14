/*
 * Holds one schedulable parameter as a plain data record; ScheduleManage fills these, and ToString
 * gives FieldId so list and tree controls show the parameter name.
 */
namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// 可列入表格的一个参数：所属类别、名称、实例或类型参数、是否数值。
    /// </summary>
    public class RevitParamComponent
    {
        public string FieldId { get; set; }     //参数标识，即参数名
        public int CatId { get; set; }          //所属类别的 ID
        public string Name { get; set; }
        public bool IsType { get; set; }
        public bool IsNumber { get; set; }
        public int ParameterId { get; set; }    //内置参数的 ID，其他参数为 -1

        public override string ToString()
        {
            return FieldId;
        }
    }
}
