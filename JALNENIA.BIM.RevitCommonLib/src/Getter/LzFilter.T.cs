using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Autodesk.Revit.DB;
namespace JALNENIA.BIM.RevitCommonLib.Getter
{
    public class LzFilter<T> where T : Element
    {
        Document m_doc;
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public LzFilter(Document doc)
        {
            this.m_doc = doc;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public IEnumerable<T> DoFilter()
        {
            // Deferred; the collector runs again on each enumeration.
            return new FilteredElementCollector(m_doc).OfClass(typeof(T)).Cast<T>();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public IEnumerable<T> DoFilter(ElementFilter eleFilter)
        {
            return new FilteredElementCollector(m_doc).OfClass(typeof(T)).WherePasses(eleFilter).Cast<T>();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public IEnumerable<T> DoFilterNotType(ElementFilter eleFilter)
        {
            // No class filter here, so every non-type element admitted by eleFilter must be a T;
            // otherwise Cast throws InvalidCastException during enumeration.
            return new FilteredElementCollector(m_doc).WherePasses(eleFilter).WhereElementIsNotElementType().Cast<T>();
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public IEnumerable<T> DoFilter(BuiltInCategory category)
        {
            return DoFilter(new ElementCategoryFilter(category));
        }
    }
}
