/*
 * Places a marker at the centre of each flagged cell in the drawing area sized by IntervalData.
 * The string overload turns a comma list into a divY by divX flag grid through dividePileChecksCSV
 * and passes it to the list overload. The list overload builds an IntervalData from the same
 * counts and beam flags to get cell spacing and beam offsets. Markers are emitted column by column
 * and skipped where the flag is false.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Fennorio.CoordCreate
{
	/// <summary>
	/// 杭の形状座標を生成する
	/// </summary>
	public static class MakePile
	{
		/// <summary>
		/// 杭表示範囲の始端
		/// </summary>
		private static readonly Point COORD_S = new Point(100, 50);

		/// <summary>
		/// 杭表示範囲の終端
		/// </summary>
		private static readonly Point COORD_E = new Point(700, 550);

		/// <summary>
		/// 杭形状座標を取得する(杭定着フラグをCSVフォーマットの文字列で渡してやると整形を行って座標値生成処理を呼び出す)
		/// </summary>
		/// <param name="buzaiMark">部材マーク</param>
		/// <param name="blockNo">ブロック記号</param>
		/// <param name="divX">横の分割数</param>
		/// <param name="divY">縦の分割数</param>
		/// <param name="pileChecksCSV">杭定着有無フラグのCSVフォーマットの文字列</param>
		/// <param name="outsideBeam">外周部梁の有無</param>
		/// <returns>座標値を保持するクラス一覧</returns>
		public static List<Coord> getCoords(string buzaiMark, string blockNo, int divX, int divY, string pileChecksCSV, OutsideBeam outsideBeam)
		{
			// 必須項目が未設定の場合は処理を行わない
			if ((buzaiMark == null) || (blockNo == null))
            {
				return null;
			}

			// 分割数が規定外のときは処理を行わない
			if ((divX <= 0) || (divY <= 0))
			{
				return null;
			}

			// 杭定着有無フラグの文字列を整形する
			List<List<bool>> pileChecks = dividePileChecksCSV(divX, divY, pileChecksCSV);
			// A list whose length is not divX*divY comes back null, and that null is passed
			// straight to the caller.
			if (pileChecks == null)
			{
				return null;
			}

			// 座標値生成処理の呼び出し
			return getCoords(buzaiMark, blockNo, divX, divY, pileChecks, outsideBeam);
		}

		/// <summary>
		/// 杭形状座標を取得する
		/// </summary>
		/// <param name="buzaiMark">部材マーク</param>
		/// <param name="blockNo">ブロック記号</param>
		/// <param name="divX">横の分割数</param>
		/// <param name="divY">縦の分割数</param>
		/// <param name="pileChecks">杭定着有無フラグ</param>
		/// <param name="outsideBeam">外周部梁の有無</param>
		/// <returns>座標値を保持するクラス一覧</returns>
		public static List<Coord> getCoords(string buzaiMark, string blockNo, int divX, int divY, List<List<bool>> pileChecks, OutsideBeam outsideBeam)
		{
			// 必須項目が未設定の場合は処理を行わない
			if ((buzaiMark == null) || (blockNo == null))
			{
				return null;
			}

			// 分割数が規定外のときは処理を行わない
			if ((divX <= 0) || (divY <= 0))
			{
				return null;
			}

			List<Coord> ret = new List<Coord>();
			// IntervalData removes the beam strips on the flagged sides from the width and height
			// and divides the rest into equal cells; pile spacing equals that cell size.
			IntervalData id = new IntervalData(divX, divY, outsideBeam);

			// 左上の座標を取得
			double startX = MakePile.COORD_S.X + (id.OutbeamWLeft + (id.PileIntervalW * 0.5));
			// The start is the first cell's centre. With divX 2, divY 2 and no beams the cells are
			// 300 by 250, so the start is (250,175). A left beam 45 wide narrows the cells to
			// 277.5 and moves the start X to 100 + 45 + 138.75 = 283.75.
			double startY = MakePile.COORD_S.Y + (id.OutbeamHBtm + (id.PileIntervalH * 0.5));

			// 格子状に座標値を生成する
			for (int x = 0; x < divX; x++)
			{
				for (int y = 0; y < divY; y++)
				{
					// Flags are indexed row first, so pileChecks must have at least divY rows of
					// at least divX entries; a shorter list throws an index exception.
					if (pileChecks[y][x]) {
						// Continuing the no-beam example, the points are (250,175), (250,425),
						// (550,175) and (550,425), truncated by the int cast.
						double fx = startX + (id.PileIntervalW * x);
						double fy = startY + (id.PileIntervalH * y);
						string Name = getCoordName(buzaiMark, blockNo, x, y);
						ret.Add(new Coord(
							Name,
							new Point((int)fx, (int)fy),
							buzaiMark));
					}
				}
			}

			return ret;
		}

        /// <summary>
        /// 杭要素名を生成する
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

            // Two-digit column then row, both 1-based: cell (1,0) becomes "0201".
            return string.Format("{0}{1}{2:d2}{3:d2}", blockNo, buzaiMark, idxX + 1, idxY + 1);
        }

        /// <summary>
        /// 杭の形状座標を算出するのに利用する杭定着有無フラグを分割数と共に受け取り2次元List構造にして返却する
        /// </summary>
        /// <param name="divX">横の分割数</param>
        /// <param name="divY">縦の分割数</param>
        /// <param name="pileChecksCSV">杭定着フラグのCSVフォーマットの文字列</param>
        /// <returns>杭定着フラグの2次元List構造</returns>
        public static List<List<bool>> dividePileChecksCSV(int divX, int divY, string pileChecksCSV)
		{
			// 入力されたCSVフォーマットの文字列をクラス内の運用に合わせて整形を行う
			// カンマ区切りで配列に要素を格納する
			string[] values = pileChecksCSV.Split(',');

			// 分割数から設定されているべき個数が設定されているか確認する
			if (values.Length != (divX * divY))
			{
				// The count must equal divX*divY exactly; a trailing comma adds an empty element,
				// which makes the count wrong.
				return null;
			}

			// CSVフォーマットを2次元のListに変換する
			List<List<bool>> ret = new List<List<bool>>();
			int no = 0;
			// Values are read row by row: the first divX values fill row 0, so "1,0,0,1" with divX
			// 2 and divY 2 gives [[true,false],[false,true]].
			for (int y = 0; y < divY; y++)
			{
				List<bool> vals = new List<bool>();
				for (int x = 0; x < divX; x++)
				{
					// Only the exact text "1" is true; "true", " 1" or an empty entry all read as
					// false.
					vals.Add(values[no] == "1" ? true : false);
					no++;
				}
				ret.Add(vals);
			}

			return ret;
		}

    }
}
