/*
 * Holds integer command codes and limit values as compile-time constants, plus static predicates
 * that sort a code into groups. Each predicate checks a single int with an inclusive range, a
 * short equality chain or a switch over listed constants. None of them keeps state, so they can be
 * called in any order. The groups overlap: 560 passes both IsSpecialAckCode and IsSessionCode, and
 * 40, 42, 43 and 46 pass both IsEnrollmentCode and IsSmallCommandCode. Any int that is not one of
 * the declared code values returns false from every predicate.
 */
namespace Invixium.Integration
{
    internal class CommandCodes
    {
        /// <summary>
        /// Most codes come in runs of seven, such as 50–56, 100–106 and 120–126. The 20s, 30s, 40s,
        /// 80s and 90s list only selected members. Declaration order carries no meaning, because
        /// each value is a separate const.
        /// </summary>
        public const int CommandCode50 = 50;
        public const int CommandCode51 = 51;
        public const int CommandCode52 = 52;
        public const int CommandCode53 = 53;
        public const int CommandCode54 = 54;
        public const int CommandCode55 = 55;
        public const int CommandCode56 = 56;
        public const int CommandCode100 = 100;
        public const int CommandCode101 = 101;
        public const int CommandCode102 = 102;
        public const int CommandCode103 = 103;
        public const int CommandCode104 = 104;
        public const int CommandCode105 = 105;
        public const int CommandCode106 = 106;
        public const int CommandCode120 = 120;
        public const int CommandCode121 = 121;
        public const int CommandCode122 = 122;
        public const int CommandCode123 = 123;
        public const int CommandCode124 = 124;
        public const int CommandCode125 = 125;
        public const int CommandCode126 = 126;
        public const int CommandCode140 = 140;
        public const int CommandCode144 = 144;
        public const int CommandCode200 = 200;
        public const int CommandCode201 = 201;
        public const int CommandCode202 = 202;
        public const int CommandCode203 = 203;
        public const int CommandCode204 = 204;
        public const int CommandCode205 = 205;
        public const int CommandCode206 = 206;
        public const int CommandCode220 = 220;
        public const int CommandCode221 = 221;
        public const int CommandCode222 = 222;
        public const int CommandCode223 = 223;
        public const int CommandCode224 = 224;
        public const int CommandCode225 = 225;
        public const int CommandCode226 = 226;
        public const int CommandCode40 = 40;
        public const int CommandCode42 = 42;
        public const int CommandCode43 = 43;
        public const int CommandCode46 = 46;
        public const int CommandCode20 = 20;
        public const int CommandCode22 = 22;
        public const int CommandCode23 = 23;
        public const int CommandCode26 = 26;
        public const int CommandCode6 = 6;
        public const int CommandCode30 = 30;
        public const int CommandCode32 = 32;
        public const int CommandCode33 = 33;
        public const int CommandCode36 = 36;
        public const int CommandCode16 = 16;
        /// <summary>
        /// Limit constants are plain values. Several repeat another's value, so they compare equal:
        /// Limit50000 and Limit50000Alt are both 50000, and Limit100000, Limit100000Alt and
        /// Limit100000Alt2 are all 100000.
        /// </summary>
        public const int Limit25000 = 25000;
        public const int Limit10000 = 10000;
        public const int Limit50000 = 50000;
        public const int Limit5000 = 5000;
        public const int Limit500 = 500;
        public const int Limit50000Alt = 50000;
        public const int Limit5000Alt = 5000;
        public const int Limit100000 = 100000;
        public const int Limit500000 = 500000;
        public const int Limit100000Alt = 100000;
        public const int Limit500000Alt = 500000;
        public const int Limit25000Alt = 25000;
        public const int Limit100000Alt2 = 100000;
        public const int Limit1000000 = 1000000;
        /// <summary>
        /// CommandCode6Alt has the same value as CommandCode6. Putting both as case labels in one
        /// switch would not compile, because they would be duplicate cases.
        /// </summary>
        public const int CommandCode0 = 0;
        public const int CommandCode1 = 1;
        public const int CommandCode2 = 2;
        public const int CommandCode3 = 3;
        public const int CommandCode4 = 4;
        public const int CommandCode5 = 5;
        public const int CommandCode6Alt = 6;
        public const int CommandCode900 = 900;
        public const int CommandCode901 = 901;
        public const int CommandCode902 = 902;
        public const int CommandCode300 = 300;
        public const int CommandCode301 = 301;
        public const int CommandCode302 = 302;
        public const int CommandCode303 = 303;
        public const int CommandCode304 = 304;
        public const int CommandCode305 = 305;
        public const int CommandCode306 = 306;
        public const int CommandCode320 = 320;
        public const int CommandCode321 = 321;
        public const int CommandCode322 = 322;
        public const int CommandCode323 = 323;
        public const int CommandCode324 = 324;
        public const int CommandCode325 = 325;
        public const int CommandCode326 = 326;
        public const int CommandCode400 = 400;
        public const int CommandCode401 = 401;
        public const int CommandCode402 = 402;
        public const int CommandCode403 = 403;
        public const int CommandCode404 = 404;
        public const int CommandCode405 = 405;
        public const int CommandCode406 = 406;
        public const int CommandCode420 = 420;
        public const int CommandCode421 = 421;
        public const int CommandCode422 = 422;
        public const int CommandCode423 = 423;
        public const int CommandCode424 = 424;
        public const int CommandCode425 = 425;
        public const int CommandCode426 = 426;
        /// <summary>
        /// The 5xx codes are declared out of numeric order. The sync, ack and session predicates
        /// test 500, 501, 504, 541, 544, 560, 561 and 564 from this group.
        /// </summary>
        public const int CommandCode541 = 541;
        public const int CommandCode544 = 544;
        public const int CommandCode501 = 501;
        public const int CommandCode504 = 504;
        public const int CommandCode561 = 561;
        public const int CommandCode564 = 564;
        public const int CommandCode500 = 500;
        public const int CommandCode540 = 540;
        public const int CommandCode560 = 560;
        public const int CommandCode700 = 700;
        public const int CommandCode701 = 701;
        public const int CommandCode702 = 702;
        public const int CommandCode703 = 703;
        public const int CommandCode704 = 704;
        public const int CommandCode705 = 705;
        public const int CommandCode706 = 706;
        public const int CommandCode80 = 80;
        public const int CommandCode81 = 81;
        public const int CommandCode84 = 84;
        public const int CommandCode90 = 90;
        public const int CommandCode91 = 91;
        public const int CommandCode94 = 94;

        /// <summary>
        /// True for four inclusive ranges, x20 to x26 with x equal to 1, 2, 3 or 4. For example,
        /// 123 falls in 120–126 and returns true. 119 and 127 fall in no range and return false,
        /// and so does 520, because no 5xx range is checked.
        /// </summary>
        public static bool IsUpdateCode(int code)
        {
            return (code >= CommandCode120 && code <= CommandCode126)
                || (code >= CommandCode220 && code <= CommandCode226)
                || (code >= CommandCode320 && code <= CommandCode326)
                || (code >= CommandCode420 && code <= CommandCode426);
        }

        /// <summary>
        /// Matches exactly 541, 544 and 560. Neighbours such as 540 and 561 return false.
        /// </summary>
        public static bool IsSpecialAckCode(int code)
        {
            return code == CommandCode541 || code == CommandCode544 || code == CommandCode560;
        }

        /// <summary>
        /// Matches 560, 561 and 564. Because 560 is shared with IsSpecialAckCode, a caller that
        /// tests both sees true from each, and the order of its checks decides which branch runs.
        /// </summary>
        public static bool IsSessionCode(int code)
        {
            return code == CommandCode560 || code == CommandCode561 || code == CommandCode564;
        }

        /// <summary>
        /// A switch over 58 listed codes. In each seven-code run, only the members ending in 1, 3,
        /// 4 and 6 are included: 101, 103, 104 and 106 return true, while 100, 102 and 105 return
        /// false. 6, 16, 144 and 900–902 are also included. 500, 540 and 560 are absent, so 560
        /// passes IsSpecialAckCode and IsSessionCode but returns false here.
        /// </summary>
        public static bool IsKnownCommandCode(int code)
        {
            switch (code)
            {
                case CommandCode6:
                case CommandCode16:
                case CommandCode23:
                case CommandCode26:
                case CommandCode33:
                case CommandCode36:
                case CommandCode43:
                case CommandCode46:
                case CommandCode51:
                case CommandCode53:
                case CommandCode54:
                case CommandCode56:
                case CommandCode101:
                case CommandCode103:
                case CommandCode104:
                case CommandCode106:
                case CommandCode121:
                case CommandCode123:
                case CommandCode124:
                case CommandCode126:
                case CommandCode144:
                case CommandCode201:
                case CommandCode203:
                case CommandCode204:
                case CommandCode206:
                case CommandCode221:
                case CommandCode223:
                case CommandCode224:
                case CommandCode226:
                case CommandCode301:
                case CommandCode303:
                case CommandCode304:
                case CommandCode306:
                case CommandCode321:
                case CommandCode323:
                case CommandCode324:
                case CommandCode326:
                case CommandCode401:
                case CommandCode403:
                case CommandCode404:
                case CommandCode406:
                case CommandCode421:
                case CommandCode423:
                case CommandCode424:
                case CommandCode426:
                case CommandCode501:
                case CommandCode504:
                case CommandCode541:
                case CommandCode544:
                case CommandCode561:
                case CommandCode564:
                case CommandCode701:
                case CommandCode703:
                case CommandCode704:
                case CommandCode706:
                case CommandCode900:
                case CommandCode901:
                case CommandCode902:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Inclusive range 900–902, the same three values that IsKnownCommandCode lists at its end.
        /// </summary>
        public static bool IsTemplateCode(int code)
        {
            return code >= CommandCode900 && code <= CommandCode902;
        }

        /// <summary>
        /// Only 40, 42, 43 and 46. Each of these also passes IsSmallCommandCode, but only 43 and 46
        /// pass IsKnownCommandCode.
        /// </summary>
        public static bool IsEnrollmentCode(int code)
        {
            switch (code)
            {
                case CommandCode40:
                case CommandCode42:
                case CommandCode43:
                case CommandCode46:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Fourteen codes: 6, 16 and the listed 20s, 30s and 40s members. 20, 22, 30, 32, 40 and 42
        /// pass here but return false from IsKnownCommandCode.
        /// </summary>
        public static bool IsSmallCommandCode(int code)
        {
            switch (code)
            {
                case CommandCode6:
                case CommandCode16:
                case CommandCode20:
                case CommandCode22:
                case CommandCode23:
                case CommandCode26:
                case CommandCode30:
                case CommandCode32:
                case CommandCode33:
                case CommandCode36:
                case CommandCode40:
                case CommandCode42:
                case CommandCode43:
                case CommandCode46:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Matches 500, 501 and 504. 500 returns false from every other predicate in this class,
        /// while 501 and 504 also pass IsKnownCommandCode.
        /// </summary>
        public static bool IsSyncCode(int code)
        {
            return code == CommandCode500 || code == CommandCode501 || code == CommandCode504;
        }

        /// <summary>
        /// The inclusive range 700–706 covers all seven declared 7xx codes, including 700, 702 and
        /// 705, which IsKnownCommandCode leaves out.
        /// </summary>
        public static bool IsDeviceSettingCode(int code)
        {
            return code >= CommandCode700 && code <= CommandCode706;
        }

        /// <summary>
        /// Matches 80, 81 and 84 only. 82 and 83 return false even though they lie between those
        /// values.
        /// </summary>
        public static bool IsDisplayCode(int code)
        {
            return code == CommandCode80 || code == CommandCode81 || code == CommandCode84;
        }
    }
}
