/*
 * Fills and returns the plugin's string-to-string lookup table, kept in the shared configValues
 * field of the partial InvixiumIntegrationParent class. The first call that finds the table empty
 * adds a fixed list of key/value pairs, each side fetched from StringTable by a numeric index.
 * Later calls find entries and return the same dictionary straight away, so the fill runs once per
 * instance. Any exception while adding ends the fill early and is written to the logger at trace
 * level, not thrown. The caller gets back the field itself, so changes made through that reference
 * also change the table every later call sees.
 */
using System;
using System.Collections.Generic;
using Invixium.Integration;
using IR.Logging;

namespace InvixiumBiometricPlugin
{
    public partial class InvixiumIntegrationParent : IDisposable
    {
        /// <summary>
        /// Returns the shared configValues dictionary, filling it on first use. The caller always
        /// receives the field's current reference, never a new dictionary. If the fill fails
        /// partway, the entries added before the failure stay in place and are what gets returned.
        /// No exception reaches the caller, so the only signal of a failed fill is the trace log
        /// entry and a smaller table.
        /// </summary>
        internal Dictionary<string, string> BuildLookupTable()
        {
            // The null-conditional makes Count a nullable int; if configValues is null the lifted
            // comparison is false, so the early return is skipped just as it is for an empty
            // dictionary. Any non-empty table counts as already built, whether it was filled here
            // or by other code. A partial table left by an earlier failed fill is therefore
            // returned as it is, and the Add sequence is not attempted again.
            if (configValues?.Count > 0)
            {
                // Returning here keeps repeated calls cheap and keeps the Add sequence from
                // running a second time. A second run would fail on the first Add, because every
                // key would already be present.
                return configValues;
            }
            // The whole Add sequence sits in one try block, so a single failing Add stops all the
            // pairs written after it, not just that one pair.
            try
            {
                // Each Add takes the key from the first StringTable index and the value from the
                // second. Here that is key index 25260 and value index 25281. Dictionary.Add
                // throws ArgumentException when the key already exists, so every key string must
                // differ from all the other keys in the list. There are 139 Add calls in total, so
                // a complete fill leaves 139 entries.
                configValues
                    .Add(StringTable.Get(25260), StringTable.Get(25281));
                configValues
                    .Add(StringTable.Get(25302), StringTable.Get(25323));
                configValues
                    .Add(StringTable.Get(25344), StringTable.Get(25363));
                configValues
                    .Add(StringTable.Get(25382), StringTable.Get(25405));
                configValues
                    .Add(StringTable.Get(25428), StringTable.Get(25463));
                configValues
                    .Add(StringTable.Get(25498), StringTable.Get(25517));
                configValues
                    .Add(StringTable.Get(25536), StringTable.Get(25555));
                configValues
                    .Add(StringTable.Get(25574), StringTable.Get(25603));
                configValues
                    .Add(StringTable.Get(25632), StringTable.Get(25651));
                configValues
                    .Add(StringTable.Get(25670), StringTable.Get(25701));
                configValues
                    .Add(StringTable.Get(25732), StringTable.Get(25755));
                configValues
                    .Add(StringTable.Get(25778), StringTable.Get(25813));
                configValues
                    .Add(StringTable.Get(25848), StringTable.Get(25869));
                configValues
                    .Add(StringTable.Get(25890), StringTable.Get(25929));
                configValues
                    .Add(StringTable.Get(25968), StringTable.Get(26007));
                configValues
                    .Add(StringTable.Get(26046), StringTable.Get(26075));
                configValues
                    .Add(StringTable.Get(26104), StringTable.Get(26125));
                configValues
                    .Add(StringTable.Get(26146), StringTable.Get(26181));
                configValues
                    .Add(StringTable.Get(26216), StringTable.Get(26253));
                configValues
                    .Add(StringTable.Get(26290), StringTable.Get(26331));
                configValues
                    .Add(StringTable.Get(26372), StringTable.Get(26401));
                configValues
                    .Add(StringTable.Get(26430), StringTable.Get(26479));
                configValues
                    .Add(StringTable.Get(26524), StringTable.Get(26545));
                configValues
                    .Add(StringTable.Get(26566), StringTable.Get(26595));
                configValues
                    .Add(StringTable.Get(26624), StringTable.Get(26653));
                configValues
                    .Add(StringTable.Get(26682), StringTable.Get(26715));
                configValues
                    .Add(StringTable.Get(26748), StringTable.Get(26777));
                configValues
                    .Add(StringTable.Get(26806), StringTable.Get(26835));
                configValues
                    .Add(StringTable.Get(26864), StringTable.Get(26895));
                configValues
                    .Add(StringTable.Get(26926), StringTable.Get(26957));
                configValues
                    .Add(StringTable.Get(26988), StringTable.Get(27021));
                configValues
                    .Add(StringTable.Get(27054), StringTable.Get(27093));
                configValues
                    .Add(StringTable.Get(27132), StringTable.Get(27159));
                configValues
                    .Add(StringTable.Get(27186), StringTable.Get(27219));
                configValues
                    .Add(StringTable.Get(27252), StringTable.Get(27293));
                configValues
                    .Add(StringTable.Get(27334), StringTable.Get(27371));
                configValues
                    .Add(StringTable.Get(27408), StringTable.Get(27439));
                configValues
                    .Add(StringTable.Get(27470), StringTable.Get(27511));
                configValues
                    .Add(StringTable.Get(27552), StringTable.Get(27583));
                configValues
                    .Add(StringTable.Get(27614), StringTable.Get(27649));
                configValues
                    .Add(StringTable.Get(27684), StringTable.Get(27719));
                configValues
                    .Add(StringTable.Get(27754), StringTable.Get(27799));
                configValues
                    .Add(StringTable.Get(27844), StringTable.Get(27863));
                configValues
                    .Add(StringTable.Get(27882), StringTable.Get(27921));
                configValues
                    .Add(StringTable.Get(27960), StringTable.Get(27991));
                configValues
                    .Add(StringTable.Get(28022), StringTable.Get(28059));
                configValues
                    .Add(StringTable.Get(28096), StringTable.Get(28123));
                configValues
                    .Add(StringTable.Get(28150), StringTable.Get(28185));
                configValues
                    .Add(StringTable.Get(28220), StringTable.Get(28243));
                configValues
                    .Add(StringTable.Get(28264), StringTable.Get(28295));
                configValues
                    .Add(StringTable.Get(28326), StringTable.Get(28355));
                configValues
                    .Add(StringTable.Get(28384), StringTable.Get(28409));
                configValues
                    .Add(StringTable.Get(28434), StringTable.Get(28457));
                configValues
                    .Add(StringTable.Get(28478), StringTable.Get(28511));
                configValues
                    .Add(StringTable.Get(28544), StringTable.Get(28567));
                configValues
                    .Add(StringTable.Get(28590), StringTable.Get(28629));
                configValues
                    .Add(StringTable.Get(28668), StringTable.Get(28695));
                configValues
                    .Add(StringTable.Get(28722), StringTable.Get(28753));
                configValues
                    .Add(StringTable.Get(28784), StringTable.Get(28809));
                configValues
                    .Add(StringTable.Get(28834), StringTable.Get(28871));
                configValues
                    .Add(StringTable.Get(28908), StringTable.Get(28949));
                configValues
                    .Add(StringTable.Get(28990), StringTable.Get(29029));
                configValues
                    .Add(StringTable.Get(29068), StringTable.Get(29101));
                configValues
                    .Add(StringTable.Get(29134), StringTable.Get(29167));
                configValues
                    .Add(StringTable.Get(29200), StringTable.Get(29241));
                configValues
                    .Add(StringTable.Get(29282), StringTable.Get(29315));
                configValues
                    .Add(StringTable.Get(29348), StringTable.Get(29385));
                configValues
                    .Add(StringTable.Get(29422), StringTable.Get(29455));
                configValues
                    .Add(StringTable.Get(29488), StringTable.Get(29525));
                // This is the 70th of the 139 pairs, using key index 29562 and value index 29587.
                // The worked example above traces what happens to the table if this call throws.
                configValues
                    .Add(StringTable.Get(29562), StringTable.Get(29587));
                configValues
                    .Add(StringTable.Get(29612), StringTable.Get(29633));
                configValues
                    .Add(StringTable.Get(29654), StringTable.Get(29683));
                configValues
                    .Add(StringTable.Get(29712), StringTable.Get(29733));
                configValues
                    .Add(StringTable.Get(29754), StringTable.Get(29775));
                configValues
                    .Add(StringTable.Get(29796), StringTable.Get(29827));
                configValues
                    .Add(StringTable.Get(29858), StringTable.Get(29891));
                configValues
                    .Add(StringTable.Get(29924), StringTable.Get(29947));
                configValues
                    .Add(StringTable.Get(29970), StringTable.Get(30001));
                configValues
                    .Add(StringTable.Get(30032), StringTable.Get(30061));
                configValues
                    .Add(StringTable.Get(30090), StringTable.Get(30115));
                configValues
                    .Add(StringTable.Get(30140), StringTable.Get(30169));
                configValues
                    .Add(StringTable.Get(30198), StringTable.Get(30219));
                configValues
                    .Add(StringTable.Get(30240), StringTable.Get(30273));
                configValues
                    .Add(StringTable.Get(30306), StringTable.Get(30339));
                configValues
                    .Add(StringTable.Get(30372), StringTable.Get(30391));
                configValues
                    .Add(StringTable.Get(30410), StringTable.Get(30435));
                configValues
                    .Add(StringTable.Get(30460), StringTable.Get(30485));
                configValues
                    .Add(StringTable.Get(30510), StringTable.Get(30535));
                configValues
                    .Add(StringTable.Get(30560), StringTable.Get(30579));
                configValues
                    .Add(StringTable.Get(30598), StringTable.Get(30619));
                configValues
                    .Add(StringTable.Get(30640), StringTable.Get(30663));
                configValues
                    .Add(StringTable.Get(30686), StringTable.Get(30713));
                configValues
                    .Add(StringTable.Get(30740), StringTable.Get(30765));
                configValues
                    .Add(StringTable.Get(30790), StringTable.Get(30817));
                configValues
                    .Add(StringTable.Get(30844), StringTable.Get(30873));
                configValues
                    .Add(StringTable.Get(30902), StringTable.Get(30927));
                configValues
                    .Add(StringTable.Get(30952), StringTable.Get(30989));
                configValues
                    .Add(StringTable.Get(31026), StringTable.Get(31053));
                configValues
                    .Add(StringTable.Get(31080), StringTable.Get(31101));
                configValues
                    .Add(StringTable.Get(31122), StringTable.Get(31147));
                configValues
                    .Add(StringTable.Get(31172), StringTable.Get(31205));
                configValues
                    .Add(StringTable.Get(31238), StringTable.Get(31263));
                configValues
                    .Add(StringTable.Get(31288), StringTable.Get(31317));
                configValues
                    .Add(StringTable.Get(31346), StringTable.Get(31379));
                configValues
                    .Add(StringTable.Get(31412), StringTable.Get(31439));
                // Adding a new pair anywhere in this list needs two StringTable indices, one for
                // the key and one for the value. The key must not collide with any existing key,
                // otherwise the fill stops at that call and every later pair is dropped.
                configValues
                    .Add(StringTable.Get(31466), StringTable.Get(31485));
                configValues
                    .Add(StringTable.Get(31504), StringTable.Get(31537));
                configValues
                    .Add(StringTable.Get(31570), StringTable.Get(31591));
                configValues
                    .Add(StringTable.Get(31612), StringTable.Get(31635));
                configValues
                    .Add(StringTable.Get(31658), StringTable.Get(31687));
                configValues
                    .Add(StringTable.Get(31716), StringTable.Get(31743));
                configValues
                    .Add(StringTable.Get(31770), StringTable.Get(31795));
                configValues
                    .Add(StringTable.Get(31820), StringTable.Get(31843));
                configValues
                    .Add(StringTable.Get(31866), StringTable.Get(31897));
                configValues
                    .Add(StringTable.Get(31928), StringTable.Get(31953));
                configValues
                    .Add(StringTable.Get(31978), StringTable.Get(32009));
                configValues
                    .Add(StringTable.Get(32040), StringTable.Get(32069));
                configValues
                    .Add(StringTable.Get(32098), StringTable.Get(32129));
                configValues
                    .Add(StringTable.Get(32160), StringTable.Get(32197));
                configValues
                    .Add(StringTable.Get(32234), StringTable.Get(32263));
                configValues
                    .Add(StringTable.Get(32292), StringTable.Get(32323));
                configValues
                    .Add(StringTable.Get(32354), StringTable.Get(32381));
                configValues
                    .Add(StringTable.Get(32408), StringTable.Get(32431));
                configValues
                    .Add(StringTable.Get(32454), StringTable.Get(32481));
                configValues
                    .Add(StringTable.Get(32508), StringTable.Get(32539));
                configValues
                    .Add(StringTable.Get(32570), StringTable.Get(32595));
                configValues
                    .Add(StringTable.Get(32620), StringTable.Get(32643));
                configValues
                    .Add(StringTable.Get(32666), StringTable.Get(32699));
                configValues
                    .Add(StringTable.Get(32732), StringTable.Get(32753));
                configValues
                    .Add(StringTable.Get(32774), StringTable.Get(32799));
                configValues
                    .Add(StringTable.Get(32824), StringTable.Get(32851));
                configValues
                    .Add(StringTable.Get(32878), StringTable.Get(32913));
                configValues
                    .Add(StringTable.Get(32948), StringTable.Get(32973));
                configValues
                    .Add(StringTable.Get(32998), StringTable.Get(33029));
                configValues
                    .Add(StringTable.Get(33060), StringTable.Get(33087));
                configValues
                    .Add(StringTable.Get(33114), StringTable.Get(33145));
                configValues
                    .Add(StringTable.Get(33176), StringTable.Get(33213));
                configValues
                    .Add(StringTable.Get(33250), StringTable.Get(33277));
                // This is the last pair, with key index 33304 and value index 33319. Reaching the
                // end of the block without an exception means all 139 entries were added.
                configValues
                    .Add(StringTable.Get(33304), StringTable.Get(33319));
            }
            catch (Exception ex)
            {
                // Any exception, including ArgumentException from a duplicate key or any failure
                // raised inside StringTable.Get, is logged here at TRACE level and is not
                // rethrown. The message comes from the format string at index 33334, filled with
                // two more table strings and the exception object. string.Format calls ToString on
                // the exception, so its type and message end up in the log text.
                logger.Log(LogLevel.TRACE, string.Format(StringTable.Get(33334),
                        StringTable.Get(10527), StringTable.Get(33484), ex));
            }

            // Reached both after a full fill and after a caught exception, so the result may hold
            // anywhere from zero to 139 entries. It is the field's own reference, and any changes
            // the caller makes to it carry through to every later call.
            return configValues;
        }
    }
}
