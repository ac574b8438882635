/*
 * Builds markers for two kinds of element. Code BUI_SLAB gives points on the (divX+1) by (divY+1)
 * grid of slab grid intersections. BUI_HAUNCH gives a checkerboard on a finer grid that halves the
 * slab spacing and adds a line for each side that has an outside beam. The string overload turns a
 * comma list into a flag grid through divideslabChecksCSV; the list overload validates again and
 * dispatches on the code. Both builders take their sizes from IntervalData, every Coord carries
 * the code as BuiKubunCD, and adjustCoord pulls edge points inward.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// 上部工下部の形状座標を生成する
    /// </summary>
    public static class MakeUpperL
    {
        /// <summary>
        /// Both getCoords overloads accept only these two codes and store the code on every Coord
        /// they produce; any other value gives null.
        /// </summary>
        public const int BUI_SLAB = 1;
        public const int BUI_HAUNCH = 2;

        /// <summary>
        /// 上部工下部座標値を取得する(部位区分が不正、もしくは必須項目が未設定の場合は無条件でnullを返す)
        /// </summary>
        /// <param name="buiKubunCD">部位区分コード(1:Ｕスラブ(左右並列配置をしない場合はこれを利用)/2:Ｕハンチ(左右並列配置をする場合はスラブのみ必要なため除外するのでこれを利用))</param>
        /// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
        /// <param name="divX">横分割数</param>
        /// <param name="divY">縦分割数</param>
        /// <param name="slabChecksCSV">スラブ存在有無フラグ CSVフォーマットの文字列</param>
        /// <param name="outsideBeam">外周部梁の有無</param>
        /// <param name="adjustCoord">要素補正を行うかどうか(既定値:行わない)</param>
        /// <returns>座標値を保持するクラス一覧</returns>
        public static List<Coord> getCoords(int buiKubunCD, string buzaiMark, string blockNo, int divX, int divY, string slabChecksCSV, OutsideBeam outsideBeam, bool adjustCoord = false)
        {
            // 部位区分コードが規定外のときは処理を行わない
            if ((buiKubunCD != BUI_SLAB) && (buiKubunCD != BUI_HAUNCH))
            {
                return null;
            }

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

            // スラブ存在有無フラグの文字列を整形する
            List<List<bool>> slabChecks = divideslabChecksCSV(divX, divY, slabChecksCSV);
            // A flag list with the wrong count comes back null, and that null is passed on
            // unchanged.
            if (slabChecks == null)
            {
                return null;
            }

            // 座標値生成処理の呼び出し
            return getCoords(buiKubunCD, buzaiMark, blockNo, divX, divY, slabChecks, outsideBeam, adjustCoord);
        }

        /// <summary>
        /// 上部工下部形状座標を取得する(部位区分が不正、もしくは必須項目が未設定の場合は無条件でnullを返す)
        /// </summary>
        /// <param name="buiKubunCD">部位区分コード(1:Ｕスラブ(左右並列配置をしない場合はこれを利用)/2:Ｕハンチ(左右並列配置をする場合はスラブのみ必要なため除外するのでこれを利用))</param>
        /// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
        /// <param name="divX">横分割数</param>
        /// <param name="divY">縦分割数</param>
        /// <param name="slabChecks">スラブ存在有無フラグ</param>
        /// <param name="outsideBeam">外周部梁の有無</param>
        /// <param name="adjustCoord">要素補正を行うかどうか(既定値:行わない)</param>
        /// <returns>座標値を保持するクラス一覧</returns>
        public static List<Coord> getCoords(int buiKubunCD, string buzaiMark, string blockNo, int divX, int divY, List<List<bool>> slabChecks, OutsideBeam outsideBeam, bool adjustCoord = false)
        {
            // 部位区分コードが規定外のときは処理を行わない
            if ((buiKubunCD != BUI_SLAB) && (buiKubunCD != BUI_HAUNCH))
            {
                return null;
            }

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

            List<Coord> ret = null;
            // Only the two validated codes arrive here; each private builder checks its own code
            // again and returns null on a mismatch.
            switch (buiKubunCD) {
                case BUI_SLAB:
                    ret = getCoordsForSlab(buiKubunCD, buzaiMark, blockNo, divX, divY, slabChecks, outsideBeam, adjustCoord);
                    break;
                case BUI_HAUNCH:
                    ret = getCoordsForHaunch(buiKubunCD, buzaiMark, blockNo, divX, divY, slabChecks, outsideBeam, adjustCoord);
                    break;
                default:
                    break;
            }
            return ret;
        }

        /// <summary>
        /// 上部工下部要素名を生成する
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

            // Two-digit, 1-based column then row. For haunch points the indices are positions on
            // the finer grid, so they can reach 2*divX+2.
            return string.Format("{0}{1}{2:d2}{3:d2}", blockNo, buzaiMark, idxX + 1, idxY + 1);
        }

		/// <summary>
		/// 上部工下部形状座標を部位区分"1"を指定し取得する
		/// </summary>
		/// <param name="buiKubunCD">部位区分コード(1:Ｕスラブ(左右並列配置をしない場合はこれを利用)/2:Ｕハンチ(左右並列配置をする場合はスラブのみ必要なため除外するのでこれを利用))</param>
		/// <param name="buzaiMark">部材マーク</param>
		/// <param name="blockNo">ブロック記号</param>
		/// <param name="divX">横分割数</param>
		/// <param name="divY">縦分割数</param>
		/// <param name="slabChecks">スラブ存在有無フラグ</param>
		/// <param name="outsideBeam">外周部梁の有無</param>
		/// <param name="adjustCoord">要素補正を行うかどうか(既定値:行わない)</param>
		/// <returns>座標値を保持するクラス一覧</returns>
		private static List<Coord> getCoordsForSlab(int buiKubunCD, string buzaiMark, string blockNo, int divX, int divY, List<List<bool>> slabChecks, OutsideBeam outsideBeam, bool adjustCoord)
        {
            // 部位区分コードが規定外のときは処理を行わない
            if (buiKubunCD != BUI_SLAB)
            {
                return null;
            }

            List<Coord> ret = new List<Coord>();
            // IntervalData supplies the slab spacing, slab size and beam strip widths, all derived
            // only from the counts and beam flags.
            IntervalData id = new IntervalData(divX, divY, outsideBeam);

            // 左上の座標を取得
            double startX = IntervalData.COORD_S.X + id.OutbeamWLeft;
            // The grid starts at the area's corner shifted by the left and bottom beam strips.
            // There is no half-cell offset, so points lie on grid intersections rather than at
            // cell centres.
            double startY = IntervalData.COORD_S.Y + id.OutbeamHBtm;

            // 格子状に座標値を生成する
            for (int x = 0; x < (divX + 1); x++)
            {
                for (int y = 0; y < (divY + 1); y++)
                {
                    // slabChecks must have divY+1 rows of divX+1 entries, which is the shape
                    // divideslabChecksCSV produces.
                    if (slabChecks[y][x])
					{
                        // With divX 2, divY 2 and no beams the spacing is 300 by 250, giving x
                        // 100, 400, 700 and y 50, 300, 550.
                        double fx = startX + (id.SlabIntervalW * x);
                        double fy = startY + (id.SlabIntervalH * y);
						double adjX = 0.0f;
						double adjY = 0.0f;
						if (adjustCoord)
						{
							// Edge points move inward by a quarter of the slab size. In the
							// example the slab is 168 by 140, so x 100 becomes 142, 700 becomes
							// 658, y 50 becomes 85 and 550 becomes 515; interior points stay where
							// they are.
							if (x == 0)
							{
								adjX = id.SlabSize.Width / 4.0f;
							}
							else if (x == divX)
							{
								adjX = -(id.SlabSize.Width / 4.0f);
							}
							if (y == 0)
							{
								adjY = id.SlabSize.Height / 4.0f;
							}
							else if (y == divY)
							{
								adjY = -(id.SlabSize.Height / 4.0f);
							}
						}
						string name = getCoordName(buzaiMark, blockNo, x, y);
                        ret.Add(new Coord(
							name,
							new Point((int)(fx + adjX), (int)(fy + adjY)),
							buzaiMark,
							buiKubunCD));
                    }
                }
            }

            return ret;
        }

        /// <summary>
		/// 上部工下部形状座標を部位区分"2"を指定し取得する
        /// </summary>
		/// <param name="buiKubunCD">部位区分コード(1:Ｕスラブ(左右並列配置をしない場合はこれを利用)/2:Ｕハンチ(左右並列配置をする場合はスラブのみ必要なため除外するのでこれを利用))</param>
		/// <param name="buzaiMark">部材マーク</param>
        /// <param name="blockNo">ブロック記号</param>
		/// <param name="divX">横分割数</param>
		/// <param name="divY">縦分割数</param>
        /// <param name="slabChecks">スラブ存在有無フラグ</param>
        /// <param name="ob">外周部梁の有無</param>
        /// <param name="adjustCoord">要素補正を行うかどうか(既定値:行わない)</param>
        /// <returns>座標値を保持するクラス一覧</returns>
        private static List<Coord> getCoordsForHaunch(int buiKubunCD, string buzaiMark, string blockNo, int divX, int divY, List<List<bool>> slabChecks, OutsideBeam ob, bool adjustCoord)
        {
            // 部位区分コードが規定外のときは処理を行わない
            if (buiKubunCD != BUI_HAUNCH)
            {
                return null;
            }

            List<Coord> ret = new List<Coord>();
            IntervalData id = new IntervalData(divX, divY, ob);

            // 座標値生成
            // 横方向
            int xCount = (divX * 2) + 1;
            // The fine grid has a line at every half slab spacing (2*divX+1 lines) plus one for
            // each side beam, so divX 1 with a left beam gives 4.
            xCount += (ob.Left ? 1 : 0);
            xCount += (ob.Right ? 1 : 0);
            // 縦方向
            int yCount = (divY * 2) + 1;
            yCount += (ob.Top ? 1 : 0);
            yCount += (ob.Btm ? 1 : 0);

            // Chooses which half of the checkerboard to keep. If the left and bottom beams are
            // both present or both absent, points where x and y parity differ are kept; otherwise
            // points with matching parity are kept. With divX 1, divY 1 and no beams the 3 by 3
            // grid at x 100,400,700 and y 50,300,550 keeps (100,300), (400,50), (400,550) and
            // (700,300).
            bool evenOut = (ob.Left && ob.Btm) || (!ob.Left && !ob.Btm);
            double curX = IntervalData.COORD_S.X;
            for (int x = 0; x < xCount; x++)
			{
                // Y restarts at the area edge for each column; X moves on only after a column is
                // finished.
                double curY = IntervalData.COORD_S.Y;
                for (int y = 0; y < yCount; y++)
				{
                    // 格子状に座標値を生成する
                    if ((evenOut && ((x % 2) != (y % 2))) ||
                        ((!evenOut) && ((x % 2) == (y % 2))))
                    {
                        double adjX = 0.0f;
                        double adjY = 0.0f;
						if (adjustCoord)
						{
							if (x == 0)
							{
								// In the first column the shift is half the beam width when there
								// is a left beam, which centres the point in that strip, and a
								// quarter of the slab width otherwise. The second column gets the
								// quarter-slab shift only when the first column is the beam.
								adjX += ob.Left ? (id.OutbeamW / 2.0f) : (id.SlabSize.Width / 4.0f);
							}
							else if (ob.Left && (x == 1))
							{
								adjX += (id.SlabSize.Width / 4.0f);
							}
							else if (ob.Right && (x == (xCount - 2)))
							{
								adjX -= (id.SlabSize.Width / 4.0f);
							}
							else if (x == (xCount - 1))
							{
								adjX -= ob.Right ? (id.OutbeamW / 2.0f) : (id.SlabSize.Width / 4.0f);
							}

							if (y == 0)
							{
								// The same rule applies vertically, with the bottom beam at row 0
								// and the top beam at the last row.
								adjY += ob.Btm ? (id.OutbeamH / 2.0f) : (id.SlabSize.Height / 4.0f);
							}
							else if (ob.Btm && (y == 1))
							{
								adjY += (id.SlabSize.Height / 4.0f);
							}
							else if (ob.Top && (y == (yCount - 2)))
							{
								adjY -= (id.SlabSize.Height / 4.0f);
							}
							else if (y == (yCount - 1))
							{
								adjY -= ob.Top ? (id.OutbeamH / 2.0f) : (id.SlabSize.Height / 4.0f);
							}
						}
                        string name = getCoordName(buzaiMark, blockNo, x, y);
                        ret.Add(new Coord(
                            name,
                            new Point((int)(curX + adjX), (int)(curY + adjY)),
							buzaiMark,
							buiKubunCD));
                    }

					bool nextBeam = false;
					if (y == 0)
					{
						if (ob.Btm)
						{
							nextBeam = true;
						}
					}
					else if (y == (yCount - 2))
					{
						if (ob.Top)
						{
							nextBeam = true;
						}
					}
					// The step after row 0 is the beam height when there is a bottom beam, and the
					// step into the last row is the beam height when there is a top beam; every
					// other step is half the slab spacing.
					curY += nextBeam ? id.OutbeamH : id.BeamIntervalH;
                }
				{
					bool nextBeam = false;
					if (x == 0)
					{
						if (ob.Left)
						{
							nextBeam = true;
						}
					}
					else if (x == (xCount - 2))
					{
						if (ob.Right)
						{
							nextBeam = true;
						}
					}
					// Columns follow the same rule: divX 1 with only a left beam (90 wide, slab
					// spacing 510) gives x 100, 190, 445 and 700.
					curX += nextBeam ? id.OutbeamW : id.BeamIntervalW;
				}
            }

            return ret;
        }

        /// <summary>
        /// スラブ存在有無フラグを分割数と共に受け取り2次元List構造にして返却する
        /// </summary>
        /// <param name="divX">横分割数</param>
        /// <param name="divY">縦分割数</param>
        /// <param name="slabChecksCSV">スラブ存在有無フラグのCSVフォーマットの文字列</param>
        /// <returns>スラブ存在有無フラグの2次元List構造</returns>
        public static List<List<bool>> divideslabChecksCSV(int divX, int divY, string slabChecksCSV)
        {
            // 入力されたCSVフォーマットの文字列をクラス内の運用に合わせて整形を行う
            // カンマ区切りで配列に要素を格納する
            string[] values = slabChecksCSV.Split(',');

            // 分割数から設定されているべき個数が設定されているか確認する
            if (values.Length != ((divX + 1) * (divY + 1)))
            {
                // The count must equal (divX+1)*(divY+1), one flag per grid intersection rather
                // than per cell.
                return null;
            }

            // CSVフォーマットを2次元のListに変換する
            List<List<bool>> ret = new List<List<bool>>();
            int no = 0;
            // Values are read row by row, divX+1 per row: divX 1 and divY 1 need four values, and
            // "1,1,0,1" gives [[true,true],[false,true]].
            for (int y = 0; y < (divY+1); y++)
            {
                List<bool> vals = new List<bool>();
                for (int x = 0; x < (divX+1); x++)
                {
                    // Only the exact text "1" is true; any other entry, including an empty one, is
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
