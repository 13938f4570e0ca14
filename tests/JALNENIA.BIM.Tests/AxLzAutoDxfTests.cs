/*
 * Checks that a new AxLzAutoDxf, created but never placed on a form, throws
 * AxHost.InvalidActiveXStateException for a property read, a property write and a method call.
 */
using System.Windows.Forms;
using AxLzAutoDxfLib;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    public class AxLzAutoDxfTests
    {
        [Fact]
        public void WrapperRefusesPropertiesBeforeTheControlIsAttached()
        {
            using (AxLzAutoDxf viewer = new AxLzAutoDxf())
            {
                Assert.Throws<AxHost.InvalidActiveXStateException>(() => viewer.CurrView);
                Assert.Throws<AxHost.InvalidActiveXStateException>(() => viewer.bgColor = System.Drawing.Color.Red);
                Assert.Throws<AxHost.InvalidActiveXStateException>(() => viewer.ZoomAll());
            }
        }
    }
}
