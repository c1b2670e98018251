/*
 * Resolves a string key to a pair of strings, a name and a description, from a fixed table. Each
 * table entry stores integer ids, and StringTable.ReadString turns an id into its text.
 * ResolvePair hashes the key with Fnv1aHasher.Hash and uses the hash to find an entry in a
 * dictionary built once by BuildEntries. It then checks the entry's stored key text against the
 * key before using the entry. A key that matches no entry comes back as itself, paired with itself
 * plus a fixed table string.
 */
using System;
using System.Collections.Generic;

namespace Invixium.Integration
{
    internal class PairResolver
    {
        /// <summary>
        /// One row of the lookup table, holding StringTable ids rather than the strings themselves,
        /// so text is read only when a key is resolved.
        /// </summary>
        private sealed class Entry
        {
            /// <summary>
            /// The private Add helper always passes false for isEmpty; only the one row added
            /// directly in BuildEntries passes true.
            /// </summary>
            public Entry(int keyId, int nameId, int descriptionId, bool isEmpty)
            {
                KeyId = keyId;
                NameId = nameId;
                DescriptionId = descriptionId;
                IsEmpty = isEmpty;
            }

            /// <summary>
            /// Id of the key text. ResolvePair compares the key against this text after the hash
            /// lookup, so an entry is used only for its exact key.
            /// </summary>
            public int KeyId { get; }

            /// <summary>
            /// Id of the first string returned for a matched, non-empty entry.
            /// </summary>
            public int NameId { get; }

            /// <summary>
            /// Id of the second string returned for a matched, non-empty entry.
            /// </summary>
            public int DescriptionId { get; }

            /// <summary>
            /// When true, a matched key resolves to two empty strings and NameId and DescriptionId
            /// are never read; the one such row stores 0 for both.
            /// </summary>
            public bool IsEmpty { get; }
        }

        /// <summary>
        /// Built once, when the type is first initialized, and only read afterwards. Dictionary.Add
        /// throws on a repeated key, so a duplicate hash in BuildEntries would make the type
        /// initializer fail and leave every call to ResolvePair failing.
        /// </summary>
        private static readonly Dictionary<uint, Entry> Entries = BuildEntries();

        /// <summary>
        /// Item1 is the name and Item2 is the description. Both are empty for the row marked empty
        /// and fall back to the key for unknown keys.
        /// </summary>
        public static System.ValueTuple<string, string> ResolvePair(string key)
        {
            uint hash = Fnv1aHasher.Hash(key);
            Entry entry;
            // The hash only narrows the search. The ordinal == comparison against the stored key
            // text rejects a different key that happens to share the hash, and such a key takes
            // the fallback below. TryGetValue runs first, so StringTable is read only when a
            // candidate entry exists.
            if (Entries.TryGetValue(hash, out entry) && key == StringTable.ReadString(entry.KeyId))
            {
                // The empty row returns fixed empty strings without touching StringTable for its
                // zero ids.
                if (entry.IsEmpty)
                {
                    return new System.ValueTuple<string, string>("", "");
                }
                // For example, a key hashing to 2247118416 whose text equals ReadString(72443)
                // returns (ReadString(73799), ReadString(73848)).
                return new System.ValueTuple<string, string>(StringTable.ReadString(entry.NameId), StringTable.ReadString(entry.DescriptionId));
            }
            // Fallback for a key with no entry, or whose hash matched an entry stored for a
            // different key. The key is returned as the name, and the description is the key
            // followed by the string at id 91691.
            return new System.ValueTuple<string, string>(key, (key + StringTable.ReadString(91691)));
        }

        /// <summary>
        /// Each row pairs the hash of a key with the StringTable ids of that key, its name and its
        /// description. The hash must equal Fnv1aHasher.Hash of the text at the key id, or
        /// ResolvePair can never reach that row and returns the fallback instead.
        /// </summary>
        private static Dictionary<uint, Entry> BuildEntries()
        {
            var entries = new Dictionary<uint, Entry>();
            // Added directly rather than through Add because this is the only row with isEmpty set
            // to true.
            entries.Add(890022063u, new Entry(8850, 0, 0, true));
            // Name and description ids for each key are stored together in the row, so changing
            // one key's strings means editing only that row.
            Add(entries, 2247118416u, 72443, 73799, 73848);
            Add(entries, 601599958u, 72448, 74086, 74125);
            Add(entries, 584822339u, 72459, 74168, 74203);
            Add(entries, 568044720u, 72470, 74240, 74271);
            Add(entries, 685488053u, 72481, 74324, 74359);
            Add(entries, 651932815u, 72492, 74402, 74445);
            Add(entries, 735820910u, 72503, 74490, 74535);
            Add(entries, 517564768u, 72514, 74582, 74629);
            Add(entries, 534342387u, 72525, 74678, 74725);
            Add(entries, 618230482u, 72536, 74768, 74811);
            Add(entries, 651785720u, 72547, 74872, 74933);
            Add(entries, 668563339u, 72558, 75044, 75095);
            Add(entries, 2967538427u, 72569, 75136, 75185);
            Add(entries, 2950760808u, 72580, 75272, 75321);
            Add(entries, 3001093665u, 72591, 75469, 75506);
            Add(entries, 2984316046u, 72602, 75627, 75664);
            Add(entries, 3034648903u, 72613, 75789, 75828);
            Add(entries, 3017871284u, 72624, 75964, 76005);
            Add(entries, 3068204141u, 72635, 76183, 76220);
            Add(entries, 3051426522u, 72646, 76362, 76393);
            Add(entries, 2833317475u, 72657, 76589, 76618);
            Add(entries, 2816539856u, 72668, 76790, 76843);
            Add(entries, 719190386u, 72679, 77049, 77074);
            Add(entries, 3643927917u, 72690, 77163, 77210);
            Add(entries, 3191079299u, 72701, 77255, 77322);
            Add(entries, 3224634537u, 72712, 77423, 77474);
            Add(entries, 3241412156u, 72723, 77519, 77562);
            Add(entries, 1277989448u, 72734, 77623, 77662);
            Add(entries, 1294767067u, 72745, 77705, 77730);
            Add(entries, 1311544686u, 72756, 77835, 77894);
            Add(entries, 1345099924u, 72767, 78044, 78085);
            Add(entries, 1075608984u, 72778, 78281, 78318);
            Add(entries, 1125941841u, 72789, 78367, 78410);
            Add(entries, 1109164222u, 72800, 78437, 78474);
            Add(entries, 3581053135u, 72811, 78521, 78552);
            Add(entries, 3614608373u, 72822, 78583, 78614);
            Add(entries, 3715274087u, 72833, 78729, 78778);
            Add(entries, 3597977849u, 72844, 78835, 78884);
            Add(entries, 3581200230u, 72855, 78917, 78978);
            Add(entries, 3564422611u, 72866, 79013, 79070);
            Add(entries, 3547644992u, 72877, 79111, 79164);
            Add(entries, 3799309277u, 72888, 79201, 79254);
            Add(entries, 3782531658u, 72899, 79291, 79358);
            Add(entries, 1601691451u, 72910, 79411, 79468);
            Add(entries, 1685579546u, 72921, 79509, 79542);
            Add(entries, 1652024308u, 72932, 79698, 79755);
            Add(entries, 1668801927u, 72943, 79870, 79911);
            Add(entries, 1484248118u, 72954, 80010, 80065);
            Add(entries, 1501025737u, 72965, 80215, 80266);
            Add(entries, 1719281879u, 72976, 80506, 80537);
            Add(entries, 1702504260u, 72987, 80664, 80703);
            Add(entries, 1752837117u, 72998, 80826, 80861);
            Add(entries, 1736059498u, 73009, 80974, 81005);
            Add(entries, 1652171403u, 73020, 81189, 81228);
            Add(entries, 1635393784u, 73031, 81444, 81485);
            Add(entries, 1685726641u, 73042, 81681, 81730);
            Add(entries, 1668949022u, 73053, 81956, 82009);
            Add(entries, 1585060927u, 73064, 82295, 82338);
            Add(entries, 1568283308u, 73075, 82532, 82571);
            Add(entries, 2276868794u, 73086, 82939, 82978);
            Add(entries, 2260091175u, 73097, 83023, 83066);
            Add(entries, 2243313556u, 73108, 83115, 83152);
            Add(entries, 2226535937u, 73119, 83189, 83218);
            Add(entries, 2209758318u, 73130, 83265, 83302);
            Add(entries, 2192980699u, 73141, 83391, 83428);
            Add(entries, 2176203080u, 73152, 83505, 83560);
            Add(entries, 2159425461u, 73163, 83643, 83682);
            Add(entries, 2142647842u, 73174, 83765, 83792);
            Add(entries, 2192833604u, 73185, 83859, 83890);
            Add(entries, 2209611223u, 73196, 84022, 84063);
            Add(entries, 2372267704u, 73207, 84219, 84266);
            Add(entries, 560744060u, 73218, 84325, 84374);
            Add(entries, 611076917u, 73229, 84425, 84494);
            Add(entries, 594299298u, 73240, 84561, 84614);
            Add(entries, 510411203u, 73251, 84663, 84712);
            Add(entries, 493633584u, 73262, 84783, 84834);
            Add(entries, 543966441u, 73273, 84998, 85037);
            Add(entries, 527188822u, 73284, 85134, 85171);
            Add(entries, 711742631u, 73295, 85278, 85309);
            Add(entries, 1303052547u, 73306, 85495, 85538);
            Add(entries, 1319830166u, 73317, 85575, 85614);
            Add(entries, 1336607785u, 73328, 85663, 85702);
            Add(entries, 1353385404u, 73339, 85751, 85784);
            Add(entries, 1370163023u, 73350, 85811, 85844);
            Add(entries, 1386940642u, 73361, 85871, 85916);
            Add(entries, 1420495880u, 73372, 85985, 86024);
            Add(entries, 1437273499u, 73383, 86077, 86116);
            Add(entries, 1370310118u, 73394, 86169, 86196);
            Add(entries, 1353532499u, 73405, 86239, 86266);
            Add(entries, 1336754880u, 73416, 86311, 86342);
            Add(entries, 1454198213u, 73427, 86413, 86440);
            Add(entries, 1437420594u, 73438, 86565, 86582);
            Add(entries, 4278270030u, 73449, 86703, 86764);
            Add(entries, 4261492411u, 73460, 86839, 86902);
            Add(entries, 4244714792u, 73471, 86987, 87058);
            Add(entries, 67190829u, 73482, 87139, 87196);
            Add(entries, 50413210u, 73493, 87350, 87419);
            Add(entries, 33635591u, 73504, 87579, 87630);
            Add(entries, 1574448520u, 73515, 87713, 87748);
            Add(entries, 1624781377u, 73528, 87779, 87820);
            Add(entries, 1608003758u, 73541, 87952, 88009);
            Add(entries, 1658336615u, 73554, 88136, 88177);
            Add(entries, 1641558996u, 73567, 88309, 88348);
            Add(entries, 1691891853u, 73580, 88461, 88504);
            Add(entries, 1675114234u, 73593, 88621, 88648);
            Add(entries, 1457005187u, 73606, 88755, 88816);
            Add(entries, 1490413330u, 73619, 88970, 89003);
            Add(entries, 1456858092u, 73632, 89130, 89177);
            Add(entries, 1389747616u, 73645, 89294, 89327);
            Add(entries, 1406525235u, 73658, 89452, 89491);
            Add(entries, 1624634282u, 73671, 89604, 89649);
            Add(entries, 1974443869u, 73684, 89827, 89862);
            Add(entries, 1924111012u, 73697, 89998, 90047);
            Add(entries, 1940888631u, 73710, 90185, 90236);
            Add(entries, 1890555774u, 73723, 90366, 90421);
            Add(entries, 1907333393u, 73736, 90555, 90594);
            Add(entries, 1857000536u, 73749, 90709, 90766);
            Add(entries, 1873778155u, 73762, 90948, 91011);
            Add(entries, 1823445298u, 73775, 91207, 91270);
            Add(entries, 2243166461u, 73788, 91506, 91537);
            // The finished dictionary is assigned to the static Entries field and is not modified
            // afterwards.
            return entries;
        }

        /// <summary>
        /// Shortcut for rows that have both a name and a description. It shares Dictionary.Add's
        /// rule that each hash may appear only once.
        /// </summary>
        private static void Add(Dictionary<uint, Entry> entries, uint hash, int keyId, int nameId, int descriptionId)
        {
            entries.Add(hash, new Entry(keyId, nameId, descriptionId, false));
        }
    }
}
