/*
 * Loads custom Wiegand card format definitions from a JSON file under the application's
 * ConfigurationFiles folder and rebuilds the cached list in CardFormats.Item2, setting
 * CardFormats.Item1 from the file's HasCardFormats flag. Each JSON entry becomes a WiegandValues
 * object whose even-parity, ID and odd-parity bit positions are turned into packed bitmasks. The
 * helpers form one pipeline: ConvertToIntArr parses position strings, ToBitmask marks them in a
 * 512-entry map from CreateFalseBitMap, and PackBits turns that map into bytes. Errors are logged
 * rather than thrown, so a bad entry is skipped while the rest still load.
 */
using IR.Integration.Util;
using IR.Integriti.Integration.Interface;
using Invixium.Integration;
using InvixiumBiometricPlugin.Models;
using InvixiumBiometricPlugin.Models.BiometricsSDK;
using JalviTix.Business.SDK.Data;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Runtime.ExceptionServices;
using static System.Net.Mime.MediaTypeNames;

namespace InvixiumBiometricPlugin
{
    public partial class InvixiumIntegrationParent : IDisposable
    {
        internal void LoadCardFormats()
        {
            try
            {
                //---Get Card Format Details JSON file path
                var cardFormatDetailsFile = System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigurationFiles", "Card_Format_Details", StringTable.Get(33563), "Card_Format_Details.json");
                // Callers never see this exception; the outer catch logs it, and the cache is left
                // untouched because the clear below has not run yet.
                if (!System.IO.File.Exists(cardFormatDetailsFile))
                    throw new Exception("Card Format Details JSON file does not exist!");

                //---Deserialize Card Format JSON file
                var cardFormatConfig = JsonConvert.DeserializeObject<CardLoadConfiguration>(System.IO.File.ReadAllText(cardFormatDetailsFile));

                //---Check cached custom card formats
                var cachedCustomCardFormatDetailslist = CardFormats.Item2;
                // Clearing first makes a reload replace the cached formats instead of appending to
                // them; new entries go into this same list through CardFormats.Item2.
                cachedCustomCardFormatDetailslist?.Clear();

                //---Check null
                if (cardFormatConfig.CardFormats != null)
                {
                    // Set only when the format list is present, so a file without CardFormats
                    // leaves Item1 at its previous value and the cache empty.
                    CardFormats.Item1 = cardFormatConfig.HasCardFormats;

                    foreach (CardFormat item in cardFormatConfig.CardFormats)
                    {
                        // A failure inside one format, such as a non-numeric position or a
                        // repeated ByteDigit that makes Dictionary.Add throw, drops only that
                        // format.
                        try
                        {
                            //---Create a new Wiegand Values object
                            WiegandValues cardFormatDetail = new()
                            {
                                WiegandType = WiegandType.Custom,
                                Name = item.CardFormatName,
                                NoOfBits = (ushort)item.TotalBits,
                                LeadingParityBitCount = (sbyte)item.LeadingE,
                                BitsForEvenParityMaskCalc = new Dictionary<int, byte[]>(),
                            };

                            //---Even Parities positions
                            if (!string.IsNullOrEmpty(item.E1))
                                cardFormatDetail.BitsForEvenParityMaskCalc[0] = ToBitmask(ConvertToIntArr(item.E1.Split(new[] { CardLoadConfiguration.CardFormatParitySeparator }, StringSplitOptions.RemoveEmptyEntries)));
                            if (!string.IsNullOrEmpty(item.E2))
                                cardFormatDetail.BitsForEvenParityMaskCalc[1] = ToBitmask(ConvertToIntArr(item.E2.Split(new[] { CardLoadConfiguration.CardFormatParitySeparator }, StringSplitOptions.RemoveEmptyEntries)));
                            // Key 2 is always present as a 64-byte mask with no bits set, while
                            // keys 0 and 1 exist only when E1 or E2 has text; EvenParityMask just
                            // after is likewise 64 zero bytes whatever E1 and E2 hold.
                            cardFormatDetail.BitsForEvenParityMaskCalc[2] = ToBitmask(Array.Empty<int>());

                            //---Even parities as a byte[]
                            cardFormatDetail.EvenParityMask = PackBits(CreateFalseBitMap());

                            //---IDB
                            var idValues = new Dictionary<int, byte[]>();
                            if (item.IDB != null && item.IDB.Length > 0)
                            {
                                // The sort uses concatenated strings, so it is text order:
                                // ByteDigit "10" with BitDigit "0" ("100") comes before ByteDigit
                                // "2" with BitDigit "5" ("25"). Neither the mask nor the
                                // dictionary depends on this order.
                                var idBits = item.IDB.OrderBy(x => $"{x.ByteDigit}{x.BitDigit}").ToList();
                                // This mask marks the ID bit positions.
                                cardFormatDetail.IdBitsMask = ToBitmask(ConvertToIntArr(idBits.Select(x => x.ByteDigit)));
                                foreach (var bp in idBits)
                                {
                                    // Each ID entry maps its parsed ByteDigit to a mask of the bit
                                    // positions listed in its Index string.
                                    var biIndex = ConvertToIntArr(bp.Index.Split(new[] { CardLoadConfiguration.CardFormatParitySeparator }, StringSplitOptions.RemoveEmptyEntries));
                                    int byteIndex = int.Parse(bp.ByteDigit);
                                    idValues.Add(byteIndex, ToBitmask(biIndex));
                                }
                            }
                            cardFormatDetail.IdValuesByteArr = idValues;

                            //---ODB
                            var odbValues = new Dictionary<int, byte[]>();
                            if (item.ODB != null && item.ODB.Length > 0)
                            {
                                var odbBits = item.ODB.OrderBy(x => $"{x.ByteDigit}{x.BitDigit}").ToList();
                                // Mirrors the ID block: the ByteDigit values mark the odd parity
                                // positions, so ByteDigits "0" and "3" give a first byte of 0x09,
                                // and each entry's Index list becomes its own mask keyed by
                                // ByteDigit.
                                cardFormatDetail.OddParityMask = ToBitmask(ConvertToIntArr(odbBits.Select(x => x.ByteDigit)));
                                foreach (var bp in odbBits)
                                {
                                    var biIndex = ConvertToIntArr(bp.Index.Split(new[] { CardLoadConfiguration.CardFormatParitySeparator }, StringSplitOptions.RemoveEmptyEntries));
                                    int byteIndex = int.Parse(bp.ByteDigit);
                                    odbValues.Add(byteIndex, ToBitmask(biIndex));
                                }
                            }
                            // Both dictionaries are assigned even when empty, so IDB or ODB being
                            // absent gives an empty map; IdBitsMask and OddParityMask stay unset
                            // in that case.
                            cardFormatDetail.BitsForOddParityMaskCalc = odbValues;

                            //---Create wiegand card format details
                            CardFormatDetails cardFormatDefinition = new()
                            {
                                CardFormatDetail = cardFormatDetail,
                                CardFormatName = item.DisplayName,
                            };

                            //---Add cached wiegand card format details custom
                            CardFormats.Item2.Add(cardFormatDefinition);
                        }
                        catch (Exception ex)
                        {
                            // The format name is included so the skipped entry can be found in the
                            // log.
                            logger.Log(IR.Logging.LogLevel.Error, string.Format("{0} > {1} > {2} - {3}", ErrorTags.WARN, ErrorTags.CONFIGURATIONERROR, item.CardFormatName, ex));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                logger.Log(IR.Logging.LogLevel.Error, string.Format("{0} > {1} - {2}", ErrorTags.WARN, ErrorTags.CONFIGURATIONERROR, ex));
            }
        }

        public IEnumerable<int> ConvertToIntArr(IEnumerable<string> arr)
        {
            // Select defers parsing, so a non-numeric string throws FormatException only when
            // ToBitmask enumerates the result, which lands in the per-format catch. Null input
            // yields an empty sequence.
            return arr?.Select(x => int.Parse(x)) ?? Array.Empty<int>();
        }

        /// <summary>
        /// Null or empty input gives 64 zero bytes; repeated indexes are harmless because the
        /// indexer just sets true again.
        /// </summary>
        private byte[] ToBitmask(IEnumerable<int> indexes)
        {
            var dic = CreateFalseBitMap();

            if (indexes != null)
            {
                using (var indexEnumerator = indexes.GetEnumerator())
                {
                    while (indexEnumerator.MoveNext())
                    {
                        // An index of 512 or more adds a new key through the indexer, so the
                        // packed array grows: index 600 gives 76 bytes instead of 64.
                        var index = indexEnumerator.Current;

                        //---Trigger key value
                        dic[index] = true;
                    }
                }
            }

            return PackBits(dic);
        }

        //---Returns 512 bit dictionary
        private static Dictionary<int, bool> CreateFalseBitMap()
        {
            var dic = new Dictionary<int, bool>();

            // Keys 0 to 511 make PackBits return 64 bytes, so masks built from this map share that
            // length unless ToBitmask adds a higher key.
            var bitCount = 512;
            for (int i = 0; i < bitCount; i++)
            {
                //---Initialise the Dictionary with 512 lengths
                dic.Add(i, false);
            }
            return dic;
        }

        /// <summary>
        /// The array length comes from the largest key, not from how many values are true: a
        /// largest key of 511 gives 511 / 8 + 1 = 64 bytes.
        /// </summary>
        private static byte[] PackBits(Dictionary<int, bool> valuePairs)
        {
            //---Create a byte array
            byte[] dataBytes = new byte[(valuePairs.Keys.Max() / 8) + 1];

            //---Get a pair of key value from data bytes
            foreach (KeyValuePair<int, bool> pair in valuePairs)
            {
                //---Check if the key is triggered
                if (pair.Value == true)
                {
                    //---Get the key of the pair
                    int bitPosition = pair.Key;

                    //---Get the index of data in the bytes
                    int dataIndex = bitPosition / 8;

                    //---Get the exact bit of the byte
                    int dataBitPosition = bitPosition % 8;

                    // Bits fill each byte from the least significant end: position 9 lands in byte
                    // 1 as 1 << 1, which is 0x02.
                    dataBytes[dataIndex] |= (byte)(1 << dataBitPosition);
                }
            }

            //---Return bytes
            return dataBytes;
        }
    }
}
