// Stand-in for MyPinYin.PinYinConverter (an outside library that no registry serves; no pinyin
// package is served for .NET Framework): turns a name into ASCII for file names. A Chinese
// character of GB2312 level 1 (0xB0A1-0xD7F9, ordered by pinyin) gives the capital first letter
// of its pinyin; ASCII characters stay as they are; any other character gives its Unicode code
// in four hex digits.
using System;
using System.Text;

namespace MyPinYin
{
    public static class PinYinConverter
    {
        // The first GB2312 code of each initial letter (I, U and V begin no syllable).
        private static readonly int[] starts = new int[] {
            0xB0A1, 0xB0C5, 0xB2C1, 0xB4EE, 0xB6EA, 0xB7A2, 0xB8C1, 0xB9FE, 0xBBF7, 0xBFA6, 0xC0AC, 0xC2E8,
            0xC4C3, 0xC5B6, 0xC5BE, 0xC6DA, 0xC8BB, 0xC8F6, 0xCBFA, 0xCDDA, 0xCEF4, 0xD1B9, 0xD4D1 };
        private const string letters = "ABCDEFGHJKLMNOPQRSTWXYZ";

        public static string Get(string text)
        {
            Encoding gb2312 = Encoding.GetEncoding("GB2312");
            StringBuilder sb = new StringBuilder();
            foreach (char c in text)
            {
                if (c < 128)
                {
                    sb.Append(c);
                    continue;
                }
                byte[] bytes = gb2312.GetBytes(c.ToString());
                int code = bytes.Length == 2 ? bytes[0] * 256 + bytes[1] : 0;
                if (code >= 0xB0A1 && code <= 0xD7F9)
                {
                    int i = starts.Length - 1;
                    while (starts[i] > code)
                    {
                        i--;
                    }
                    sb.Append(letters[i]);
                }
                else
                {
                    sb.Append(((int)c).ToString("X4"));
                }
            }
            return sb.ToString();
        }
    }
}
