/*
 * Returns a single marker at the fixed point (400,525), named by getCoordName with index 0 and
 * tagged with the member mark; a null mark or block code gives null.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// アンカー鉄筋(上部)の形状座標を生成する
    /// </summary>
    public static class MakeAnchorU
    {
        /// <summary>
        /// アンカー鉄筋(上部)座標
        /// </summary>
        private static readonly Point COORD = new Point(400, 525);

        /// <summary>
        /// アンカー鉄筋(上部)座標値を取得する
        /// </summary>
        /// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
        /// <returns>座標値を保持するクラス一覧</returns>
        public static List<Coord> getCoords(string buzaiMark, string blockNo)
        {
            // 必須項目が未設定の場合は処理を行わない
            if ((buzaiMark == null) || (blockNo == null))
            {
                return null;
            }

            // The index passed is always 0, so the name ends in "1": block "A" and mark "U" give
            // "AU1".
            return new List<Coord> {
                new Coord(
                    getCoordName(buzaiMark, blockNo, 0),
                    COORD,
                    buzaiMark)
                };
        }

        /// <summary>
        /// アンカー鉄筋(上部)要素名を生成する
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

            // The suffix is 1-based and unpadded, unlike the two-digit suffixes of the grid
            // builders.
            return string.Format("{0}{1}{2:d}", blockNo, buzaiMark, idx + 1);
        }

    }
}
