/*
 * Splits a room number into a leading text prefix and a trailing run of digits. It makes following
 * numbers by adding to the digits while keeping at least their original width, and leaves numbers
 * without trailing digits unchanged.
 */
using System.Globalization;

namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 房间编号：前缀与末尾的数字部分，数字按原有位数补零，如"A-09"加1为"A-10"，"99"加1为"100"
    /// </summary>
    public class RoomNumber
    {
        private readonly string m_prefix;
        private readonly string m_digits;

        public RoomNumber(string no)
        {
            no = no ?? "";
            // Scans backward while characters are digits. For example, "B2-015" gives the prefix
            // "B2-" and the digits "015"; a null or all-text number gives empty digits.
            int start = no.Length;
            while (start > 0 && char.IsDigit(no[start - 1]))
            {
                start--;
            }
            m_prefix = no.Substring(0, start);
            m_digits = no.Substring(start);
        }

        /// <summary>
        /// 在编号上加adding，保持数字位数；没有数字部分时编号不变
        /// </summary>
        public RoomNumber(RoomNumber number, int adding)
        {
            m_prefix = number.m_prefix;
            m_digits = number.m_digits;
            if (HasDigits)
            {
                long value = long.Parse(m_digits, CultureInfo.InvariantCulture) + adding;
                // The zero pattern pads to the old width but never truncates. For example, "09" +
                // 1 gives "10", "099" + 1 gives "100", and "99" + 1 gives "100".
                m_digits = value.ToString(new string('0', m_digits.Length), CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// 编号末尾有数字
        /// </summary>
        public bool HasDigits
        {
            get { return m_digits.Length > 0; }
        }

        /// <summary>
        /// 编号文字
        /// </summary>
        public string No
        {
            get { return m_prefix + m_digits; }
        }

        /// <summary>
        /// 下一个编号
        /// </summary>
        public RoomNumber Increase()
        {
            return new RoomNumber(this, 1);
        }

        public override string ToString()
        {
            return No;
        }
    }
}
