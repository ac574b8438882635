/*
 * Returns one marker at a point chosen by the structure code: 2 gives COORD_YAITA (575,210) and 3
 * gives COORD_GRAVITY (575,155). Other codes, or a null mark or block code, produce null. The name
 * joins the block code and the mark.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// 水叩きの形状座標を生成する
    /// </summary>
    public static class MakeMizutataki
    {
        /// <summary>
        /// 水叩き(矢板式)座標
        /// </summary>
        private static readonly Point COORD_YAITA = new Point(575, 210);

        /// <summary>
        /// 水叩き(重力式)座標
        /// </summary>
        private static readonly Point COORD_GRAVITY = new Point(575, 155);

        /// <summary>
        /// 水叩き座標値を取得する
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
                // Codes other than 2 and 3 stop here, so the ternary below reads anything that is
                // not 2 as 3.
                return null;
            }

            // Once the checks pass, the list always holds exactly one entry.
            return new List<Coord> {
                new Coord(
                    getCoordName(buzaiMark, blockNo),
                    (structure == 2) ? COORD_YAITA : COORD_GRAVITY,
                    buzaiMark)
                };
        }

        /// <summary>
        /// 水叩き要素名を生成する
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

            // No index is added: block "C" and mark "M" give "CM", whatever the structure code.
            return string.Format("{0}{1}", blockNo, buzaiMark);
        }

    }
}
