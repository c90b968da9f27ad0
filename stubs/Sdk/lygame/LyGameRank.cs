// Stand-in for the LyGames SDK's leaderboard (not the real SDK; kept in memory, no server).
using System;
using System.Collections.Generic;
using System.Linq;
using pb;

namespace lygame
{
    /// <summary>
    /// The leaderboard service: user info, goods and scores kept in memory per game id. There is one
    /// board per game; every period reads it.
    /// </summary>
    public class LyGameRank
    {
        /// <summary>Stand-in only: the code every updateRankInfo answers (0 = success).</summary>
        public static int updateRankInfoRetCode = 0;

        private static readonly Dictionary<string, GameUserInfo> _defaultUserInfos = new Dictionary<string, GameUserInfo>();
        private static readonly Dictionary<string, GameUserInfo> _userInfos = new Dictionary<string, GameUserInfo>();
        private static readonly Dictionary<string, Dictionary<int, int>> _defaultGoods = new Dictionary<string, Dictionary<int, int>>();
        private static readonly Dictionary<string, Dictionary<int, int>> _goods = new Dictionary<string, Dictionary<int, int>>();
        private static readonly Dictionary<string, string> _selfScores = new Dictionary<string, string>();
        private static readonly Dictionary<string, List<GameRankUserInfo>> _otherEntries = new Dictionary<string, List<GameRankUserInfo>>();

        /// <summary>
        /// Sets the user info answered until one is submitted.
        /// </summary>
        public static void setDefaultUserInfo(string gameId, GameUserInfo info)
        {
            _defaultUserInfos[gameId] = Copy(info);
        }

        /// <summary>
        /// Sets the count of a goods answered until one is stored.
        /// </summary>
        public static void setDefaultGoodsNum(string gameId, int goodsId, int num)
        {
            GoodsOf(_defaultGoods, gameId)[goodsId] = num;
        }

        /// <summary>
        /// A copy of the submitted user info, else of the default, else a new blank one.
        /// </summary>
        public static GameUserInfo getSelfInfo(string gameId)
        {
            GameUserInfo info;
            if (_userInfos.TryGetValue(gameId, out info) || _defaultUserInfos.TryGetValue(gameId, out info))
            {
                return Copy(info);
            }
            return new GameUserInfo();
        }

        /// <summary>
        /// Stores the user info and answers 0.
        /// </summary>
        public static void submitUserInfo(string gameId, GameUserInfo info, Action<int> callback)
        {
            _userInfos[gameId] = Copy(info);
            callback(0);
        }

        /// <summary>
        /// The stored count of a goods, else its default count, else defaultNum.
        /// </summary>
        public static int getSelfGoods(string gameId, int goodsId, int defaultNum)
        {
            int num;
            if (GoodsOf(_goods, gameId).TryGetValue(goodsId, out num)
                || GoodsOf(_defaultGoods, gameId).TryGetValue(goodsId, out num))
            {
                return num;
            }
            return defaultNum;
        }

        /// <summary>
        /// Stores the count of a goods.
        /// </summary>
        public static void setSelfGoods(string gameId, int goodsId, int num)
        {
            GoodsOf(_goods, gameId)[goodsId] = num;
        }

        /// <summary>
        /// Adds num to the count of a goods (defaultNum when nothing is known of it).
        /// </summary>
        public static void addSelfGoods(string gameId, int goodsId, int num, int defaultNum)
        {
            setSelfGoods(gameId, goodsId, getSelfGoods(gameId, goodsId, defaultNum) + num);
        }

        /// <summary>
        /// Takes num from the count of a goods; false, and nothing taken, when there are fewer.
        /// </summary>
        public static bool useSelfGoods(string gameId, int goodsId, int num, int defaultNum)
        {
            int have = getSelfGoods(gameId, goodsId, defaultNum);
            if (have < num)
            {
                return false;
            }
            setSelfGoods(gameId, goodsId, have - num);
            return true;
        }

        /// <summary>
        /// Stores the player's score and answers 0.
        /// </summary>
        public static void submitRankScore(string gameId, string score, Action<int> callback)
        {
            _selfScores[gameId] = score;
            callback(0);
        }

        /// <summary>
        /// The player's stored score, or null when none.
        /// </summary>
        public static string getSelfRankScore(string gameId, string period)
        {
            string score;
            _selfScores.TryGetValue(gameId, out score);
            return score;
        }

        /// <summary>
        /// The board's rows, best score first, rank_id 1 to n: the player (when scored) and the
        /// entries put in.
        /// </summary>
        public static List<GameRankUserInfo> getRankInfo(string gameId, string period)
        {
            GameRankUserInfo self;
            return Rank(gameId, out self);
        }

        /// <summary>
        /// The player's place on the board, 0 when the player has no score.
        /// </summary>
        public static int getSelfRankId(string gameId, string period)
        {
            GameRankUserInfo self;
            Rank(gameId, out self);
            return self == null ? 0 : self.rank_id;
        }

        /// <summary>
        /// Refreshes the board from the server; answers updateRankInfoRetCode (0 unless a test set it).
        /// </summary>
        public static void updateRankInfo(string gameId, string period, Action<int> callback)
        {
            callback(updateRankInfoRetCode);
        }

        /// <summary>
        /// Stand-in only: puts another player's row on the board.
        /// </summary>
        public static void putRankEntry(string gameId, string userName, string score, string headId)
        {
            List<GameRankUserInfo> entries;
            if (!_otherEntries.TryGetValue(gameId, out entries))
            {
                entries = new List<GameRankUserInfo>();
                _otherEntries[gameId] = entries;
            }
            entries.Add(new GameRankUserInfo { user_name = userName, score = score, head_id = headId });
        }

        /// <summary>
        /// New rows of the board sorted best first with their rank ids; self is the player's row, or
        /// null when the player has no score.
        /// </summary>
        private static List<GameRankUserInfo> Rank(string gameId, out GameRankUserInfo self)
        {
            List<GameRankUserInfo> rows = new List<GameRankUserInfo>();
            List<GameRankUserInfo> entries;
            if (_otherEntries.TryGetValue(gameId, out entries))
            {
                foreach (GameRankUserInfo entry in entries)
                {
                    rows.Add(new GameRankUserInfo { user_name = entry.user_name, score = entry.score, head_id = entry.head_id });
                }
            }

            self = null;
            string selfScore = getSelfRankScore(gameId, null);
            if (selfScore != null)
            {
                GameUserInfo info = getSelfInfo(gameId);
                self = new GameRankUserInfo { user_name = info.user_name, score = selfScore, head_id = info.head_id };
                rows.Add(self);
            }

            rows = rows.OrderByDescending(row => ScoreValue(row.score)).ToList();
            for (int i = 0; i < rows.Count; i++)
            {
                rows[i].rank_id = i + 1;
            }
            return rows;
        }

        private static long ScoreValue(string score)
        {
            long value;
            long.TryParse(score, out value);
            return value;
        }

        private static Dictionary<int, int> GoodsOf(Dictionary<string, Dictionary<int, int>> table, string gameId)
        {
            Dictionary<int, int> goods;
            if (!table.TryGetValue(gameId, out goods))
            {
                goods = new Dictionary<int, int>();
                table[gameId] = goods;
            }
            return goods;
        }

        private static GameUserInfo Copy(GameUserInfo info)
        {
            return new GameUserInfo { user_name = info.user_name, sex = info.sex, head_id = info.head_id };
        }
    }
}
