using System.Collections.Generic;
using System.Linq;

namespace Static
{
    /// <summary>
    /// The games, named as their SceneName_ properties and valued with their server game type IDs.
    /// </summary>
    public enum GameType
    {
        GM_9 = 1,
        GM_DC = 2,
        GM_TCA = 3,
        GM_AR = 4,
        GM_ER = 5,
        GM_MR = 6,
        GM_12 = 7,
        GM_16 = 8,
        GM_24 = 9,
        GM_12Twist = 10,
        GM_DCT = 11,
        GM_TCT = 12,
        GM_52 = 13,
        GM_16T = 14,
        GM_9T = 15,
        GM_LCHR = 18,
        GM_120 = 19,
        GM_LC10 = 26,
        GM_LC12 = 27,
        GM_LCAB = 28,
        GM_Rashi = 29,
        CA = 30,
        GM_20 = 31,
        GM_LCCard = 32
    }

    /// <summary>
    /// The rings of the single, double and triple wheels.
    /// </summary>
    public enum WheelPosition
    {
        Single,
        Double,
        Triple
    }

    public static class Static_ResultList
    {
        static readonly string[] Digits = Numbers(0, 9);

        /// <summary>
        /// The symbols of each game's wheel, in the order they stand on it. The digit games show
        /// the same list on every ring.
        /// </summary>
        static readonly Dictionary<GameType, string[]> WheelSymbols = new Dictionary<GameType, string[]>
        {
            { GameType.GM_9, Digits },
            { GameType.GM_DC, Digits },
            { GameType.GM_TCA, Digits },
            { GameType.GM_9T, Digits },
            { GameType.GM_DCT, Digits },
            { GameType.GM_TCT, Digits },
            { GameType.GM_ER, Numbers(0, 36) },
            { GameType.GM_AR, new[] { "0", "00" }.Concat(Numbers(1, 36)).ToArray() },
            { GameType.GM_MR, Numbers(0, 12) },
            { GameType.GM_LC12, Numbers(1, 12) },
        };

        /// <summary>
        /// The multipliers on the slots' third reel: "N" for none, then "2X" to "10X".
        /// </summary>
        static readonly string[] Multipliers = new[] { "N" }.Concat(Enumerable.Range(2, 9).Select(x => x + "X")).ToArray();

        static string[] Numbers(int from, int to)
        {
            return Enumerable.Range(from, to - from + 1).Select(x => x.ToString()).ToArray();
        }

        /// <summary>
        /// Where the symbol stands on the game's wheel: its index times 360 over the symbol count.
        /// A symbol that the game's list lacks is looked up among the multipliers.
        /// </summary>
        public static int GetWheelAngle(GameType gameType, string result, WheelPosition position)
        {
            string[] symbols;
            if (!WheelSymbols.TryGetValue(gameType, out symbols) || !symbols.Contains(result))
            {
                symbols = Multipliers;
            }
            return System.Array.IndexOf(symbols, result) * 360 / symbols.Length;
        }
    }
}
