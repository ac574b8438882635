/*
 * Returns one marker for the caisson body, picking one of two fixed points by the gaikaku flag,
 * and names it from block code and member mark with no index. A null mark or block code gives
 * null.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// ケーソン本体の形状座標を生成する
    /// </summary>
    public static class MakeCaisson
    {
        /// <summary>
        /// ケーソン本体座標 係留
        /// </summary>
        private static readonly Point COORD_KEIRYU = new Point(400, 475);

        /// <summary>
        /// ケーソン本体座標 外郭
        /// </summary>
        private static readonly Point COORD_GAIKAKU = new Point(400, 400);

        /// <summary>
        /// ケーソン本体座標値を取得する
        /// </summary>
        /// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
        /// <param name="gaikaku">外郭か</param>
        /// <returns>座標値を保持するクラス一覧</returns>
        public static List<Coord> getCoords(string buzaiMark, string blockNo, bool gaikaku)
        {
            // 必須項目が未設定の場合は処理を行わない
            if ((buzaiMark == null) || (blockNo == null))
            {
                return null;
            }

            // true selects COORD_GAIKAKU (400,400) and false selects COORD_KEIRYU (400,475); the
            // two share X and differ only in height.
            Point point = gaikaku ? COORD_GAIKAKU : COORD_KEIRYU;

            return new List<Coord> {
                new Coord(
                    getCoordName(buzaiMark, blockNo),
                    point,
                    buzaiMark)
                };
        }

        /// <summary>
        /// ケーソン本体要素名を生成する
        /// </summary>
        /// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
        /// <returns>登録可能な要素名の文字列</returns>
        public static string getCoordName(string buzaiMark, string blockNo)
        {
            // 必須項目が未設定の場合は処理を行わない
            if ((buzaiMark == null) || (blockNo == null))
            {
                return string.Empty;
            }

            // No index is appended, so equal block code and mark always give the same name: "A"
            // and "K" give "AK".
            return string.Format("{0}{1}", blockNo, buzaiMark);
        }

    }
}
