namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Plain holder for one filter entry; all four values are strings taken as read, with no
    /// parsing or checking.
    /// </summary>
    public class Filter
    {
        public string FilterName { get; set; }

        public string FilterAttr { get; set; }

        public string FilterValue { get; set; }

        public string FilterFormula { get; set; }

        public Filter(string name, string attr, string value, string formula)
        {
            this.FilterName = name;
            this.FilterAttr = attr;
            this.FilterValue = value;
            this.FilterFormula = formula;
        }
    }
}
