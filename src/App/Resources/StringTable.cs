/*
 * Maps an integer id to a text value by unmasking a short stored character sequence and keeping
 * the result for later calls. GetString turns the id into a table slot with an XOR against a fixed
 * constant and returns the kept string for that slot if there is one. Otherwise it takes the
 * slot's stored sequence from a switch and XORs each character with one entry of an
 * eight-character key. The key entry is chosen from the character's position plus the id, and the
 * unmasked string is written back into a static cache. The key and the cache are static, so all
 * callers in the process share one cache, and no call order is required.
 */
namespace App.Resources
{
    /// <summary>
    /// Has no instance state; callers reach it only through the static GetString, and every lookup
    /// reads the same two static arrays.
    /// </summary>
    internal sealed class StringTable
    {
        /// <summary>
        /// Holds the mask characters. Its length, eight, is the modulus for the key position in
        /// GetString, so adding or removing entries changes which key character meets each stored
        /// character. Every stored sequence would then unmask to different text.
        /// </summary>
        private static readonly char[] key = new char[8] { '㤨', '㤶', '㭟', 'ᮊ', '࣯', 'ㄗ', '\u0F70', 'ƺ' };
        /// <summary>
        /// Holds one slot per switch case, 0 through 179, so its length must equal the number of
        /// cases. A slot stays null until its string has been unmasked once, and after that it
        /// holds the finished string for good.
        /// </summary>
        private static readonly string[] cache = new string[180];

        /// <summary>
        /// Returns the unmasked text for an id. A first request per slot pays for the switch lookup
        /// and the XOR loop, and later requests for the same slot return the stored reference at
        /// once. The id is used twice: XORed with the constant to pick the slot, and unchanged as
        /// the offset into the key.
        /// </summary>
        internal static string GetString(int id)
        {
            // XOR with a fixed constant maps each id to exactly one index and back, so a caller
            // must pass the id whose XOR with this constant falls in 0 to 179. Any other id gives
            // an index outside the cache, and the array access on the next line throws
            // IndexOutOfRangeException.
            int index = id ^ 1850234811;
            string cached;
            // The cast to object makes this a plain reference test against null. An entry whose
            // stored text is empty still decodes to a non-null empty string, so it is cached and
            // found here on later calls like any other entry.
            if ((object)(cached = cache[index]) != null)
                return cached;
            string encoded;
            // Each case number equals its cache slot, so an entry's text is found by its index,
            // not by the id the caller holds. Many entries are stored as zero-length text and
            // unmask to an empty string, because the loop below runs zero times for them.
            switch (index)
            {
                default:
                    encoded = null;
                    break;
                case 0:
                    encoded = "";
                    break;
                case 1:
                    encoded = "";
                    break;
                case 2:
                    encoded = "";
                    break;
                case 3:
                    encoded = "";
                    break;
                case 4:
                    encoded = "";
                    break;
                case 5:
                    // One-character entry: the single character is XORed with the key entry at
                    // position id modulo eight.
                    encoded = "ཞ";
                    break;
                case 6:
                    encoded = "ㅋཞ";
                    break;
                case 7:
                    encoded = "ࣅ";
                    break;
                case 8:
                    encoded = "ᮤࣅㄨ";
                    break;
                case 9:
                    encoded = "";
                    break;
                case 10:
                    encoded = "";
                    break;
                case 11:
                    encoded = "";
                    break;
                case 12:
                    encoded = "";
                    break;
                case 13:
                    // Four-character entry: its characters use four consecutive key positions,
                    // starting at id modulo eight and wrapping back to the first key entry after
                    // the eighth.
                    encoded = "༣ǎ㥇㥆";
                    break;
                case 14:
                    encoded = "";
                    break;
                case 15:
                    encoded = "";
                    break;
                case 16:
                    encoded = "ᯂࢆㅳ༕";
                    break;
                case 17:
                    encoded = "";
                    break;
                case 18:
                    encoded = "";
                    break;
                case 19:
                    encoded = "";
                    break;
                case 20:
                    encoded = "";
                    break;
                case 21:
                    encoded = "";
                    break;
                case 22:
                    encoded = "";
                    break;
                case 23:
                    encoded = "ࢺㅅ༼";
                    break;
                case 24:
                    encoded = "ᯌࢆㅻ༕";
                    break;
                case 25:
                    encoded = "㬖᯾ࢊㅺ";
                    break;
                case 26:
                    encoded = "";
                    break;
                case 27:
                    encoded = "";
                    break;
                case 28:
                    encoded = "";
                    break;
                case 29:
                    encoded = "";
                    break;
                case 30:
                    encoded = "";
                    break;
                case 31:
                    encoded = "";
                    break;
                case 32:
                    encoded = "";
                    break;
                case 33:
                    encoded = "";
                    break;
                case 34:
                    encoded = "";
                    break;
                case 35:
                    encoded = "㤘";
                    break;
                case 36:
                    encoded = "";
                    break;
                case 37:
                    encoded = "";
                    break;
                case 38:
                    encoded = "";
                    break;
                case 39:
                    encoded = "";
                    break;
                case 40:
                    encoded = "";
                    break;
                case 41:
                    encoded = "";
                    break;
                case 42:
                    encoded = "";
                    break;
                case 43:
                    encoded = "";
                    break;
                case 44:
                    encoded = "";
                    break;
                case 45:
                    encoded = "";
                    break;
                case 46:
                    encoded = "";
                    break;
                case 47:
                    encoded = "";
                    break;
                case 48:
                    encoded = "";
                    break;
                case 49:
                    encoded = "";
                    break;
                case 50:
                    encoded = "";
                    break;
                case 51:
                    encoded = "";
                    break;
                case 52:
                    encoded = "";
                    break;
                case 53:
                    encoded = "";
                    break;
                case 54:
                    encoded = "";
                    break;
                case 55:
                    encoded = "";
                    break;
                case 56:
                    encoded = "";
                    break;
                case 57:
                    encoded = "";
                    break;
                case 58:
                    encoded = "";
                    break;
                case 59:
                    encoded = "";
                    break;
                case 60:
                    encoded = "";
                    break;
                case 61:
                    encoded = "";
                    break;
                case 62:
                    encoded = "";
                    break;
                case 63:
                    encoded = "";
                    break;
                case 64:
                    encoded = "";
                    break;
                case 65:
                    encoded = "";
                    break;
                case 66:
                    encoded = "";
                    break;
                case 67:
                    encoded = "";
                    break;
                case 68:
                    encoded = "";
                    break;
                case 69:
                    encoded = "";
                    break;
                case 70:
                    encoded = "";
                    break;
                case 71:
                    encoded = "";
                    break;
                case 72:
                    encoded = "";
                    break;
                case 73:
                    encoded = "";
                    break;
                case 74:
                    encoded = "";
                    break;
                case 75:
                    encoded = "";
                    break;
                case 76:
                    encoded = "";
                    break;
                case 77:
                    encoded = "";
                    break;
                case 78:
                    encoded = "";
                    break;
                case 79:
                    encoded = "";
                    break;
                case 80:
                    encoded = "";
                    break;
                case 81:
                    encoded = "";
                    break;
                case 82:
                    encoded = "";
                    break;
                case 83:
                    encoded = "";
                    break;
                case 84:
                    encoded = "";
                    break;
                case 85:
                    encoded = "";
                    break;
                case 86:
                    encoded = "";
                    break;
                case 87:
                    encoded = "";
                    break;
                case 88:
                    encoded = "";
                    break;
                case 89:
                    encoded = "";
                    break;
                case 90:
                    encoded = "㥹㬯ᯯࢁ";
                    break;
                case 91:
                    encoded = "";
                    break;
                case 92:
                    encoded = "";
                    break;
                case 93:
                    encoded = "";
                    break;
                case 94:
                    encoded = "";
                    break;
                case 95:
                    encoded = "";
                    break;
                case 96:
                    encoded = "";
                    break;
                case 97:
                    encoded = "";
                    break;
                case 98:
                    encoded = "";
                    break;
                case 99:
                    encoded = "";
                    break;
                case 100:
                    encoded = "";
                    break;
                case 101:
                    encoded = "";
                    break;
                case 102:
                    encoded = "";
                    break;
                case 103:
                    encoded = "";
                    break;
                case 104:
                    encoded = "";
                    break;
                case 105:
                    encoded = "";
                    break;
                case 106:
                    encoded = "";
                    break;
                case 107:
                    encoded = "";
                    break;
                case 108:
                    encoded = "";
                    break;
                case 109:
                    encoded = "";
                    break;
                case 110:
                    encoded = "";
                    break;
                case 111:
                    encoded = "";
                    break;
                case 112:
                    encoded = "";
                    break;
                case 113:
                    encoded = "";
                    break;
                case 114:
                    encoded = "㤛";
                    break;
                case 115:
                    encoded = "";
                    break;
                case 116:
                    encoded = "";
                    break;
                case 117:
                    encoded = "གƍ";
                    break;
                case 118:
                    encoded = "";
                    break;
                case 119:
                    encoded = "ࣕ";
                    break;
                case 120:
                    encoded = "";
                    break;
                case 121:
                    encoded = "";
                    break;
                case 122:
                    encoded = "";
                    break;
                case 123:
                    encoded = "";
                    break;
                case 124:
                    encoded = "";
                    break;
                case 125:
                    encoded = "༠ǵ㥻㥢";
                    break;
                case 126:
                    encoded = "";
                    break;
                case 127:
                    encoded = "";
                    break;
                case 128:
                    encoded = "";
                    break;
                case 129:
                    encoded = "㭒ᮀ";
                    break;
                case 130:
                    encoded = "㤼";
                    break;
                case 131:
                    encoded = "";
                    break;
                case 132:
                    encoded = "ƕ";
                    break;
                case 133:
                    encoded = "༸Ǖ㥛㥂";
                    break;
                case 134:
                    encoded = "";
                    break;
                case 135:
                    encoded = "";
                    break;
                case 136:
                    encoded = "";
                    break;
                case 137:
                    encoded = "㭱᯾ࢗㅣ";
                    break;
                case 138:
                    encoded = "";
                    break;
                case 139:
                    encoded = "";
                    break;
                case 140:
                    encoded = "Ǐ㥚㥟";
                    break;
                case 141:
                    encoded = "";
                    break;
                case 142:
                    encoded = "";
                    break;
                case 143:
                    encoded = "";
                    break;
                case 144:
                    encoded = "ᯖ";
                    break;
                case 145:
                    encoded = "㭿";
                    break;
                case 146:
                    encoded = "";
                    break;
                case 147:
                    encoded = "";
                    break;
                case 148:
                    encoded = "";
                    break;
                case 149:
                    encoded = "༺Ƌ";
                    break;
                case 150:
                    encoded = "";
                    break;
                case 151:
                    encoded = "";
                    break;
                case 152:
                    encoded = "";
                    break;
                case 153:
                    encoded = "";
                    break;
                case 154:
                    encoded = "";
                    break;
                case 155:
                    encoded = "";
                    break;
                case 156:
                    encoded = "";
                    break;
                case 157:
                    encoded = "";
                    break;
                case 158:
                    encoded = "ㄭཐ";
                    break;
                case 159:
                    encoded = "";
                    break;
                case 160:
                    encoded = "";
                    break;
                case 161:
                    encoded = "";
                    break;
                case 162:
                    encoded = "";
                    break;
                case 163:
                    encoded = "";
                    break;
                case 164:
                    encoded = "";
                    break;
                case 165:
                    encoded = "";
                    break;
                case 166:
                    encoded = "";
                    break;
                case 167:
                    encoded = "ࣁㄹཞ";
                    break;
                case 168:
                    encoded = "";
                    break;
                case 169:
                    encoded = "";
                    break;
                case 170:
                    encoded = "";
                    break;
                case 171:
                    encoded = "";
                    break;
                case 172:
                    encoded = "Ǔ㥘";
                    break;
                case 173:
                    encoded = "";
                    break;
                case 174:
                    encoded = "ㅧ༟ǈ㥜";
                    break;
                case 175:
                    encoded = "";
                    break;
                case 176:
                    encoded = "";
                    break;
                case 177:
                    encoded = "";
                    break;
                case 178:
                    encoded = "";
                    break;
                case 179:
                    encoded = "";
                    break;
            }
            // From here on the work is the same for every slot. Only the stored text and the id's
            // offset into the key differ between calls.
            string source = encoded;
            int length;
            // The output buffer has the same length as the stored text, because unmasking maps one
            // character to one character and never adds or drops any.
            char[] chars = new char[length = source.Length];
            // The key array and its length are copied into locals before the loop. The loop
            // therefore reads the key reference and its length only once.
            char[] keyChars = key;
            int keyLength = keyChars.Length;
            // Walks the stored text once from its first character. XOR is its own inverse, so
            // applying the same key positions to the unmasked text would give the stored sequence
            // back.
            for (int i = 0; i < length; i++)
                chars[i] = (char)(source[i] ^ keyChars[(i + id) % keyLength]);
            // The new string is built from the filled buffer. The buffer itself is not kept, so
            // the cache never shares storage with a mutable array.
            cached = new string(chars);
            // Writes the result into the shared slot with no lock. Two threads that ask for an
            // uncached slot at the same moment may both decode it. They decode the same text, and
            // whichever writes last leaves its string in the slot.
            cache[index] = cached;
            // The first call for a slot returns the same reference it just cached, so this caller
            // and every later one get the same string instance for that slot.
            return cached;
        }
    }
}
