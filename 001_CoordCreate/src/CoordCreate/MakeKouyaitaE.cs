/*
 * Places markers for a gridX by gridY arrangement inside (50,50)-(750,450). One to three columns
 * get fixed X positions, more columns are spread evenly between 100 and 700, and rows are spaced
 * evenly upward from the bottom edge. Each marker is named from its column and row, and the list
 * is built column by column. A null string or a count below 1 gives null.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// 鋼矢板連(杭式構造部前面)の形状座標を生成する
    /// </summary>
    public static class MakeKouyaitaE
    {
        /// <summary>
        /// 鋼矢板連(杭式構造部前面)座標 始点
        /// </summary>
        private static readonly Point COORD_S = new Point(50, 50);

        /// <summary>
        /// 鋼矢板連(杭式構造部前面)座標 終点
        /// </summary>
        private static readonly Point COORD_E = new Point(750, 450);

        /// <summary>
        /// 鋼矢板連(杭式構造部前面)座標値を取得する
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
            double y;
            double interval;
            double x = 0;

            // The height is divided by gridY+1 so that no marker lands on the top or bottom edge:
            // gridY 3 gives an interval of 100.
            interval = (double)(COORD_E.Y - COORD_S.Y) / (gridY + 1);

            for (int idxX = 0; idxX < gridX; idxX++)
            {
                // X depends only on the column, so it is set once per column before the row loop.
                switch (gridX)
                {
                    case 1:
                        // Integer arithmetic: (50+750)/2 = 400, the horizontal middle.
                        x = (COORD_S.X + COORD_E.X) / 2;
                        break;
                    case 2:
                        if (idxX == 0)
                        {
                            // With two or three columns the outer ones sit 50 in from each side,
                            // at 100 and 700; for three the middle one is at 400.
                            x = COORD_S.X + 50;
                        }
                        else if (idxX == 1)
                        {
                            x = COORD_E.X - 50;
                        }
                        break;
                    case 3:
                        if (idxX == 0)
                        {
                            x = COORD_S.X + 50;
                        }
                        else if (idxX == 1)
                        {
                            x = (COORD_S.X + COORD_E.X) / 2;
                        }
                        else if (idxX == 2)
                        {
                            x = COORD_E.X - 50;
                        }
                        break;
                    default:
                        // Spreads columns over the 600-wide span from 100 to 700 with integer
                        // division: gridX 4 and idxX 1 give 100 + 600/3 = 300, and gridX 7 and
                        // idxX 1 give 100 + 100 = 200. The multiplication comes before the
                        // division, so the result is truncated only once.
                        x = COORD_S.X + 50 + ((COORD_E.X - COORD_S.X - 100) * idxX / (gridX - 1));
                        break;
                }
                for (int idxY = 0; idxY < gridY; idxY++)
                {
                    // Rows count upward from the bottom edge: with interval 100, idxY 0, 1 and 2
                    // give y 350, 250 and 150.
                    y = COORD_E.Y - (interval * (idxY + 1));
                    string Name = getCoordName(buzaiMark, blockNo, idxX, idxY);
                    ret.Add(new Coord(
                        Name,
                        new Point((int)x, (int)y),
                        buzaiMark));
                }
            }

            return ret;
        }

        /// <summary>
        /// 鋼矢板連(杭式構造部前面)要素名を生成する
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

            // The column index is unpadded and the row index has two digits: (0,2) becomes the
            // suffix "103".
            return string.Format("{0}{1}{2:d}{3:d2}", blockNo, buzaiMark, idxX + 1, idxY + 1);
        }
    }
}
