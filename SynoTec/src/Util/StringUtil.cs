/*
 * Classifies and converts Japanese kana by Unicode code point. IndexOfHalfKana sorts the first
 * half-width katakana of a string into one of ten rows, ア through ワ. IsKana tests whether a
 * trimmed string holds kana only. ReplaceKanaToHalfKana rewrites hiragana and full-width katakana
 * as half-width katakana, using two lookup tables for plain letters and code-point offsets for
 * voiced and semi-voiced ones.
 */
using System;
using System.Collections;
using System.Text;
using System.Text.RegularExpressions;

namespace SynoTec.Util
{
    public static class StringUtil
    {
        /// <summary>
        /// Returns a row index 0–9 from the first character after trimming. Empty input falls into
        /// row 9, as does any character outside the listed half-width ranges, including ｦ (65382).
        /// Example: "ｶﾞｽ" starts with ｶ (65398) and returns 1. str must not be null, because Trim
        /// is called on it.
        /// </summary>
        public static int IndexOfHalfKana(string str)
        {
            var trim_str = str.Trim();
            if (trim_str == "") return 9;
            var s = Convert.ToInt32(trim_str.ToCharArray()[0]);
            if (65393 <= s && s <= 65397 ||
                65383 <= s && s <= 65387) return 0; //ｱｲｳｴｵ
            if (65398 <= s && s <= 65402) return 1; //ｶｷｸｹｺ
            if (65403 <= s && s <= 65407) return 2; //ｻｼｽｾｿ
            if (65408 <= s && s <= 65412 ||
                65391 == s) return 3; //ﾀﾁﾂﾃﾄ
            if (65413 <= s && s <= 65417) return 4; //ﾅﾆﾇﾈﾉ
            if (65418 <= s && s <= 65422) return 5; //ﾊﾋﾌﾍﾎ
            if (65423 <= s && s <= 65427) return 6; //ﾏﾐﾑﾒﾓ
            if (65428 <= s && s <= 65430 ||
                65388 <= s && s <= 65390) return 7; //ﾔﾕﾖﾖｬﾕｭﾖｮ
            if (65431 <= s && s <= 65435) return 8; //ﾗﾘﾙﾚﾛ
            if (65436 <= s && s <= 65437) return 9; //ﾜｦﾝ
            return 9;
        }

        public static bool IsKana(string str)
        {
             // The ranges cover the hiragana/katakana block, the katakana phonetic extensions and
             // half-width katakana. The * quantifier makes an empty or whitespace-only string
             // count as kana, while a space inside the text makes the match fail.
             return Regex.IsMatch(str.Trim(),"^[\\u3040-\\u30FF\\u31F0-\\u31FF\\uFF65-\\uFF9F]*$");
        }

        /// <summary>
        /// Keys and values are boxed int code points, mapping full-width to half-width. Only
        /// unvoiced letters are listed, because ReplaceKanaToHalfKana derives ガ, バ, パ and the like
        /// from these entries by offset.
        /// </summary>
        public static Hashtable kanaFullToHalfMap = new Hashtable
        {
            /*２文字からなる(ｶﾞ等)はマージされるので*/
            //ヰ, ヱ がいない, 「う゛ぁ」 見たいな文字もない
            {(int)'ァ', (int)'ｧ'},{(int)'ィ', (int)'ｨ'},{(int)'ゥ', (int)'ｩ'},{(int)'ェ', (int)'ｪ'},{(int)'ォ',(int)'ｫ'},
            {(int)'ア', (int)'ｱ'},{(int)'イ', (int)'ｲ'},{(int)'ウ', (int)'ｳ'},{(int)'エ', (int)'ｴ'},{(int)'オ',(int)'ｵ'},
            {(int)'カ', (int)'ｶ'},{(int)'キ', (int)'ｷ'},{(int)'ク', (int)'ｸ'},{(int)'ケ', (int)'ｹ'},{(int)'コ',(int)'ｺ'},
            {(int)'サ', (int)'ｻ'},{(int)'シ', (int)'ｼ'},{(int)'ス', (int)'ｽ'},{(int)'セ', (int)'ｾ'},{(int)'ソ',(int)'ｿ'},
            {(int)'タ', (int)'ﾀ'},{(int)'チ', (int)'ﾁ'},{(int)'ツ', (int)'ﾂ'},{(int)'テ', (int)'ﾃ'},{(int)'ト',(int)'ﾄ'},
            {(int)'ナ', (int)'ﾅ'},{(int)'ニ', (int)'ﾆ'},{(int)'ヌ', (int)'ﾇ'},{(int)'ネ', (int)'ﾈ'},{(int)'ノ',(int)'ﾉ'},
            {(int)'ハ', (int)'ﾊ'},{(int)'ヒ', (int)'ﾋ'},{(int)'フ', (int)'ﾌ'},{(int)'ヘ', (int)'ﾍ'},{(int)'ホ',(int)'ﾎ'},
            {(int)'マ', (int)'ﾏ'},{(int)'ミ', (int)'ﾐ'},{(int)'ム', (int)'ﾑ'},{(int)'メ', (int)'ﾒ'},{(int)'モ',(int)'ﾓ'},
            {(int)'ャ', (int)'ｬ'},{(int)'ュ', (int)'ｭ'},{(int)'ョ',(int)'ｮ'},
            {(int)'ヤ', (int)'ﾔ'},{(int)'ユ', (int)'ﾕ'},{(int)'ヨ',(int)'ﾖ'},
            {(int)'ラ', (int)'ﾗ'},{(int)'リ', (int)'ﾘ'},{(int)'ル', (int)'ﾙ'},{(int)'レ', (int)'ﾚ'},{(int)'ロ',(int)'ﾛ'},
            {(int)'ワ', (int)'ﾜ'},{(int)'ヲ', (int)'ｦ'},{(int)'ン',(int)'ﾝ'},{(int)'ッ',(int)'ｯ'},{(int)'ー',(int)'ｰ'},
        };
        // Extra substitutes has "゛"
        public static Hashtable kanaExtraDakutenMap = new Hashtable
        {
            {(int)'ヴ', (int)'ｳ'},{(int)'ヷ', (int)'ﾜ'},{(int)'ヺ', (int)'ｦ'},
        };

        public static string ReplaceKanaToHalfKana(string input)
        {
            // Empty input returns early; a null input would throw at ToCharArray.
            if (input == "") return "";

            var output = new StringBuilder(input.Length);
            var unicodeChars = input.ToCharArray();
            foreach (var c in unicodeChars)
            {
                var unicodeCharNo = Convert.ToInt32(c);
                // Shifts hiragana U+3041–U+3096 by 96 onto the matching katakana before any
                // lookup, so ぁ becomes ァ and ゔ becomes ヴ.
                if (12353 <= unicodeCharNo && unicodeCharNo <= 12438) unicodeCharNo += 96; //カタカナ変換

                // The Hashtable indexer returns null for a missing key, which is how each table
                // test falls through to the next branch.
                if (kanaFullToHalfMap[unicodeCharNo] != null)
                {
                    output.Append((char)(int)kanaFullToHalfMap[unicodeCharNo]);
                }
                else if (kanaExtraDakutenMap[unicodeCharNo] != null)
                {
                    output.Append((char)(int)kanaExtraDakutenMap[unicodeCharNo]);
                    output.Append('ﾞ');
                }
                // ガ~ド
                else if (12459 <= unicodeCharNo && unicodeCharNo <= 12489)
                {
                    // In U+30AB–U+30C9 each voiced letter sits one code point after its plain
                    // form. The plain forms, and ッ, were already caught by the table, so
                    // subtracting 1 finds the base: ガ 12460 → カ 12459 → ｶﾞ.
                    output.Append((char)(int)kanaFullToHalfMap[unicodeCharNo - 1]);
                    output.Append('ﾞ');
                }
                // バ~ポ
                else if (12495 <= unicodeCharNo && unicodeCharNo <= 12509)
                {
                    // The ハ row repeats as plain/voiced/semi-voiced triples starting at ハ 12495,
                    // which is divisible by 3. So code % 3 is 1 for voiced and 2 for semi-voiced
                    // letters: パ 12497 has remainder 2, gives 12495 (ﾊ) and is followed by ﾟ.
                    output.Append((char)(int)kanaFullToHalfMap[unicodeCharNo - (unicodeCharNo % 3)]);
                    output.Append((unicodeCharNo % 3) == 1 ? 'ﾞ' : 'ﾟ');
                }
                else
                {
                    // Anything else is copied unchanged, such as kanji, ASCII, ヰ or ヱ.
                    output.Append((char)unicodeCharNo);
                }
            }
            return output.ToString();
        }


    }
}
