/*
 * Holds one row of up to fifty text values in fixed named slots and converts it to and from string
 * arrays or lists. Values come in through the array constructor or the default constructor. The
 * array constructor copies items by position and pads missing ones with empty strings. The default
 * constructor makes every slot empty. Values go out either as a fixed fifty-element array that
 * keeps empty slots in place, or as a compacted list of only the non-empty values in slot order.
 * The slots are plain settable properties, so callers can also change them between construction
 * and conversion.
 */
namespace QualaLor
{
    /// <summary>
    /// Each slot StrNN pairs with zero-based array index NN minus one on both input and output, so
    /// Str01 pairs with index 0 and Str50 with index 49. No bounds or count are enforced when the
    /// properties are set directly.
    /// </summary>
    public class CLinha50
    {
        /// <summary>
        /// Slots for indices 0 to 9. Both constructors give every slot a value, with empty strings
        /// for positions the input does not reach.
        /// </summary>
        public string Str01 { get; set; }
        public string Str02 { get; set; }
        public string Str03 { get; set; }
        public string Str04 { get; set; }
        public string Str05 { get; set; }
        public string Str06 { get; set; }
        public string Str07 { get; set; }
        public string Str08 { get; set; }
        public string Str09 { get; set; }
        public string Str10 { get; set; }

        /// <summary>
        /// Slots for indices 10 to 19.
        /// </summary>
        public string Str11 { get; set; }
        public string Str12 { get; set; }
        public string Str13 { get; set; }
        public string Str14 { get; set; }
        public string Str15 { get; set; }
        public string Str16 { get; set; }
        public string Str17 { get; set; }
        public string Str18 { get; set; }
        public string Str19 { get; set; }
        public string Str20 { get; set; }

        /// <summary>
        /// Slots for indices 20 to 29.
        /// </summary>
        public string Str21 { get; set; }
        public string Str22 { get; set; }
        public string Str23 { get; set; }
        public string Str24 { get; set; }
        public string Str25 { get; set; }
        public string Str26 { get; set; }
        public string Str27 { get; set; }
        public string Str28 { get; set; }
        public string Str29 { get; set; }
        public string Str30 { get; set; }

        /// <summary>
        /// Slots for indices 30 to 39.
        /// </summary>
        public string Str31 { get; set; }
        public string Str32 { get; set; }
        public string Str33 { get; set; }
        public string Str34 { get; set; }
        public string Str35 { get; set; }
        public string Str36 { get; set; }
        public string Str37 { get; set; }
        public string Str38 { get; set; }
        public string Str39 { get; set; }
        public string Str40 { get; set; }

        /// <summary>
        /// Slots for indices 40 to 49. Str50 is the final slot, so any input beyond index 49 has
        /// nowhere to go and is not kept.
        /// </summary>
        public string Str41 { get; set; }
        public string Str42 { get; set; }
        public string Str43 { get; set; }
        public string Str44 { get; set; }
        public string Str45 { get; set; }
        public string Str46 { get; set; }
        public string Str47 { get; set; }
        public string Str48 { get; set; }
        public string Str49 { get; set; }
        public string Str50 { get; set; }

        /// <summary>
        /// Fixed number of slots in this class. It matches the fifty properties, and no shown
        /// member changes it, even when an input array is longer.
        /// </summary>
        public int Capacidade = 50;
        /// <summary>
        /// Number of items in the array passed to the array constructor, and only that constructor
        /// sets it. It stays 0 after the default constructor and is not updated when slots are
        /// assigned directly. It can exceed Capacidade: a 60-item array gives 60 even though only
        /// 50 items are stored.
        /// </summary>
        public int Contagem = 0;

        /// <summary>
        /// Sets every slot to the empty string instead of leaving it null, so StrsNaoVazias can
        /// call Equals on each slot of such a row without a null check.
        /// </summary>
        public CLinha50()
        {
            this.Str01 = string.Empty;
            this.Str02 = string.Empty;
            this.Str03 = string.Empty;
            this.Str04 = string.Empty;
            this.Str05 = string.Empty;
            this.Str06 = string.Empty;
            this.Str07 = string.Empty;
            this.Str08 = string.Empty;
            this.Str09 = string.Empty;
            this.Str10 = string.Empty;

            this.Str11 = string.Empty;
            this.Str12 = string.Empty;
            this.Str13 = string.Empty;
            this.Str14 = string.Empty;
            this.Str15 = string.Empty;
            this.Str16 = string.Empty;
            this.Str17 = string.Empty;
            this.Str18 = string.Empty;
            this.Str19 = string.Empty;
            this.Str20 = string.Empty;

            this.Str21 = string.Empty;
            this.Str22 = string.Empty;
            this.Str23 = string.Empty;
            this.Str24 = string.Empty;
            this.Str25 = string.Empty;
            this.Str26 = string.Empty;
            this.Str27 = string.Empty;
            this.Str28 = string.Empty;
            this.Str29 = string.Empty;
            this.Str30 = string.Empty;

            this.Str31 = string.Empty;
            this.Str32 = string.Empty;
            this.Str33 = string.Empty;
            this.Str34 = string.Empty;
            this.Str35 = string.Empty;
            this.Str36 = string.Empty;
            this.Str37 = string.Empty;
            this.Str38 = string.Empty;
            this.Str39 = string.Empty;
            this.Str40 = string.Empty;

            this.Str41 = string.Empty;
            this.Str42 = string.Empty;
            this.Str43 = string.Empty;
            this.Str44 = string.Empty;
            this.Str45 = string.Empty;
            this.Str46 = string.Empty;
            this.Str47 = string.Empty;
            this.Str48 = string.Empty;
            this.Str49 = string.Empty;
            this.Str50 = string.Empty;
        }

        /// <summary>
        /// Copies input items by position into the slots. For example, {"x","y","z"} sets Str01 to
        /// "x", Str02 to "y", Str03 to "z" and Str04 through Str50 to empty, with Contagem 3. A
        /// 60-item array fills all fifty slots from indices 0 to 49 and drops indices 50 to 59. A
        /// null array throws when its Length is read.
        /// </summary>
        public CLinha50(string[] strsLinhaEntrada)
        {
            // Contagem must be set first, because every slot assignment below tests it to decide
            // whether its index exists in the input.
            this.Contagem = strsLinhaEntrada.Length;
            // Each test Contagem >= n guards the read of index n-1, so a short array never causes
            // an out-of-range read. The item is stored exactly as given, with no trimming or
            // replacement.
            this.Str01 = (Contagem >= 1) ? strsLinhaEntrada[0] : string.Empty;
            this.Str02 = (Contagem >= 2) ? strsLinhaEntrada[1] : string.Empty;
            this.Str03 = (Contagem >= 3) ? strsLinhaEntrada[2] : string.Empty;
            this.Str04 = (Contagem >= 4) ? strsLinhaEntrada[3] : string.Empty;
            this.Str05 = (Contagem >= 5) ? strsLinhaEntrada[4] : string.Empty;
            this.Str06 = (Contagem >= 6) ? strsLinhaEntrada[5] : string.Empty;
            this.Str07 = (Contagem >= 7) ? strsLinhaEntrada[6] : string.Empty;
            this.Str08 = (Contagem >= 8) ? strsLinhaEntrada[7] : string.Empty;
            this.Str09 = (Contagem >= 9) ? strsLinhaEntrada[8] : string.Empty;
            this.Str10 = (Contagem >= 10) ? strsLinhaEntrada[9] : string.Empty;

            this.Str11 = (Contagem >= 11) ? strsLinhaEntrada[10] : string.Empty;
            this.Str12 = (Contagem >= 12) ? strsLinhaEntrada[11] : string.Empty;
            this.Str13 = (Contagem >= 13) ? strsLinhaEntrada[12] : string.Empty;
            this.Str14 = (Contagem >= 14) ? strsLinhaEntrada[13] : string.Empty;
            this.Str15 = (Contagem >= 15) ? strsLinhaEntrada[14] : string.Empty;
            this.Str16 = (Contagem >= 16) ? strsLinhaEntrada[15] : string.Empty;
            this.Str17 = (Contagem >= 17) ? strsLinhaEntrada[16] : string.Empty;
            this.Str18 = (Contagem >= 18) ? strsLinhaEntrada[17] : string.Empty;
            this.Str19 = (Contagem >= 19) ? strsLinhaEntrada[18] : string.Empty;
            this.Str20 = (Contagem >= 20) ? strsLinhaEntrada[19] : string.Empty;

            this.Str21 = (Contagem >= 21) ? strsLinhaEntrada[20] : string.Empty;
            this.Str22 = (Contagem >= 22) ? strsLinhaEntrada[21] : string.Empty;
            this.Str23 = (Contagem >= 23) ? strsLinhaEntrada[22] : string.Empty;
            this.Str24 = (Contagem >= 24) ? strsLinhaEntrada[23] : string.Empty;
            this.Str25 = (Contagem >= 25) ? strsLinhaEntrada[24] : string.Empty;
            this.Str26 = (Contagem >= 26) ? strsLinhaEntrada[25] : string.Empty;
            this.Str27 = (Contagem >= 27) ? strsLinhaEntrada[26] : string.Empty;
            this.Str28 = (Contagem >= 28) ? strsLinhaEntrada[27] : string.Empty;
            this.Str29 = (Contagem >= 29) ? strsLinhaEntrada[28] : string.Empty;
            this.Str30 = (Contagem >= 30) ? strsLinhaEntrada[29] : string.Empty;

            this.Str31 = (Contagem >= 31) ? strsLinhaEntrada[30] : string.Empty;
            this.Str32 = (Contagem >= 32) ? strsLinhaEntrada[31] : string.Empty;
            this.Str33 = (Contagem >= 33) ? strsLinhaEntrada[32] : string.Empty;
            this.Str34 = (Contagem >= 34) ? strsLinhaEntrada[33] : string.Empty;
            this.Str35 = (Contagem >= 35) ? strsLinhaEntrada[34] : string.Empty;
            this.Str36 = (Contagem >= 36) ? strsLinhaEntrada[35] : string.Empty;
            this.Str37 = (Contagem >= 37) ? strsLinhaEntrada[36] : string.Empty;
            this.Str38 = (Contagem >= 38) ? strsLinhaEntrada[37] : string.Empty;
            this.Str39 = (Contagem >= 39) ? strsLinhaEntrada[38] : string.Empty;
            this.Str40 = (Contagem >= 40) ? strsLinhaEntrada[39] : string.Empty;

            this.Str41 = (Contagem >= 41) ? strsLinhaEntrada[40] : string.Empty;
            this.Str42 = (Contagem >= 42) ? strsLinhaEntrada[41] : string.Empty;
            this.Str43 = (Contagem >= 43) ? strsLinhaEntrada[42] : string.Empty;
            this.Str44 = (Contagem >= 44) ? strsLinhaEntrada[43] : string.Empty;
            this.Str45 = (Contagem >= 45) ? strsLinhaEntrada[44] : string.Empty;
            this.Str46 = (Contagem >= 46) ? strsLinhaEntrada[45] : string.Empty;
            this.Str47 = (Contagem >= 47) ? strsLinhaEntrada[46] : string.Empty;
            this.Str48 = (Contagem >= 48) ? strsLinhaEntrada[47] : string.Empty;
            this.Str49 = (Contagem >= 49) ? strsLinhaEntrada[48] : string.Empty;
            // The last read is index 49, whatever the length of the input.
            this.Str50 = (Contagem >= 50) ? strsLinhaEntrada[49] : string.Empty;
        }

        /// <summary>
        /// Returns the non-empty slots as a new CListString, scanning Str01 to Str50 in order.
        /// Relative order is kept but positions are not: slots "a", "", "b" give the list "a", "b".
        /// Only the exact empty string is skipped, so whitespace-only values are kept. The argument
        /// must be non-null and each slot must be non-null, since Equals is called on every slot.
        /// </summary>
        public static CListString StrsNaoVazias(CLinha50 linhaEntrada)
        {
            // A fresh list is built on each call, so reassigning a slot afterwards does not change
            // a list already returned.
            CListString lstStr = new CListString();

            // One test per slot. The string overload of Equals compares ordinally, so culture
            // settings do not affect which values are skipped.
            if (!linhaEntrada.Str01.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str01);
            if (!linhaEntrada.Str02.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str02);
            if (!linhaEntrada.Str03.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str03);
            if (!linhaEntrada.Str04.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str04);
            if (!linhaEntrada.Str05.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str05);
            if (!linhaEntrada.Str06.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str06);
            if (!linhaEntrada.Str07.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str07);
            if (!linhaEntrada.Str08.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str08);
            if (!linhaEntrada.Str09.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str09);
            if (!linhaEntrada.Str10.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str10);
            if (!linhaEntrada.Str11.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str11);
            if (!linhaEntrada.Str12.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str12);
            if (!linhaEntrada.Str13.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str13);
            if (!linhaEntrada.Str14.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str14);
            if (!linhaEntrada.Str15.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str15);
            if (!linhaEntrada.Str16.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str16);
            if (!linhaEntrada.Str17.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str17);
            if (!linhaEntrada.Str18.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str18);
            if (!linhaEntrada.Str19.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str19);
            if (!linhaEntrada.Str20.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str20);
            if (!linhaEntrada.Str21.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str21);
            if (!linhaEntrada.Str22.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str22);
            if (!linhaEntrada.Str23.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str23);
            if (!linhaEntrada.Str24.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str24);
            if (!linhaEntrada.Str25.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str25);
            if (!linhaEntrada.Str26.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str26);
            if (!linhaEntrada.Str27.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str27);
            if (!linhaEntrada.Str28.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str28);
            if (!linhaEntrada.Str29.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str29);
            if (!linhaEntrada.Str30.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str30);
            if (!linhaEntrada.Str31.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str31);
            if (!linhaEntrada.Str32.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str32);
            if (!linhaEntrada.Str33.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str33);
            if (!linhaEntrada.Str34.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str34);
            if (!linhaEntrada.Str35.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str35);
            if (!linhaEntrada.Str36.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str36);
            if (!linhaEntrada.Str37.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str37);
            if (!linhaEntrada.Str38.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str38);
            if (!linhaEntrada.Str39.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str39);
            if (!linhaEntrada.Str40.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str40);
            if (!linhaEntrada.Str41.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str41);
            if (!linhaEntrada.Str42.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str42);
            if (!linhaEntrada.Str43.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str43);
            if (!linhaEntrada.Str44.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str44);
            if (!linhaEntrada.Str45.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str45);
            if (!linhaEntrada.Str46.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str46);
            if (!linhaEntrada.Str47.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str47);
            if (!linhaEntrada.Str48.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str48);
            if (!linhaEntrada.Str49.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str49);
            if (!linhaEntrada.Str50.Equals(string.Empty)) lstStr.Add(linhaEntrada.Str50);

            // An all-empty row, such as one from the default constructor, yields an empty list
            // rather than null.
            return lstStr;
        }

        /// <summary>
        /// Static form of ToArray1DString for callers that pass the row as an argument. A null row
        /// throws when the instance method is called on it.
        /// </summary>
        public static string[] ToStringArray(CLinha50 linha)
        {
            // The result is the same new fifty-element array the instance method builds.
            return linha.ToArray1DString();
        }

        /// <summary>
        /// Always returns a new fifty-element array in slot order, with empty slots kept in place,
        /// so index i holds Str(i+1). It ignores Contagem: a row built from three items still
        /// returns fifty elements, the last forty-seven empty, and passing that array back to the
        /// array constructor sets Contagem to 50.
        /// </summary>
        public string[] ToArray1DString()
        {
            // The trailing comma after Str50 is allowed in C# array initializers and adds no
            // element, so the length stays fifty.
            return new string[]
            {
                this.Str01,
                this.Str02,
                this.Str03,
                this.Str04,
                this.Str05,
                this.Str06,
                this.Str07,
                this.Str08,
                this.Str09,
                this.Str10,

                this.Str11,
                this.Str12,
                this.Str13,
                this.Str14,
                this.Str15,
                this.Str16,
                this.Str17,
                this.Str18,
                this.Str19,
                this.Str20,

                this.Str21,
                this.Str22,
                this.Str23,
                this.Str24,
                this.Str25,
                this.Str26,
                this.Str27,
                this.Str28,
                this.Str29,
                this.Str30,

                this.Str31,
                this.Str32,
                this.Str33,
                this.Str34,
                this.Str35,
                this.Str36,
                this.Str37,
                this.Str38,
                this.Str39,
                this.Str40,

                this.Str41,
                this.Str42,
                this.Str43,
                this.Str44,
                this.Str45,
                this.Str46,
                this.Str47,
                this.Str48,
                this.Str49,
                this.Str50,
            };
        }
    }
}
