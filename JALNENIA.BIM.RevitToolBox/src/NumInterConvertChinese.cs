/*
 * Converts between int values and Chinese numerals in both directions. Extension methods also step
 * a Chinese numeral up or down by one through a parse, adjust and format round trip.
 * NumParseToChinese writes 十, 百 and 千 inside each four-digit section and 万 or 亿 between sections.
 * ChineseParseToNum reads numerals back with the Number and ChineseUnit lookups after a character
 * check.
 */
using System;
namespace JALNENIA.BIM.RevitToolBox
{
    public static class NumInterConvertChinese
    {
        /// <summary>
        /// 阿拉伯数字转汉字
        /// </summary>
        /// <param name="num"></param>
        /// <returns></returns>
        public static string ParseToChinese(this int num)
        {
            return (new NumParseToChinese()).Parse(num);
        }

        /// <summary>
        /// 汉字转阿拉伯数字
        /// </summary>
        /// <returns></returns>
        public static int ParseToNum(this string strChinese)
        {
            return (new ChineseParseToNum()).Parse(strChinese);
        }

        /// <summary>
        /// Throws when the text contains anything other than Chinese digits and units, because
        /// ParseToNum does.
        /// </summary>
        public static string ChineseNumAddOne(this string strChinese)
        {
            int num = strChinese.ParseToNum();
            num++;
            return num.ParseToChinese();
        }
        public static string ChineseNumMinusOne(this string strChinese)
        {
            int num = strChinese.ParseToNum();
            // A value of zero is returned as given, so the result never goes negative.
            if (num == 0) return strChinese;
            num--;
            return num.ParseToChinese();
        }
    }

    /// <summary>
    /// 数字转中文
    /// </summary>
    public class NumParseToChinese
    {
        string[] m_chineseNum = { "零", "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        /// <summary>
        /// The table is indexed by power of ten, 0 through 9, which covers every digit position of
        /// an int.
        /// </summary>
        string[] m_chineseUnit = { "", "十", "百", "千", "万", "十", "百", "千", "亿", "十" };
        public string Parse(int num)
        {
            if (num == 0)
                return m_chineseNum[0];

            // The value is widened to long before Math.Abs so that int.MinValue does not overflow;
            // the sign is added back as 负 at the end.
            string digits = Math.Abs((long)num).ToString();
            string result = "";
            bool isLastZero = false;
            bool sectionHasValue = false;

            for (int i = 0; i < digits.Length; i++)
            {
                int curDigit = digits[i] - '0';
                // digit is the power of ten of the current position. Positions 4 and 8 are the 万
                // and 亿 boundaries, which is why the unit table repeats 十, 百 and 千 after them.
                int digit = digits.Length - 1 - i;

                if (curDigit == 0)
                {
                    isLastZero = true;
                }
                else
                {
                    // A run of zeros becomes a single 零, written only before the next nonzero
                    // digit, so trailing zeros add nothing. Trace for 10010: 一万, then 零 before the
                    // 一 at position 1, giving 一万零一十.
                    if (isLastZero)
                        result += m_chineseNum[0];
                    isLastZero = false;
                    sectionHasValue = true;
                    result += m_chineseNum[curDigit];
                    if (digit % 4 != 0)
                        result += m_chineseUnit[digit];
                }

                //万、亿 节单位
                if (digit % 4 == 0)
                {
                    // The section unit is appended only if some digit of that section was nonzero,
                    // so 100000000 gives 一亿 with no 万.
                    if (digit > 0 && sectionHasValue)
                        result += m_chineseUnit[digit];
                    sectionHasValue = false;
                }
            }

            // A leading 一十 is shortened, so 15 gives 十五; a 一十 inside a number is kept.
            if (result.StartsWith("一十")) result = result.Substring(1);
            if (num < 0) result = "负" + result;
            return result;
        }
    }

    /// <summary>
    /// Maps a digit character to its value, treating 两 as 2 and full-width Ｏ as 0. Any other
    /// character gives -1, which makes Parse try it as a unit.
    /// </summary>
    struct Number
    {
        public int this[char c]
        {
            get
            {
                int index = "零一二三四五六七八九".IndexOf(c);
                if (index != -1)
                    return index;
                if (c == '两')
                    return 2;
                if (c == 'Ｏ')
                    return 0;
                return -1;
            }
        }
    }

    struct ChineseUnit
    {
        //
        //Summary:
        //    索引器(读取，用于灵活访问类的成员) 
        public int this[char c]
        {
            get
            {
                switch (c)
                {
                    case '十':
                        return 10;
                    case '百':
                        return 100;
                    case '千':
                        return 1000;
                    case '万':
                        return 10000;
                    case '亿':
                        return 100000000;
                    default:
                        return -1;
                }
            }
        }
    }

    /// <summary>
    /// 汉字转数字
    /// </summary>
    public class ChineseParseToNum
    {
        /// <summary>
        /// 汉字转阿拉伯数字
        /// </summary>
        public int Parse(string strChinese)
        {
            if (!ValidateChineseNum(strChinese))
                throw new Exception("输入的中文数字格式不对没法解析");

            int result = 0;
            int curSection = 0;  //节 
            int curNum = 0;
            Number number = new Number();
            ChineseUnit unit = new ChineseUnit();

            foreach (char c in strChinese)
            {
                // A digit replaces curNum rather than adding to it; the value waits for the unit
                // that follows.
                int value = number[c];
                if (value != -1)
                {
                    curNum = value;
                    continue;
                }

                int unitValue = unit[c];
                // 万 and 亿 close a section: the pending section plus any trailing digit is
                // multiplied by the unit and added to result.
                if (unitValue >= 10000)
                {
                    //万或者亿：结束当前节
                    result += (curSection + curNum) * unitValue;
                    curSection = 0;
                }
                else
                {
                    //十、百、千：单独出现的"十"按一十处理
                    curSection += (curNum == 0 ? 1 : curNum) * unitValue;
                }
                // Because curNum is 0 for a bare 十, it counts as 一十, so 十五 gives 10 and then 15.
                // curNum is cleared after every unit.
                curNum = 0;
            }

            // Whatever follows the last unit is added here: 三千零五 gives 3000 in curSection plus a
            // curNum of 5, or 3005. An empty string passes validation and returns 0.
            return result + curSection + curNum;
        }

        // 验证中文数字
        public static bool ValidateChineseNum(string strChinese)
        {
            // A string passes when every character appears in one of these lists. Order is not
            // checked, so badly ordered numerals still reach Parse.
            string numList = "零一二三四五六七八九两Ｏ";
            string unitList = "十百千万亿";

            foreach (char c in strChinese)
            {
                if (numList.IndexOf(c) != -1)
                {
                    continue;
                }
                if (unitList.IndexOf(c) != -1)
                {
                    continue;
                }
                return false;
            }
            return true;
        }
    }
}
