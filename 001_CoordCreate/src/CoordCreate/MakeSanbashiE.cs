/*
 * Stacks gridY markers in one vertical line at the horizontal middle of (50,50)-(750,450), spaced
 * evenly upward from the bottom and named with a two-digit row index. A null string or a gridY
 * below 1 gives null.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// 桟橋の形状座標を生成する
    /// </summary>
    public static class MakeSanbashiE
    {
        /// <summary>
        /// 桟橋座標 始点
        /// </summary>
        private static readonly Point COORD_S = new Point(50, 50);

        /// <summary>
        /// 桟橋座標 終点
        /// </summary>
        private static readonly Point COORD_E = new Point(750, 450);

        /// <summary>
        /// 桟橋座標値を取得する
        /// </summary>
        /// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
        /// <param name="gridY">座標値縦分割数</param>
        /// <returns>座標値を保持するクラス一覧</returns>
        public static List<Coord> getCoords(string buzaiMark, string blockNo, int gridY)
        {
            // 必須項目が未設定の場合は処理を行わない
            if ((buzaiMark == null) || (blockNo == null))
            {
                return null;
            }

            // 座標値の分割数が規定外の場合は処理を行わない
            if (gridY <= 0)
            {
                return null;
            }

            List<Coord> ret = new List<Coord>();

            // 座標値はそれぞれの座標値の中心かつ部材マークの端点とは異なる座標とする
            double y;
            double interval;

            // Integer division: (50+750)/2 = 400, shared by every marker.
            double x = (COORD_S.X + COORD_E.X) / 2;

            // Dividing by gridY+1 leaves a gap at both ends: gridY 3 gives an interval of 100 and
            // rows at y 350, 250 and 150.
            interval = (double)(COORD_E.Y - COORD_S.Y) / (gridY + 1);
            for (int i = 0; i < gridY; i++)
            {
                // Row 0 is closest to the bottom edge at COORD_E.Y, and higher indices move toward
                // smaller Y.
                y = COORD_E.Y - (interval * (i + 1));
                string Name = getCoordName(buzaiMark, blockNo, i);
                ret.Add(new Coord(
                    Name,
                    new Point((int)x, (int)y),
                    buzaiMark));
            }

            return ret;
        }

        /// <summary>
        /// 桟橋要素名を生成する
        /// </summary>
        /// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
        /// <param name="idxY">縦方向の個数</param>
        /// <returns>登録可能な要素名の文字列</returns>
        public static string getCoordName(string buzaiMark, string blockNo, int idxY)
        {
            // 必須項目が未設定の場合は処理を行わない
            if ((buzaiMark == null) || (blockNo == null))
            {
                return string.Empty;
            }

            // The row index is 1-based with two digits: idxY 0 becomes "01".
            return string.Format("{0}{1}{2:d2}", blockNo, buzaiMark, idxY + 1);
        }
    }
}
