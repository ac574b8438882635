/*
 * Builds the single origin coordinate for a part mark and block number. getCoords places one Coord
 * at the fixed point COORD (400, 100) and names it through getCoordName. The name carries no index
 * suffix. A null argument yields null or an empty string rather than an exception.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// 原点作成クラス
    /// </summary>
    public static class MakeUpperU
    {


        /// <summary>
        /// 引数から原点をリストにして返します。
        /// </summary>
        /// <param name="buzaiMark">部材記号</param>
        /// <param name="blockNo">ブロック番号</param>
        /// <returns>基本的には要素数1のリスト。各種情報未指定時nullが返されます。</returns>
        public static List<Coord> getCoords(string buzaiMark, string blockNo)
        {
            // Either argument being null returns null rather than an empty list, so callers must
            // check before use.
            if ((null == buzaiMark) || (null == blockNo))
            {
                return null;
            }
            return new List<Coord>{ new Coord(
                                        getCoordName(buzaiMark, blockNo),
                                        COORD,
                                        buzaiMark,
                                        0) };
        }


        /// <summary>
        /// 座標名を生成します。
        /// </summary>
        /// <param name="buzaiMark">部材記号</param>
        /// <param name="blockNo">ブロック番号</param>
        /// <returns>生成した座標名を返します。各種情報未指定時String.Emptyが返されます。</returns>
        public static string getCoordName(string buzaiMark, string blockNo)
        {
            if ((null == buzaiMark) || (null == blockNo))
            {
                return string.Empty;
            }
            // The name is block number then part mark with nothing between: blockNo "B1",
            // buzaiMark "A" gives "B1A".
            return string.Format("{0}{1}", blockNo, buzaiMark);
        }


        /// <summary>
        /// 原点の常時位置
        /// </summary>
        private static readonly Point COORD = new Point(400, 100);


    }
}
