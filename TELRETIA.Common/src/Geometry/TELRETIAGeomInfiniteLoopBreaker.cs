/*
 * Caps iterative geometry loops: each StepPlus call increments count and throws
 * ExceptionGeomAnalyzer carrying EGeomResult.InfiniteLoop once count passes max. Example: with max
 * 3, the fourth call throws.
 */
using System;
using TELRETIA.Common.Geometry;

namespace TELRETIA.Common.Geometry
{
    class TELRETIAGeomInfiniteLoopBreaker
    {
        public int max;
        public int count;
        public TELRETIAGeomInfiniteLoopBreaker(int in_max)
        {
            max = in_max;
            count = 0;
        }
        public void StepPlus()
        {
            count++;
            if (count > max)
            {
                throw new ExceptionGeomAnalyzer(EGeomResult.InfiniteLoop);
            }
        }
    }
    class ExceptionGeomAnalyzer : Exception
    {
        public EGeomResult error;
        public ExceptionGeomAnalyzer(EGeomResult in_error)
        {
            error = in_error;
        }
    }
}
