/*
 * Lays out and draws a multi-font text, horizontal or vertical, inside a four-cornered frame that
 * may be rotated, keeping one entry per placed character. The text blocks in m_aテキストブロック are the
 * source. テキストを設定する rebuilds the font list and the characters from them, places characters left to
 * right from the origin, wraps lines and lines up baselines, then applies alignment or even
 * spacing. For vertical text it then turns every character box by 90 degrees. Positions live in a
 * frame where the rect is turned to angle 0 with corner 0 at the origin. 描画する maps that frame back
 * onto the current corners with a rotate, offset and scale transform, clipped to the frame. Each
 * character's m_iフォントIdx indexes m_aフォント, so the two lists are always cleared and rebuilt
 * together.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;

namespace PartsEngine
{
	/// <summary>
	/// テキスト情報
	/// </summary>
    public class Cテキスト : List<C文字>
    {
		/// <summary>
		/// Defaults give horizontal, auto-wrapping, standard placement, left and top aligned,
		/// clipped text with both stretch ratios at 1.
		/// </summary>
		public Cテキスト()
		{
            m_o矩形 = new C矩形();
            m_b縦書き   = false;
            m_sf = new StringFormat();
            m_b自動改行 = true;
            m_o文字配置 = E文字配置.e標準;
            m_o文字揃え横 = E文字揃え横.e左;
            m_o文字揃え縦 = E文字揃え縦.e上;
            m_bクリッピング = true;
            m_f文字間隔D    = 0.5f;
            m_f文字間隔D = 1;
            m_f行間隔D = 0;
            m_f長体率 = 1f;
            m_f平体率 = 1f;

			m_aフォント = new List<CMyフォント>();
			m_aテキストブロック = new List<Cテキストブロック>();
		}

        /// <summary>
        /// Clears fonts and characters, copies the corners, turns the rect to angle 0 and shifts it
        /// so corner 0 is at the origin. Every character position is computed in this frame, so a
        /// layout call must follow or the text stays empty.
        /// </summary>
        public void 初期設定する(List<PointF> a格点)
        {
			m_aフォント.Clear();
            Clear();
            m_o矩形.格点を設定する(a格点);
            float f角度 = 0;
            m_o矩形.指定角度へ矩形を変換する(f角度);
            m_o矩形.移動する(new SizeF(-m_o矩形[0].X, -m_o矩形[0].Y));
        }

        /// <summary>
        /// Sets vertical, right-to-left flags on m_sf and lays out existing blocks again; a second
        /// call changes nothing.
        /// </summary>
        public void 縦書きにする(Graphics grfx)
        {
            if (m_b縦書き == false)
            {
                m_b縦書き = true;
                m_sf.FormatFlags = StringFormatFlags.DirectionVertical;
                m_sf.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
                if (m_aテキストブロック.Count() > 0)
                {
                    初期設定する(m_o矩形);
                    テキストを設定する(grfx);
                }
            }
        }
        /// <summary>
        /// A fresh StringFormat drops the vertical flags. Unlike 縦書きにする, this re-lays out whenever
        /// blocks exist, even when the text is already horizontal.
        /// </summary>
        public void 横書きにする(Graphics grfx)
        {
            if (m_b縦書き == true)
            {
                m_b縦書き = false;
                m_sf = new StringFormat();
            }
            if (m_aテキストブロック.Count() > 0)
            {
                初期設定する(m_o矩形);
                テキストを設定する(grfx);
            }
        }

        /// <summary>
        /// ベクトルの移動量だけ、矩形を移動させる。
        /// </summary>
        /// <param name="szf移動量"></param>
        public void 移動する(SizeF szf移動量)
        {
            m_o矩形.移動する(szf移動量);
        }

		/// <summary>
		/// The font goes to the end of m_aフォント, so its index is the one stored on the characters
		/// this call creates.
		/// </summary>
		public bool テキストを追加する(Graphics grfx, string strテキスト, CMyフォント oMyフォント)
		{
			m_aフォント.Add(oMyフォント);
			int iフォントIdx = m_aフォント.Count() - 1;

			return テキストを追加する(grfx, strテキスト, iフォントIdx);
		}
		/// <summary>
		/// Continues after the last character, starting at its top-right corner on its line. It
		/// returns false and adds nothing when there are no characters yet or the last box has at
		/// most one point.
		/// </summary>
		private bool テキストを追加する(Graphics grfx, string strテキスト, int iフォントIdx)
		{
			int i文字数 = Count;
			bool bResult = (i文字数 > 0);
			if (bResult == true)
			{
				C文字 o文字 = this[i文字数 - 1];
				bResult = (o文字.m_o矩形.Count() > 1);
				if (bResult == false)
				{
					return bResult;
				}
				PointF ptf現在位置 = o文字.m_o矩形.右上格点を取得する();
				int i現在行Idx = o文字.m_i行Idx;
				テキストを設定する(grfx, strテキスト, iフォントIdx, ptf現在位置, i現在行Idx);
			}
			return bResult;
		}

        /// <summary>
        /// Values other than e標準 and e均等 do nothing here; eフィット is applied only as a scale when
        /// drawing.
        /// </summary>
        private void 文字配置処理を行なう(Graphics grfx)
        {
            switch (m_o文字配置)
            {
                case E文字配置.e標準:
                    文字配置処理を行なう_標準(grfx);
                    break;
                case E文字配置.e均等:
                    文字配置処理を行なう_均等(grfx);
                    break;
            }
        }

        private void 文字配置処理を行なう_標準(Graphics grfx)
        {
            // 横揃え補正
            if (m_o文字揃え横 != E文字揃え横.e左)
            {
                // The shift is computed per line from that line's extent. For example, rect width
                // 100 and a line spanning 0..60 give a shift of 20 when centered or 40 when
                // right-aligned. Lines start at X 0, so the extent alone is the free space.
                IEnumerable<IGrouping<int, C文字>> v行 = this.GroupBy(ogc1 => ogc1.m_i行Idx);
                foreach (IGrouping<int, C文字> o行 in v行)
                {
                    float f行最小Ｘ = o行.Min(o文字 => o文字.m_o矩形.ToArray().Min(ptf => ptf.X));
                    float f行最大Ｘ = o行.Max(o文字 => o文字.m_o矩形.ToArray().Max(ptf => ptf.X)) - f行最小Ｘ;
                    SizeF szf = new SizeF();
                    switch(m_o文字揃え横)
                    {
                        case E文字揃え横.e中央:
                            szf.Width = (m_o矩形.Width - f行最大Ｘ) / 2f;
                            break;
                        case E文字揃え横.e右:
                            szf.Width = m_o矩形.Width - f行最大Ｘ;
                            break;
                    }
                    foreach(C文字 o文字 in o行)
                    {
                        o文字.m_o矩形.移動する(szf);
                        o文字.m_oベースライン.移動する(szf);
                    }
                }
            }
            // 縦揃え補正
            if (m_o文字揃え縦 != E文字揃え縦.e上)
            {
                // The vertical shift uses the box around all characters, so every line moves by
                // the same amount.
                RectangleF rc描画矩形 = 最小描画矩形を取得する(grfx);
                SizeF szf = new SizeF();
                switch (m_o文字揃え縦)
                {
                    case E文字揃え縦.e中央:
                        szf.Height = (m_o矩形.Height - rc描画矩形.Height) / 2f;
                        break;
                    case E文字揃え縦.e下:
                        szf.Height = m_o矩形.Height - rc描画矩形.Height;
                        break;
                }
                foreach (C文字 o文字 in this)
                {
                    o文字.m_o矩形.移動する(szf);
                    o文字.m_oベースライン.移動する(szf);
                }
            }
        }

        /// <summary>
        /// Widens the gaps between characters and lines so the text fills the rect, then lays out
        /// again with them. The stored spacing values are restored afterwards, so the user's
        /// setting is what the next layout starts from. Alignment and vertical rotation are not run
        /// again here.
        /// </summary>
        private void 文字配置処理を行なう_均等(Graphics grfx)
        {
            // 枠の幅、高さをはみ出す場合は、文字間隔、行間隔を調整する
            float f文字間隔 = 0;
            float f行間隔 = 0;

            // 文字配置が均等配置の場合は文字間隔、行間隔を計算する
            RectangleF rc描画矩形 = 最小描画矩形を取得する(grfx);

            // 文字間隔を求める
            float f文字間隔core = 0;
            float f行間隔core = 0;

            float f文字間隔D = C座標変換.DPtoLP(grfx, m_f文字間隔D);

            float f倍率X = m_b縦書き ? m_f平体率 : m_f長体率;
            f文字間隔core = f文字間隔D / f倍率X;
            // The available width is divided by the stretch ratio so it is compared in unscaled
            // character units.
            float fテキスト範囲Ｗ = m_o矩形.Width / f倍率X;
            if (fテキスト範囲Ｗ > rc描画矩形.Width)
            {
                // The widest line decides the gap, so no line grows past the available width.
                IEnumerable<IGrouping<int, C文字>> v行 = this.GroupBy(ogc1 => ogc1.m_i行Idx);
                int i最大文字数 = 0;
                float f描画矩形最大Ｗ = 0;
                foreach (IGrouping<int, C文字> ogc in v行)
                {
                    float f描画矩形Ｘ最小 = ogc.Min(o文字 => o文字.m_o矩形.ToArray().Min(ptf => ptf.X));
                    float f描画矩形Ｘ最大 = ogc.Max(o文字 => o文字.m_o矩形.ToArray().Max(ptf => ptf.X)) - f描画矩形Ｘ最小;
                    if (f描画矩形Ｘ最大 > f描画矩形最大Ｗ)
                    {
                        f描画矩形最大Ｗ = f描画矩形Ｘ最大;
                        i最大文字数 = ogc.Count();
                    }
				}
				// A line of one character has no gap to widen, so the character spacing stays 0.
				if (i最大文字数 > 1)
				{
					int i文字数 = i最大文字数 - 1;
					// This is the glyph width without gaps. For example, with available width 100,
					// drawn width 80, core gap 2 and a widest line of 5 characters: 4 gaps, glyph
					// width 72, new gap (100 − 72) / 4 = 7.
					float f文字間 = rc描画矩形.Width - f文字間隔core * i文字数;
					f文字間隔 = (fテキスト範囲Ｗ - f文字間) / i文字数;
				}
			}

            float f行間隔D = C座標変換.DPtoLP(grfx, m_f行間隔D);
			// f倍率X now holds the ratio across lines, and the line-spacing conversion further down
			// reuses it.
			f倍率X = m_b縦書き ? m_f長体率 : m_f平体率;
            f行間隔core = f行間隔D / f倍率X;
            float fテキスト範囲Ｈ = m_o矩形.Height / f倍率X;
            if (fテキスト範囲Ｈ > rc描画矩形.Height)
            {
                IEnumerable<IGrouping<int, C文字>> v行Group = this.GroupBy(ogc1 => ogc1.m_i行Idx);
                float f描画矩形Ｙ総和 = 0;
                // With a single line there are no gaps, so the line spacing stays 0.
                int i文字数 = v行Group.Count() - 1;
                foreach (IGrouping<int, C文字> ogc in v行Group)
                {
                    float f描画矩形Ｙ最小 = ogc.Min(o文字 => o文字.m_o矩形.ToArray().Min(ptf => ptf.Y));
                    float f描画矩形Ｙ最大 = ogc.Max(o文字 => o文字.m_o矩形.ToArray().Max(ptf => ptf.Y)) - f描画矩形Ｙ最小;
                    f描画矩形Ｙ総和 += f描画矩形Ｙ最大;
                }
                if (i文字数 > 0)
                {
                    f行間隔 = (fテキスト範囲Ｈ - f描画矩形Ｙ総和) / i文字数;
                }
            }

            // 文字間隔、行間隔を再度設定
            if (f文字間隔 > f文字間隔core || f行間隔 > f行間隔core)
            {
                float f文字間隔Old = m_f文字間隔D;
                float f行間隔Old = m_f行間隔D;
                if (f文字間隔 > f文字間隔core)
                {
                    // The gap is converted back to device units with the stretch reapplied,
                    // because the layout code divides by it again.
                    m_f文字間隔D = C座標変換.LPtoDP(grfx, f文字間隔 * (m_b縦書き ? m_f平体率 : m_f長体率));
                }
                if (f行間隔 > f行間隔core)
                {
                    m_f行間隔D = C座標変換.LPtoDP(grfx, f行間隔 * f倍率X);
                }

                // 初期設定する empties characters and fonts, and the core call rebuilds both from the
                // blocks using the temporary spacing.
                初期設定する(m_o矩形);
                テキストを設定するcore(grfx);

                m_f文字間隔D = f文字間隔Old;
                m_f行間隔D = f行間隔Old;
            }
        }

        /// <summary>
        /// Layout is always done horizontally. Vertical text comes from turning every character box
        /// and baseline 90 degrees about the rect center, then shifting by the difference between
        /// the rect's origin offsets at 0 and at 90 degrees.
        /// </summary>
        private void 縦書き処理を行なう(Graphics grfx)
        {
            if (m_b縦書き == true)
            {
                C矩形 o矩形 = new C矩形();
                o矩形.格点を設定する(m_o矩形);
                float fた角度 = 90;
                o矩形.指定角度へ矩形を変換する(fた角度);
                SizeF szfオフセット = m_o矩形.起点までのオフセット - o矩形.起点までのオフセット;
                PointF ptf回転中心 = m_o矩形.中心点を取得する();
                foreach (C文字 o文字 in this)
                {
                    o文字.m_o矩形.回転する(ptf回転中心, fた角度);
                    o文字.m_o矩形.移動する(szfオフセット);
                    o文字.m_oベースライン.回転する(ptf回転中心, fた角度);
                    o文字.m_oベースライン.移動する(szfオフセット);
                }
            }
        }

		#region テキスト処理を行なう

		/// <summary>
		/// The order matters: placement and alignment work in horizontal coordinates, so the
		/// rotation has to come last.
		/// </summary>
		public void テキストを設定する(Graphics grfx)
		{
			テキストを設定するcore(grfx);
			文字配置処理を行なう(grfx);
            縦書き処理を行なう(grfx);
		}

		public void テキストを設定するcore(Graphics grfx)
		{
			m_aフォント.Clear();
			Clear();

            foreach (Cテキストブロック o in m_aテキストブロック)
            {
                if(m_aテキストブロック.IndexOf(o) == 0)
                {
    				PointF ptf位置 = new PointF(0f, 0f);
	    			int i行Idx = 0;
		    		テキストを設定する(grfx, o.m_strブロック, o.m_oMyフォント, ptf位置, i行Idx);
                }
                else
                {
                    テキストを追加する(grfx, o.m_strブロック, o.m_oMyフォント);
                }
            }
			最終行のベースラインを揃える();
		}

		public void テキストを設定する(Graphics grfx, string strテキスト, CMyフォント oMyフォント, PointF ptf現在位置, int i現在行Idx)
		{
			m_aフォント.Add(oMyフォント);

			int iフォントIdx = m_aフォント.Count() - 1;

			テキストを設定する(grfx, strテキスト, iフォントIdx, ptf現在位置, i現在行Idx);
		}

		/// <summary>
		/// Places each character of the string from the given position and line, measuring its
		/// size, adding gaps, wrapping and setting its baseline.
		/// </summary>
		public void テキストを設定する(Graphics grfx, string strテキスト, int iフォントIdx, PointF ptf現在位置, int i現在行Idx)
		{
			// The available width is in unscaled units, matching the gap, which is also divided by
			// the stretch ratio.
			float fRectW = m_o矩形.Width;

			float f文字間隔D = C座標変換.DPtoLP(grfx, m_f文字間隔D);
			// Only the very first character of the whole text gets no leading gap; a continuing
			// call gets one before its first character.
			bool b先頭文字か = (Count == 0);

			float f倍率X = m_b縦書き ? m_f平体率 : m_f長体率;
			SizeF szf文字間隔 = new SizeF(f文字間隔D / f倍率X, 0);

			fRectW /= f倍率X;
            CMyフォント oフォント = m_aフォント[iフォントIdx];
            using (Font font = oフォント.フォントを作成する(1))
            using (StringFormat sf = new StringFormat(StringFormat.GenericTypographic))
			{
				// Works one UTF-16 code unit at a time. CR is dropped, so a CRLF pair breaks the
				// line only once.
				for (int i = 0; i < strテキスト.Length; i++)
				{
					String str1MojipCore = strテキスト.Substring(i, 1);
                    if(str1MojipCore == "\r")
                    {
                        continue;
                    }
					// After a break, the next character starts the line and gets no leading gap.
					if (str1MojipCore == "\n")
					{
                        改行処理を行なう(grfx, ref i現在行Idx, ref ptf現在位置);
						b先頭文字か = true;
					}
					else
					{
						if (b先頭文字か == false)
						{
							ptf現在位置 += szf文字間隔;
						}
						b先頭文字か = false;

                        C文字 o文字 = new C文字();
                        o文字.m_str文字 = str1MojipCore;
                        o文字.m_iフォントIdx = iフォントIdx;
                        SizeF szf文字サイズ;

                        // 空白の場合は標準矩形を1/4幅にしているので GenericTypographic でサイズ求めても、きちんとした幅が求まらない
                        if (o文字.Is空白文字)
                        {
                            szf文字サイズ = grfx.MeasureString(o文字.m_str文字, font);
                        }
                        else
                        {
                            szf文字サイズ = grfx.MeasureString(o文字.m_str文字, font, new Point(0, 0), sf);
                        }
                        // Sizes are measured with a font created at scale 1, then multiplied by
                        // PageScale.
                        szf文字サイズ.Width *= grfx.PageScale;
                        szf文字サイズ.Height *= grfx.PageScale;

						o文字.m_o矩形.格点を設定する(ptf現在位置, szf文字サイズ);
						// The next character starts at this box's top-right corner, so each
						// advance is the measured width plus the gap.
						ptf現在位置 = o文字.m_o矩形.右上格点を取得する();

                        // 行Widthが指定より大きくないかチェック
                        float f現在行Width = ptf現在位置.X;

                        // イタリックのとき、描画テキストの方が幅が広くなるので、幅を補正
                        if (font.Italic && !o文字.Is空白文字)
                        {
                            // The italic slant reaches past the measured box, so at least 1 unit
                            // is added even when the difference is smaller or negative.
                            float f補正Ｗ = Math.Max(1, イタリックと標準での幅差分を求める(grfx, o文字, font));
                            f現在行Width += f補正Ｗ;
                        }

                        // Only standard placement wraps. The overflowing character is moved to the
                        // start of the next line at the same size. Even placement leaves the line
                        // long and shrinks it when drawn.
                        if (m_o文字配置 == E文字配置.e標準 &&
                            m_b自動改行      && 
                            b先頭文字か == false && 
                            f現在行Width > fRectW)
                        {
                            // When no character has been added yet, no break happens and the
                            // character stays on the current line.
                            if (改行処理を行なう(grfx, ref i現在行Idx, ref ptf現在位置))
                            {
                                o文字.m_o矩形.格点を設定する(ptf現在位置, szf文字サイズ);
                                ptf現在位置 = o文字.m_o矩形.右上格点を取得する(); 
                            }                            
                        }
						o文字.m_i行Idx = i現在行Idx;

                        // ベースライン比率から高さを計算する
						float fフォントベースライン高 = szf文字サイズ.Height * oフォント.m_fベースライン比率;
						o文字.ベースラインを設定する(fフォントベースライン高);

						this.Add(o文字);
					}
				}
			}
		}

		/// <summary>
		/// Lines up the baselines of the current line, then moves to X 0 below it: new Y = current
		/// Y + tallest box in the line + line gap, e.g. 0 + 20 + 4 = 24. With no characters it
		/// returns false and changes nothing, so a leading line feed adds no empty line.
		/// </summary>
		public bool 改行処理を行なう(Graphics grfx, ref int i現在行Idx, ref PointF ptf現在位置)
		{
			if (Count > 0)
			{
				// 改行前の文字のベースライン位置を揃えてから、改行する
				float f改行時のベースライン高さ = ベースラインを揃える(i現在行Idx);

				float f行間隔D = C座標変換.DPtoLP(grfx, m_f行間隔D);

				float f倍率Ｙ = m_b縦書き ? m_f長体率 : m_f平体率;
				float f行間隔 = f行間隔D / f倍率Ｙ;

				ptf現在位置 = new PointF(0f, ptf現在位置.Y + f改行時のベースライン高さ + f行間隔);
				++i現在行Idx;
				return true;
			}
			return false;
		}

        /// <summary>
        /// An empty text gives line −1, which ベースラインを揃える treats as nothing to do.
        /// </summary>
        public void 最終行のベースラインを揃える()
        {
            int iMax行 = this.Select(m => m.m_i行Idx).DefaultIfEmpty(-1).Max();
            ベースラインを揃える(iMax行);
        }

		/// <summary>
		/// Moves each character down so its baseline meets the lowest baseline in the line. It
		/// returns the tallest box height, not the baseline, because 改行処理 uses it as the line
		/// advance. Example: A has baseline 16 and B has baseline 8, so B moves down 8. Vertical
		/// text uses half the box height, which centers the characters on a common axis.
		/// </summary>
		public float ベースラインを揃える(int i行Idx)
		{
            if (i行Idx < 0)
            {
                return 0;
            }
            IEnumerable<C文字> o行 = this.Where(o文字 => o文字.m_i行Idx == i行Idx);
            IEnumerable<IGrouping<int, C文字>> grp行 = o行.GroupBy(o文字 => o文字.m_iフォントIdx);

			if (o行.Count() == 0)
			{
				return 0;
			}
			float fBaseLineH = 0;

			if (m_b縦書き)
			{
				fBaseLineH = o行.Max(o文字 => o文字.m_o矩形.Height);
				fBaseLineH /= 2;
			}
			else
			{
				fBaseLineH = o行.Max(o文字 => o文字.m_fベースライン高さ);
			}

			foreach (IGrouping<int, C文字> g文字 in grp行)
			{
				CMyフォント oフォント = m_aフォント[g文字.Key];
				foreach (C文字 o文字 in g文字)
				{
					float f文字矩形高 = o文字.m_o矩形.Height;

					float f文字ベースライン高さ = 0;
					if (m_b縦書き == true)
					{
						f文字ベースライン高さ = f文字矩形高 / 2;
					}
					else
					{
						f文字ベースライン高さ = f文字矩形高 * oフォント.m_fベースライン比率;
					}
					float f文字下段高さ = fBaseLineH - f文字ベースライン高さ;

					// Characters are only ever moved down, never up.
					if (f文字下段高さ > 0)
					{
						o文字.m_o矩形.縦辺方向に移動する(f文字下段高さ);

						// 文字ベースラインのYを補正
						C辺 o辺 = new C辺(o文字.m_o矩形[0], o文字.m_oベースライン[0]);
						o文字.m_oベースライン[0] = o辺.格点2を伸ばした点を取得する(f文字下段高さ);
						o辺 = new C辺(o文字.m_o矩形[1], o文字.m_oベースライン[1]);
						o文字.m_oベースライン[1] = o辺.格点2を伸ばした点を取得する(f文字下段高さ);
					}
				}
			}
            return o行.Max(o文字 => o文字.m_o矩形.Height);
		}
		#endregion

        /// <summary>
        /// Returns the box around all character corners, or the rect's corners 0 and 2 when there
        /// is no text. One device unit, in logical units, is added on the right and bottom.
        /// </summary>
        public RectangleF 最小描画矩形を取得する(Graphics grfx)
        {
			float f最大Ｘ, f最小Ｘ, f最大Ｙ, f最小Ｙ;
            if (Count == 0)
            {
                f最小Ｘ = m_o矩形[0].X;
                f最小Ｙ = m_o矩形[0].Y;
                f最大Ｘ = m_o矩形[2].X;
                f最大Ｙ = m_o矩形[2].Y;
            }
            else
            {
			    f最小Ｘ = this.Min(o文字 => o文字.m_o矩形.ToArray().Min(ptf => ptf.X));
			    f最小Ｙ = this.Min(o文字 => o文字.m_o矩形.ToArray().Min(ptf => ptf.Y));
			    f最大Ｘ = this.Max(o文字 => o文字.m_o矩形.ToArray().Max(ptf => ptf.X));
			    f最大Ｙ = this.Max(o文字 => o文字.m_o矩形.ToArray().Max(ptf => ptf.Y));
            }

			float f論理幅 = C座標変換.DPtoLP(grfx, 1);
			f最大Ｘ += f論理幅;
			f最大Ｙ += f論理幅;
			return new RectangleF(f最小Ｘ, f最小Ｙ, f最大Ｘ - f最小Ｘ, f最大Ｙ - f最小Ｙ);
        }

		/// <summary>
		/// Standard placement uses the stored stretch ratios. Fit stretches the text box to fill
		/// the rect, swapping rect width and height for vertical text to match the extra 90 degrees
		/// used in drawing. Even placement only shrinks: a box 120 wide in a rect 100 wide gives
		/// 0.833, while a narrower box keeps the caller's 1. A zero-sized box leaves the factors
		/// unchanged.
		/// </summary>
		private void 描画時の倍率を設定する(Graphics grfx, ref float f倍率X, ref float f倍率Y, C矩形 o矩形)
		{
			switch(m_o文字配置)
			{
				case E文字配置.e標準:					
                    f倍率X = m_f長体率;
					f倍率Y = m_f平体率;
					break;
				case E文字配置.eフィット:
					{
                        RectangleF rc描画矩形 = 最小描画矩形を取得する(grfx);
                        float fオブジェクト長 = rc描画矩形.Width;
						float f枠高           = rc描画矩形.Height;
						if (fオブジェクト長 > 0 && f枠高 > 0)
						{
							if (m_b縦書き)
							{
								f倍率X = o矩形.Height / fオブジェクト長;
								f倍率Y = o矩形.Width / f枠高;
							}
							else
							{
								f倍率X = o矩形.Width / fオブジェクト長;
								f倍率Y = o矩形.Height / f枠高;
							}
						}
					}
					break;
				case E文字配置.e均等:
					{
                        RectangleF rc描画矩形 = 最小描画矩形を取得する(grfx);
						if (m_b縦書き)
						{
							if (rc描画矩形.Height > 0 && rc描画矩形.Height > o矩形.Width)
							{
								f倍率Y = o矩形.Width / rc描画矩形.Height;
							}
							if (rc描画矩形.Width > 0 && rc描画矩形.Width > o矩形.Height)
							{
								f倍率X = o矩形.Height / rc描画矩形.Width;
							}
						}
						else 
						{
							if (rc描画矩形.Width > 0  && rc描画矩形.Width > o矩形.Width)
							{
								f倍率X = o矩形.Width / rc描画矩形.Width;
							}
							if (rc描画矩形.Height > 0 && rc描画矩形.Height > o矩形.Height)
							{
								f倍率Y = o矩形.Height / rc描画矩形.Height;
							}
						}
					}
					break;
			}
		}

		/// <summary>
		/// Draws into the current corners, or the previous ones when no current corners are given.
		/// A detected resize first lays the text out again in the new frame. The transform rotates
		/// about the center by the rect's azimuth (minus 90 for vertical), shifts by the origin
		/// offset of the rect turned to 0 or 90 degrees, then scales.
		/// </summary>
		public void 描画する(Graphics grfx, List<PointF> a前の格点, List<PointF> a今の格点 = null)
		{
			// 動作を確認する
			E部品動作 e部品動作 = E部品動作.e動作なし;
			C矩形 o矩形 = new C矩形();
			if (a今の格点 == null)
			{
				o矩形.格点を設定する(a前の格点);
			}
			else
			{
				o矩形.格点を設定する(a今の格点);
				e部品動作 = C動作確認.動作を確認する(a前の格点, a今の格点);
			}

			// リサイズされたら、フォント倍率を求め、再度描画するまで処理を上に上げる
			if (e部品動作 == E部品動作.eリサイズ)
			{
				初期設定する(a今の格点);
				// テキスト設定する（倍率計算するため）
				テキストを設定する(grfx);
			}

			//　クリッピング
			Region rgn元リージョン = grfx.Clip;
            if (m_bクリッピング)
            {
                using (GraphicsPath gp = new GraphicsPath())
                {
                    gp.StartFigure();
                    gp.AddPolygon(o矩形.ToArray());
                    gp.CloseFigure();
                    using (Region rgn = new Region(gp))
                    {
                        grfx.Clip = rgn;
                    }
                }
            }

			PointF  ptf回転中心 = o矩形.中心点を取得する();
			float	fた回転角度 = o矩形.方位角を計算する();
			float	fた角度加算 = 0;

			if (m_b縦書き)
			{
				fた角度加算 = 90;
			}
			// 平体の場合は回転する
			if (m_b縦書き)
            {
                fた回転角度 -= fた角度加算; // 1.回転させた矩形に高さ幅の変更
            }
            bool b平体判断 = o矩形.Is回転している(fた角度加算, false);
            // 2.矩形の回転させた高さ幅を取る。
            // 3.拡大率を求める。

            float fX拡大率 = 1;
            float fY拡大率 = 1;

            描画時の倍率を設定する(grfx, ref fX拡大率, ref fY拡大率, o矩形);

            C矩形 oた矩形 = new C矩形();
			oた矩形.格点を設定する(o矩形);
			oた矩形.指定角度へ矩形を変換する(fた角度加算);

            SizeF szfオフセット = oた矩形.起点までのオフセット;
            // The Graphics.Transform getter returns a copy, so oMat can be changed without
            // touching grfx until it is assigned, and oOldMat can be assigned back later.
            System.Drawing.Drawing2D.Matrix oOldMat = grfx.Transform;
            System.Drawing.Drawing2D.Matrix oMat = grfx.Transform;
            oMat.RotateAt(fた回転角度, ptf回転中心);      // 線の回転矩形を求める
            oMat.Translate(szfオフセット.Width, szfオフセット.Height);     // オフセットだけ下げる
            oMat.Scale(fX拡大率, fY拡大率);       // 拡大する
			// In Y-up mode the matrix flips y and shifts by the rect height converted from logical
			// to device units and back.
			if (C台紙.m_iY方向 == -1)
			{
				// マトリックス変更 y=-(y+height)で変換する。左下で起点のy座標変換んすることと同等
				PointF ptf下View = new PointF(0, m_o矩形.Height);
				PointF ptf下Lp = C座標変換.LPtoDP(grfx, ptf下View);
				PointF ptf下Dp = C座標変換.DPtoLP(grfx, ptf下Lp);
				oMat.Scale(1, -1);
				float fオフセット = ptf下Dp.Y * -1;
				oMat.Translate(0, fオフセット);
			}
            grfx.Transform = oMat;

			// A font's position in m_aフォント is the index its characters carry, and each font gets
			// its own brush in its color.
			foreach (CMyフォント oフォント in m_aフォント)
			{
				int i = m_aフォント.IndexOf(oフォント);
				IEnumerable<C文字> v文字 = this.Where(x => x.m_iフォントIdx == i);

				SolidBrush oブラシ = new SolidBrush(oフォント.m_o文字色);
                文字を描画する_文字版(grfx, oフォント, oブラシ, v文字);
                oブラシ.Dispose();
			}

			// マトリックス元に戻す
            grfx.Transform = oOldMat;
            oOldMat.Dispose();
            oMat.Dispose();

			// クリッピング
            if (m_bクリッピング)
            {
                grfx.Clip.Dispose();
                grfx.Clip = rgn元リージョン;
            }
            rgn元リージョン.Dispose();
		}

		/// <summary>
		/// Returns how far the italic outline reaches past the regular one, as the difference of
		/// the rightmost path points at the font's size. It uses m_sf, so the vertical flags apply.
		/// The result can be zero or negative, and the caller clamps it.
		/// </summary>
		public float イタリックと標準での幅差分を求める(Graphics grfx, C文字 o文字, Font oフォント)
		{
			float f差分Ｗ = 0;
			using (GraphicsPath gp = new GraphicsPath())
			{
				float fEm = oフォント.Size;
				PointF ptf文字位置 = new PointF(0, 0);
				gp.StartFigure();
				gp.AddString(o文字.m_str文字, oフォント.FontFamily, 0, fEm, ptf文字位置, m_sf);
				gp.CloseFigure();

				float f文字最右 = gp.PathPoints.Max(x => x.X);

				gp.Reset();

				gp.StartFigure();
				gp.AddString(o文字.m_str文字, oフォント.FontFamily, (int)FontStyle.Italic, fEm, ptf文字位置, m_sf);
				gp.CloseFigure();

				float f文字最右２ = gp.PathPoints.Max(x => x.X);

				float f文字幅差分 = f文字最右２ - f文字最右;
                f差分Ｗ = f文字幅差分;
			}
			return f差分Ｗ;
		}

		/// <summary>
		/// Path-based drawing: every character joins one path that is filled once, and each
		/// character's frame is outlined without fill.
		/// </summary>
		public void 文字を描画する(Graphics grfx, CMyフォント oMyフォント, SolidBrush oブラシ, IEnumerable<C文字> a文字)
		{	
			using (Font font = oMyフォント.フォントを作成する(1))
			{
				float fEm = oMyフォント.m_fフォントサイズ;

                using (GraphicsPath gp = new GraphicsPath())
				{
					gp.StartFigure();
					foreach (C文字 o文字 in a文字)
					{
						gp.AddString(o文字.m_str文字, font.FontFamily, (int)oMyフォント.m_eフォントスタイル, fEm, o文字.m_o矩形.Location, m_sf);
						bool b塗る = false;
						o文字.枠線を描画する(grfx, b塗る);
					}
					gp.CloseFigure();
					grfx.FillPath(oブラシ, gp);
				}
			}
		}

        /// <summary>
        /// The font is scaled by PageScale and drawn with the typographic format, the same
        /// combination used to measure non-space characters during layout.
        /// </summary>
        public void 文字を描画する_文字版(Graphics grfx, CMyフォント oMyフォント, SolidBrush oブラシ, IEnumerable<C文字> a文字)
        {
			using (Font font = oMyフォント.フォントを作成する(grfx.PageScale))
			using (StringFormat sf = new StringFormat(StringFormat.GenericTypographic))
			{
                foreach (C文字 o文字 in a文字)
                {
                    grfx.DrawString(o文字.m_str文字, font, oブラシ, o文字.m_o矩形.Location, sf);
                }
			}
		}

		/// <summary>
		/// The frame in its normalized position: angle 0 with corner 0 at the origin.
		/// </summary>
		public C矩形				m_o矩形 { get; set; }
		public bool                 m_b縦書き { get; set; }
		public StringFormat         m_sf { get; set; }
		public bool					m_b自動改行 { get; set; }
		public E文字配置			m_o文字配置 { get; set; }
		public E文字揃え横			m_o文字揃え横 { get; set; }
		public E文字揃え縦			m_o文字揃え縦 { get; set; }
		public bool					m_bクリッピング { get; set; }
		/// <summary>
		/// Spacing values are in device units; each layout converts them with DPtoLP and divides by
		/// the stretch ratio.
		/// </summary>
		public float				m_f文字間隔D { get; set; }
		public float				m_f行間隔D { get; set; }
		/// <summary>
		/// Horizontal text stretches by 長体率 along the line and 平体率 across it; vertical text swaps
		/// the two.
		/// </summary>
		public float				m_f長体率 { get; set; }
		public float				m_f平体率 { get; set; } 
		/// <summary>
		/// Parallel to the blocks after a layout, indexed by each character's m_iフォントIdx.
		/// </summary>
		public List<CMyフォント>	m_aフォント { get; set; }
		public List<Cテキストブロック> m_aテキストブロック { get; set; }
    }
}
