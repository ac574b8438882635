/*
 * Builds the fixed pair of origin coordinates for a part mark and block number. getCoords creates
 * one Coord at the left point COORD_L and one at the right point COORD_R. It names them through
 * getCoordName with indexes 0 and 1, so the names end in 1 and 2. Both methods reject a null
 * argument instead of throwing.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// 原点作成クラス
    /// </summary>
    public static class MakeHousen
    {


        /// <summary>
        /// 引数から原点をリストにして返します。
        /// </summary>
        /// <param name="buzaiMark">部材記号</param>
        /// <param name="blockNo">ブロック番号</param>
        /// <returns>基本的には要素数2のリスト。各種情報未指定時nullが返されます。</returns>
        public static List<Coord> getCoords(string buzaiMark, string blockNo)
        {
            // Either argument being null yields null, not an empty list, so callers must check
            // before iterating.
            if ((null == buzaiMark) || (null == blockNo))
            {
                return null;
            }

            // Post-increment in the left-to-right initializer gives the left coord idx 0 and the
            // right coord idx 1; reordering the entries would swap their names.
            int idx = 0;
            return new List<Coord>{
                                        new Coord(
                                            getCoordName(buzaiMark, blockNo, idx++),
                                            COORD_L,
                                            buzaiMark,
                                            0),
                                        new Coord(
                                            getCoordName(buzaiMark, blockNo, idx++),
                                            COORD_R,
                                            buzaiMark,
                                            0) };
        }


        /// <summary>
        /// 座標名を生成します。(0始まりの第三引数をそのまま取り込んで作成)
        /// </summary>
        /// <param name="buzaiMark">部材記号</param>
        /// <param name="blockNo">ブロック番号</param>
        /// <returns>生成した座標名を返します。各種情報未指定時String.Emptyが返されます。</returns>
        public static string getCoordName(string buzaiMark, string blockNo, int idx)
        {
            if ((null == buzaiMark) || (null == blockNo))
            {
                return string.Empty;
            }
            // The index is shifted to 1-based with no padding: blockNo "B1", buzaiMark "A", idx 0
            // gives "B1A1".
            return string.Format("{0}{1}{2:d}", blockNo, buzaiMark, idx + 1);
        }


        /// <summary>
        /// 原点の左側常時位置
        /// </summary>
        private static readonly Point COORD_L = new Point(50, 125);


        /// <summary>
        /// 原点の右側常時位置
        /// </summary>
        private static readonly Point COORD_R = new Point(750, 125);

    }
}
