/*
 * Observable list of RfaParam rows. The five-argument constructor adds one new RfaParam whose
 * properties all stay null.
 */
using System.Collections.ObjectModel;

namespace JALNENIA.BIM.RevitToolBox
{
    public class RfaParamCollection : ObservableCollection<RfaParam>
    {
        public RfaParamCollection() { }
        public RfaParamCollection(string group, string name, string value, string type, string formulor)
        {
            RfaParam param = new RfaParam();

            this.Add(param);
        }


    }
}
