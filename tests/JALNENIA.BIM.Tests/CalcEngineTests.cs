/*
 * Each test builds an LZCalcEngine from a formula, the result's FieldType and the known fields (as
 * plain names or as LZColumnDefine columns), then feeds values with AddFieldNameAndValue and
 * compares what Evaluate returns. CalcIsOK and ErrorMessage report at construction whether the
 * formula was accepted. Some faults show only at evaluation, as a marker string with ErrorMessage
 * set then. The last test drives the FormformulaTest window and reads its private grid through
 * reflection.
 */
using System.Collections.Generic;
using JALNENIA.BIM.RevitCommonLib;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    /// <summary>The formula engine of the table columns (NCalc with the project's own functions).</summary>
    public class CalcEngineTests
    {
        /// <summary>
        /// Gives each name one column with ColumnName and Caption both set to it, so the
        /// column-list constructor gets the same fields as the string-list one.
        /// </summary>
        static List<LZColumnDefine> Columns(params string[] names) =>
            new List<LZColumnDefine>(System.Array.ConvertAll(names, n => new LZColumnDefine { ColumnName = n, Caption = n }));

        [Fact]
        public void FormulaWithFieldsAndTheOwnFunctionsEvaluates()
        {
            // With 长度=5 and 宽度=3: (5-1)*3/2+0.126 = 6.126, and round(…, 2) gives 6.13.
            var engine = new LZCalcEngine("round((长度-1)*宽度/2+0.126, 2)", FieldType.Number, new List<string> { "长度", "宽度" });
            Assert.True(engine.CalcIsOK, engine.ErrorMessage);
            // The parameter names come back in the order of the field list passed in.
            Assert.Equal(new[] { "长度", "宽度" }, engine.ParameterNameList);
            engine.AddFieldNameAndValue("长度", "5");
            // The padded text " 3 " must still read as 3 for the expected 6.13 to hold.
            engine.AddFieldNameAndValue("宽度", " 3 ");
            // A Number result comes back as a decimal, hence the 6.13m literal.
            Assert.Equal(6.13m, engine.Evaluate());

            // With 面积=12 the condition holds: (12-10)*2/1+12 = 16. The bare and the bracketed
            // field names both resolve, and a Text result is the string "16".
            var choice = new LZCalcEngine("if(面积 > 10, (面积-10)*2/1+[面积], 0)", FieldType.Text, Columns("面积"));
            Assert.True(choice.CalcIsOK, choice.ErrorMessage);
            choice.AddFieldNameAndValue("面积", 12);
            Assert.Equal("16", choice.Evaluate());
        }

        /// <summary>A field whose name holds another's keeps its own name, and a formula need not use every operator.</summary>
        [Fact]
        public void FieldNamedAfterAnotherEvaluatesInAPlainFormula()
        {
            // 长度2 contains 长度, yet 7-5 gives 2, so neither name is read as part of the other.
            var engine = new LZCalcEngine("长度2-长度", FieldType.Number, new List<string> { "长度", "长度2" });
            Assert.True(engine.CalcIsOK, engine.ErrorMessage);
            engine.AddFieldNameAndValue("长度", 5);
            engine.AddFieldNameAndValue("长度2", 7);
            Assert.Equal(2m, engine.Evaluate());
        }

        [Fact]
        public void WrongFormulasReportTheirError()
        {
            // 高度 is not a known field, so construction fails and names it. Evaluate then returns
            // "#NoEnoughParams" even after 长度 has a value.
            var unknown = new LZCalcEngine("(长度-1)*高度/2+[长度]", FieldType.Number, new List<string> { "长度" });
            Assert.False(unknown.CalcIsOK);
            Assert.Contains("高度", unknown.ErrorMessage);
            unknown.AddFieldNameAndValue("长度", 5);
            Assert.Equal("#NoEnoughParams", unknown.Evaluate());

            var syntax = new LZCalcEngine("(长度-1)*/2+[长度]", FieldType.Number, new List<string> { "长度" });
            Assert.False(syntax.CalcIsOK);
            Assert.NotEmpty(syntax.ErrorMessage);

            // max passes construction but fails at evaluation with "#Error" and the function-name
            // message.
            var function = new LZCalcEngine("max((长度-1)*2/1, 长度+1)", FieldType.Number, Columns("长度"));
            Assert.True(function.CalcIsOK);
            function.AddFieldNameAndValue("长度", 4);
            Assert.Equal("#Error", function.Evaluate());
            Assert.Equal("函数名不正确", function.ErrorMessage);

            // if with one argument also passes construction and fails only when evaluated.
            var count = new LZCalcEngine("if((长度-1)*2/1+1 > 0)", FieldType.Number, Columns("长度"));
            count.AddFieldNameAndValue("长度", 4);
            Assert.Equal("#Error", count.Evaluate());
            Assert.Equal("参数个数有误", count.ErrorMessage);
        }

        [Fact]
        public void AutoTestTriesTheFormulaWithValuesOfItsOwn()
        {
            // AutoTest finds values for the fields itself. The unused column 高度 and the
            // one-argument round do not stop it, whichever constructor is used.
            var engine = new LZCalcEngine("round((长度-1)*宽度/2+1)", FieldType.Number, Columns("长度", "宽度", "高度"));
            object result;
            string error;
            Assert.True(engine.AutoTest(out result, out error), error);
            var byNames = new LZCalcEngine("round((长度-1)*宽度/2+1)", FieldType.Number, new List<string> { "长度", "宽度" });
            Assert.True(byNames.AutoTest(out result, out error), error);
        }
        /// <summary>The formula test screen evaluates its formula, rounding each numeric field to the column's decimals, into its grid.</summary>
        [Fact]
        public void FormulaTestScreenShowsTheResultInItsGrid()
        {
            using (var form = new FormformulaTest())
            {
                // 长度 is numeric with PointNumber 2, so 1.236 is taken as 1.24 and [长度]*2 adds 2.48
                // to the 125.48 read back.
                form.CalcFieldsList = new List<LZColumnDefine>
                {
                    new LZColumnDefine { ColumnName = "长度", ColumnDataType = FieldDataType.数字类型, FieldValue = "1.236", PointNumber = 2 },
                    new LZColumnDefine { ColumnName = "名称", FieldValue = "墙" }
                };
                form.CalcFormula = "[长度] * 2 + [value]";
                form.Show();
                form.TestCalcExpress();
                // The grid is the private field lzgrid. The result is cell [0, 0], compared to six
                // decimal places.
                var grid = (LZSourceGrid)form.GetType().GetField("lzgrid", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(form);
                Assert.Equal(125.48, System.Convert.ToDouble(grid[0, 0].Value), 6);
            }
        }
    }
}
