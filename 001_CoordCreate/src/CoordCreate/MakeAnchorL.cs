/*
 * Lays out divX markers across the band from (50,450) to (750,500), one at the centre of each
 * equal-width column. The markers alternate between two heights, so neighbours zig-zag, and
 * getCoordName names each with a two-digit, 1-based index. A null string or a divX below 1 gives
 * null instead of a list.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// アンカー鉄筋(下部)の形状座標を生成する
    /// </summary>
    public static class MakeAnchorL
    {
        /// <summary>
        /// アンカー鉄筋(下部)座標 始端
        /// </summary>
        private static readonly Point COORD_S = new Point(50, 450);

        /// <summary>
        /// アンカー鉄筋(下部)座標 終端
        /// </summary>
        private static readonly Point COORD_E = new Point(750, 500);

        /// <summary>
        /// アンカー鉄筋(下部)座標値を取得する
        /// </summary>
        /// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
        /// <param name="divX">横分割数</param>
        /// <returns>座標値を保持するクラス一覧</returns>
        public static List<Coord> getCoords(string buzaiMark, string blockNo, int divX)
        {
            // 必須項目が未設定の場合は処理を行わない
            if ((buzaiMark == null) || (blockNo == null))
            {
                return null;
            }

            // 分割数が規定外の場合は処理を行わない
            if (divX <= 0)
            {
                return null;
            }

            List<Coord> ret = new List<Coord>();

            // 座標値はそれぞれの座標値の中心かつ部材マークの端点とは異なる座標とする
            double intervalx = (double)(COORD_E.X - COORD_S.X) / divX;
            // For divX 4 each column is 700/4 = 175 wide, so i 0 centres at 50 + 87.5 = 137.5,
            // which the int cast stores as 137, and i 1 centres at 312.5, stored as 312.
            for (int i = 0; i < divX; i++)
            {
                double x = COORD_S.X + (intervalx * i) + (intervalx * 0.5);
                double y;
                // Even indices sit 15 above the bottom edge (y 485) and odd ones 15 below the top
                // edge (y 465), so no marker lies on the band's border.
                if (i % 2 == 0)
                {
                    y = COORD_E.Y - 15;
                }
                else
                {
                    y = COORD_S.Y + 15;
                }
                // The name uses the same 0-based loop index as the position, so list order and
                // name order match.
                string Name = getCoordName(buzaiMark, blockNo, i);
                ret.Add(new Coord(
                    Name,
                    new Point((int)x, (int)y),
                    buzaiMark));
            }

            return ret;
        }

        /// <summary>
        /// アンカー鉄筋(下部)要素名を生成する
        /// </summary>
        /// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
        /// <param name="idx">個数</param>
        /// <returns>登録可能な要素名の文字列</returns>
        public static string getCoordName(string buzaiMark, string blockNo, int idx)
        {
            // 必須項目が未設定の場合は処理を行わない
            if ((buzaiMark == null) || (blockNo == null))
            {
                return string.Empty;
            }

            // The d2 format pads to two digits, so idx 0 becomes "01"; from idx 99 upward the
            // suffix has three digits and names lose their uniform width.
            return string.Format("{0}{1}{2:d2}", blockNo, buzaiMark, idx + 1);
        }

    }
}
