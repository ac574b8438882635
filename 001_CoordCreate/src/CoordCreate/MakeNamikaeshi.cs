/*
 * Returns one marker whose point depends on the structure code: 2 selects COORD_YAITA (430,210)
 * and 3 selects COORD_GRAVITY (330,185), so the two points differ in both X and Y. Any other code,
 * or a null mark or block code, gives null.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// 波返しの形状座標を生成する
    /// </summary>
    public static class MakeNamikaeshi
    {
        /// <summary>
        /// 波返し座標(矢板式)
        /// </summary>
        private static readonly Point COORD_YAITA = new Point(430, 210);

        /// <summary>
        /// 波返し座標(重力式)
        /// </summary>
        private static readonly Point COORD_GRAVITY = new Point(330, 185);
  
        /// <summary>
        /// 波返し座標値を取得する
        /// </summary>
        /// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
        /// <param name="structure">構造形式</param>
        /// <returns>座標値を保持するクラス一覧</returns>
        public static List<Coord> getCoords(string buzaiMark, string blockNo, int structure)
        {
            // 必須項目が未設定の場合は処理を行わない
            if ((buzaiMark == null) || (blockNo == null))
            {
                return null;
            }

            // 構造形式が規定外の場合は処理を行わない
            if ((structure != 2) && (structure != 3))
            {
                // Only 2 and 3 continue past this point, which the ternary below relies on.
                return null;
            }

            // Anything that is not 2 reaching this line is 3, so it gets the (330,185) point.
            return new List<Coord> {
                new Coord(
                    getCoordName(buzaiMark, blockNo),
                    (structure == 2) ? COORD_YAITA : COORD_GRAVITY,
                    buzaiMark)
                };
        }

        /// <summary>
        /// 波返し要素名を生成する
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

            // The name has no index and does not include the structure code: block "E" and mark
            // "N" give "EN".
            return string.Format("{0}{1}", blockNo, buzaiMark);
        }

    }
}
