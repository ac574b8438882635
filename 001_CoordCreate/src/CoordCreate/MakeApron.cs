/*
 * Places one marker at the centre of every cell of a gridX by gridY grid over the rectangle
 * (100,300)-(700,550) and names each by its column and row. A null string or a count below 1 gives
 * null. The list runs column by column: all rows of column 0, then column 1, and so on.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// エプロンの形状座標を生成する
    /// </summary>
    public static class MakeApron
    {
        /// <summary>
        /// エプロン座標 上部左座標
        /// </summary>
        private static readonly Point COORD_S = new Point(100, 300);

        /// <summary>
        /// エプロン座標 下部右座標
        /// </summary>
        private static readonly Point COORD_E = new Point(700, 550);

        /// <summary>
        /// エプロン座標値を取得する
        /// </summary>
        /// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
        /// <param name="gridX">座標値横分割数</param>
        /// <param name="gridY">座標値縦分割数</param>
        /// <returns>座標値を保持するクラス一覧</returns>
        public static List<Coord> getCoords(string buzaiMark, string blockNo, int gridX, int gridY)
        {
            // 必須項目が未設定の場合は処理を行わない
            if ((buzaiMark == null) || (blockNo == null))
            {
                return null;
            }

            // 座標値の分割数が規定外の場合は処理を行わない
            if ((gridX <= 0) || (gridY <= 0))
            {
                return null;
            }

            List<Coord> ret = new List<Coord>();

            // 座標値はそれぞれの座標値の中心かつ部材マークの端点とは異なる座標とする
            double intervalx = (double)(COORD_E.X - COORD_S.X) / gridX;
            // For gridX 3 and gridY 2 each cell is 600/3 = 200 wide and 250/2 = 125 high.
            double intervaly = (double)(COORD_E.Y - COORD_S.Y) / gridY;
            for (int x = 0; x < gridX; x++)
            {
                // Rows form the inner loop, so a marker's list position is x * gridY + y.
                for (int y = 0; y < gridY; y++)
                {
                    // Adding half a cell puts the marker at the cell centre: cell (0,0) of the
                    // example lands at (200, 362.5), which the int cast stores as (200,362).
                    double fx = COORD_S.X + (intervalx * x) + (intervalx * 0.5);
                    double fy = COORD_S.Y + (intervaly * y) + (intervaly * 0.5);
                    string Name = getCoordName(buzaiMark, blockNo, x, y);
                    ret.Add(new Coord(
                        Name,
                        new Point((int)fx, (int)fy),
                        buzaiMark));
                }
            }

            return ret;
        }

        /// <summary>
        /// エプロン要素名を生成する
        /// </summary>
        /// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
        /// <param name="idxX">横方向の個数</param>
        /// <param name="idxY">縦方向の個数</param>
        /// <returns>登録可能な要素名の文字列</returns>
        public static string getCoordName(string buzaiMark, string blockNo, int idxX, int idxY)
        {
            // 必須項目が未設定の場合は処理を行わない
            if ((buzaiMark == null) || (blockNo == null))
            {
                return string.Empty;
            }

            // Column then row, each 1-based and padded to two digits: cell (0,1) becomes the
            // suffix "0102".
            return string.Format("{0}{1}{2:d2}{3:d2}", blockNo, buzaiMark, idxX + 1, idxY + 1);
        }

    }
}
