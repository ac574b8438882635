using System.Collections.Generic;
using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// 腹体隔壁の形状座標と腹体要素名を生成する
    /// </summary>
    public static class MakeHutai
    {
        /// <summary>
        /// 腹体隔壁座標 左
        /// </summary>
        private static readonly Point COORD_L = new Point(0, 0);

        /// <summary>
        /// 腹体隔壁座標 右
        /// </summary>
        private static readonly Point COORD_R = new Point(0, 0);

        /// <summary>
        /// 腹体隔壁座標値を取得する
        /// </summary>
        /// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
        /// <returns>座標値を保持するクラス一覧</returns>
        public static List<Coord> getCoords(string buzaiMark, string blockNo)
        {
            // 必須項目が未設定の場合は処理を行わない
            if ((buzaiMark == null) || (blockNo == null))
            {
                // A null mark or block gives null.
                return null;
            }

            // Once both inputs are non-null, the result is an empty list, not null.
            return new List<Coord> {
            };
        }

        /// <summary>
        /// 腹体隔壁要素名を生成する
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

            // The suffix is idx + 1 and is not padded: idx 0 gives "1" and idx 11 gives "12".
            return string.Format("{0}{1}{2:d}", blockNo, buzaiMark, idx + 1);
        }

        /// <summary>
        /// 腹体隔壁要素名を生成する(Excelへロードには使用しないが要素補正に利用する)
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

            // Both indices are unpadded and concatenated, x first: (1, 2) gives the suffix "23".
            // The suffix length therefore varies with the index values.
            return string.Format("{0}{1}{2:d}{3:d}", blockNo, buzaiMark, idxX + 1, idxY + 1);
        }

    }
}
