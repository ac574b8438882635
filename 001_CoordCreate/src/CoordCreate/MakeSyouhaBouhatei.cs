/*
 * Returns one marker positioned by the location code: 1 gives COORD_DANMEN_L (250,500) and 2 gives
 * COORD_DANMEN_R (550,500), the same height on either side. Other codes or a null string return
 * null. The name is the block code plus the mark, with no index.
 */
using System.Collections.Generic;
using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// 消波ブロック支持鋼管工の形状座標を生成する
    /// </summary>
    public static class MakeSyouhaBouhatei
    {
        /// <summary>
        /// 消波ブロック支持鋼管工座標 断面(左側)
        /// </summary>
        private static readonly Point COORD_DANMEN_L = new Point(250, 500);

        /// <summary>
        /// 消波ブロック支持鋼管工座標 断面(右側)
        /// </summary>
        private static readonly Point COORD_DANMEN_R = new Point(550, 500);

        /// <summary>
        /// 消波ブロック支持鋼管工座標値を取得する
        /// </summary>
        /// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
        /// <returns>座標値を保持するクラス一覧</returns>
        public static List<Coord> getCoords(string buzaiMark, string blockNo, int location)
        {
            // 必須項目が未設定の場合は処理を行わない
            if ((buzaiMark == null) || (blockNo == null))
            {
                return null;
            }

            // 位置が位置規定外の場合は処理を行わない
            if ((location != 1) && (location != 2))
            {
                // Only 1 and 2 pass, so the ternary below treats anything that is not 1 as 2.
                return null;
            }

            // Once the checks pass, the list always has exactly one element.
            return new List<Coord> {
                new Coord(
                    getCoordName(buzaiMark, blockNo),
                    (location == 1) ? MakeSyouhaBouhatei.COORD_DANMEN_L : MakeSyouhaBouhatei.COORD_DANMEN_R,
                    buzaiMark)
            };
        }

        /// <summary>
        /// 消波ブロック支持鋼管工要素名を生成する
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

            // The location is not part of the name, so both locations give the same name for the
            // same block and mark.
            return string.Format("{0}{1}", blockNo, buzaiMark);
        }

    }

}
