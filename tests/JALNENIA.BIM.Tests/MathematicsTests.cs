/*
 * Checks the unit conversion, expression calculator and rounding routines against fixed inputs.
 * The tests cover formatting lengths as decimal, feet-and-inches or inch text, parsing that text
 * back, evaluating arithmetic expressions, a GCD that must end for a negative argument, and
 * snapping to a multiple. Each test calls the static routines directly with "." as the decimal
 * separator and shares no state.
 */
using System.Threading.Tasks;
using TELRETIA.Mathematics;
using TELRETIA.Mathematics.TELRETIACalculator;
using TELRETIA.Mathematics.TELRETIAFormat;
using Xunit;

namespace JALNENIA.BIM.Tests
{
    public class MathematicsTests
    {
        const int FEET = TELRETIAFormat.FEET, INCHES = TELRETIAFormat.INCHES, DECIMAL = TELRETIAFormat.DECIMAL;

        [Fact]
        public void FormatGivesDecimalFeetAndInches()
        {
            Assert.Equal("2.35", TELRETIAConversion.Format(2.345678, 0.01, DECIMAL, "."));
            // 17 at precision 5 gives 17 / 5 = 3.4, which rounds to 3 and so to 15.
            Assert.Equal("15", TELRETIAConversion.Format(17, 5, DECIMAL, "."));
            // The precision of feet and inches is in feet: 1/192 ft is 1/16 inch.
            Assert.Equal("2' - 6 1/2\"", TELRETIAConversion.Format(30.5, 1.0 / 192, FEET, "."));
            // The value is in inches: 30.4 rounds to 30 whole inches at a one-inch precision,
            // giving 2 feet 6 inches, and the sign leads the text.
            Assert.Equal("-2' - 6\"", TELRETIAConversion.Format(-30.4, 1.0 / 12, FEET, "."));
            Assert.Equal("30 1/2\"", TELRETIAConversion.Format(30.5, 1.0 / 192, INCHES, "."));
            // At precision 0.25 the expected text is still "2.35", not the nearest quarter 2.25.
            Assert.Equal("2.35", TELRETIAConversion.Format(2.345678, 0.25, DECIMAL, "."));
        }

        [Fact]
        public void ToDoubleParsesFeetAndInchText()
        {
            // The parsed result is in inches: 2 × 12 + 6.5 = 30.5.
            Assert.Equal(30.5, TELRETIAConversion.ToDouble("2' 6 1/2\"", FEET, "."), 6);
            Assert.Equal(24, TELRETIAConversion.ToDouble("2'", FEET, "."), 6);
            Assert.Equal(30.5, TELRETIAConversion.ToDouble("30 1/2\"", INCHES, "."), 6);
            Assert.Equal(1.25, TELRETIAConversion.ToDouble("1.25", DECIMAL, "."), 6);
            // A leading "=" takes the rest as an expression; its whole inches stay inches.
            Assert.Equal(3.5, TELRETIAConversion.ToDouble("=3 1/2\"", FEET, "."), 6);
        }

        [Fact]
        public void ToDoubleRefusesBadText()
        {
            Assert.Throws<MathUnitException>(() => TELRETIAConversion.ToDouble("2' x 6\"", FEET, "."));
            Assert.Throws<MathUnitException>(() => TELRETIAConversion.ToDouble("x", INCHES, "."));
            // A format code this parser does not handle gives negative infinity instead of an
            // exception.
            Assert.Equal(double.NegativeInfinity, TELRETIAConversion.ToDouble("1", TELRETIAFormat.MINUTES, "."));
        }

        [Fact]
        public void CalculatorKeepsPrecedenceParenthesesAndUnaryMinus()
        {
            Assert.Equal(7, Calculator.CountExpression("1+2*3", "."), 9);
            Assert.Equal(9, Calculator.CountExpression("(1+2)*3", "."), 9);
            Assert.Equal(-1.5, Calculator.CountExpression("-3/2", "."), 9);
            // The unary minus applies to the bracketed group before the multiplication: -(3) × 3 =
            // -9.
            Assert.Equal(-9, Calculator.CountExpression("-(1+2)*3", "."), 9);
            // Subtraction groups from the left: (10 - 4) - 3 = 3, not 10 - (4 - 3) = 9.
            Assert.Equal(3, Calculator.CountExpression("10-4-3", "."), 9);
            Assert.Equal(-4, Calculator.CountExpression("2*(-3+1)", "."), 9);
        }

        [Fact]
        public void GcdOfANegativeNumberEnds()
        {
            int gcd = 0;
            // The call runs on a task with a two-second wait, so a GCD that never returns fails
            // this test instead of stalling the whole run.
            Assert.True(Task.Run(() => gcd = Calculator.GCD(-4, 6)).Wait(2000), "GCD(-4, 6) never ends");
            Assert.Equal(2, gcd);
        }

        [Fact]
        public void CalculatorRefusesBadExpression()
        {
            Assert.Throws<CalculatorException>(() => Calculator.CountExpression("1+*", "."));
            Assert.Throws<CalculatorException>(() => Calculator.CountExpression("", "."));
        }

        [Fact]
        public void RoundDecimalSnapsToMultiple()
        {
            Assert.Equal(7.5, Rounding.RoundDecimal(7.3, 0.5), 9);
            // A negative value snaps to its nearest multiple: -2.2 with step 1 gives -2.
            Assert.Equal(-2.0, Rounding.RoundDecimal(-2.2, 1), 9);
        }
    }
}
