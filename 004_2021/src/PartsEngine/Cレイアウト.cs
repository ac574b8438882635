/*
 * Holds an editable sheet: its four corner points, the collection of parts placed on it, and the
 * state of the current mouse interaction. That interaction can be dragging parts or the sheet,
 * resizing, rotating, rubber-band selection or polyline drawing. Most operations forward to the
 * part collection, passing the stored move offset, resize index or rubber-band corners. After a
 * move, resize or rotation, fixed parts have their outlines recomputed from the Graphics. 描画する
 * paints the sheet and then one view chosen by the interaction flags, while 印刷する paints only the
 * sheet and parts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace PartsEngine {
	//**********************************************************************
	/// <summary>
	/// アプリケーションコンポーネントの設計編集機能で使用する
	/// レイアウトのクラス
	/// </summary>
	//**********************************************************************
	public class Cレイアウト {
        //-------------------------------------------------------
        public C部品配列 m_a部品 = new C部品配列();
        //-------------------------------------------------------
        // データ項目
        //-------------------------------------------------------
		/// <summary>
		/// 格点配列（左上から右回りで格点を格納する。
		/// </summary>
		public List<PointF> m_a格点 { get; set; }
		/// <summary>下地を描画するか</summary>
		public bool m_b下地を描画する { get; set; }
        //-------------------------------------------------------
		public bool m_b部品ドラッグ中 { get; set; }
		public bool m_b用紙ドラッグ中 { get; set; }
        
        /// <summary>
        /// Start point of the current drag; adding the offset below gives the current pointer
        /// position, which serves as the rotation target.
        /// </summary>
        public PointF m_ptf移動開始点 { get; set; }
        /// <summary>
        /// Offset accumulated since the start point; it is passed unchanged to moving, resizing and
        /// their previews.
        /// </summary>
        public SizeF m_szf移動量 { get; set; }

        public C部品 m_o選択部品 { get; set; }

        public bool m_bリサイズ中 { get; set; }
        /// <summary>
        /// Handle index used for resizing, -1 when none; it is passed through to the selected part
        /// and the resize preview.
        /// </summary>
        public int m_iリサイズIdx { get; set; }

        public bool m_b回転中 { get; set; }

        public bool m_bラバーバンド中 { get; set; }
        public PointF m_ptfラバーバンド始端 { get; set; }
        public PointF m_ptfラバーバンド終端 { get; set; }

        //-------------------------------------------------------
        // 連続線作成関係のメンバ
        //-------------------------------------------------------
        public bool m_b連続線作成中 { get; set; }
        /// <summary>
        /// Points collected while a polyline is being drawn; emptied when that drawing is
        /// abandoned.
        /// </summary>
        public List<PointF> m_a連続線作成中 { get; set; }

		/// <summary>
		/// コンストラクター (基本形のみコンストラクター定義)
		/// </summary>
		public Cレイアウト() {
            m_a格点 = new List<PointF>();
            // The default sheet is 80000 by 60000 logical units with its top-left at the origin.
            格点を設定する(new RectangleF(0, 0, 80000, 60000));
			m_b下地を描画する = true;
			m_b部品ドラッグ中 = false;
            m_b用紙ドラッグ中 = false;
            m_ptf移動開始点   = new PointF(0f, 0f);
            m_szf移動量       = new SizeF(0f, 0f);
            m_o選択部品       = null;
			m_bリサイズ中 = false;
            m_iリサイズIdx    = -1;
            m_bラバーバンド中 = false;
            m_ptfラバーバンド始端 = new PointF(0, 0);
            m_ptfラバーバンド終端 = new PointF(0, 0);

            //-------------------------------------------------------
            // 連続線作成関係のメンバ
            //-------------------------------------------------------
            m_b連続線作成中 = false;
            m_a連続線作成中 = new List<PointF>();
        }
        //-----------------------------------------------------
        // 部品を削除する
        //-----------------------------------------------------
        public void 部品を削除する(C部品 o部品) {
			int i = m_a部品.IndexOf(o部品);
			m_a部品.RemoveAt(i);
		}
        public void 部品を削除する(int i指定部品番号) {
            // Only the first part with that number is removed; if none matches, the collection is
            // left untouched.
            var remove部品 = from x in this.m_a部品
                           where x.m_i部品番号 == i指定部品番号
                           select x;
            if (remove部品.Count() > 0) {
                this.部品を削除する(remove部品.First());
            }
        }
        public virtual void 格点を設定する(RectangleF rtf) {
			// Corners are stored clockwise from top-left. For example (0,0,80000,60000) gives
			// (0,0), (80000,0), (80000,60000), (0,60000). 回転する relies on points 0 and 2 being
			// opposite corners.
			m_a格点.Clear();

			m_a格点.Add(rtf.Location);
			m_a格点.Add(rtf.Location + new SizeF(rtf.Width, 0));
			m_a格点.Add(rtf.Location + rtf.Size);
			m_a格点.Add(rtf.Location + new SizeF(0, rtf.Height));
		}
		/// <summary>
		/// 格点から、描画用の矩形を取得する。
		/// </summary>
		public RectangleF 描画用矩形を取得する() {
			// 最小値の抽出
			var min = from x in m_a格点
                      select x.X;
			// Takes the axis-aligned bounding box of the corners, which after a rotation is larger
			// than the sheet itself; an empty corner list would make Min throw.
			float f最小値X = min.Min();
			var max = from x in m_a格点
                      select x.X;
            float f最大値X = max.Max();
            min = from x in m_a格点
                  select x.Y;
            float f最小値Y = min.Min();
            max = from x in m_a格点
                  select x.Y;
            float f最大値Y = max.Max();

            SizeF szf = new SizeF(f最大値X - f最小値X, f最大値Y - f最小値Y);
            return new RectangleF(new PointF(f最小値X, f最小値Y), szf);
        }
        public SizeF サイズを取得する() {
            // 最小値の抽出
            var min = from x in m_a格点
                      select x.X;
            // Same extents as 描画用矩形を取得する, returned as a size without a position.
            float f最小値X = min.Min();
            var max = from x in m_a格点
                      select x.X;
            float f最大値X = max.Max();
            min = from x in m_a格点
                  select x.Y;
            float f最小値Y = min.Min();
            max = from x in m_a格点
                  select x.Y;
            float f最大値Y = max.Max();

            return new SizeF(f最大値X - f最小値X, f最大値Y - f最小値Y);
        }
        public C部品 ヒットテストする(Graphics grfx, PointF ptf, Func<C部品, bool> 選択対象か確認する, bool bクリック) {
            return m_a部品.ヒットテストする(grfx, ptf, 選択対象か確認する, bクリック);
        }
        public void 選択する(C部品 o部品) {
            m_a部品.選択する(o部品);
            // The single-selection reference is set only when this call leaves exactly one part
            // selected; with more, it keeps whatever it held before.
            if (m_a部品.選択数を取得する() == 1) {
                m_o選択部品 = o部品;
            }
        }
        public void ラバーバンドで部品を選択する(Graphics grfx, Func<C部品, bool> 選択対象か確認する) {
            m_a部品.ラバーバンドで部品を選択する(grfx, m_ptfラバーバンド始端, m_ptfラバーバンド終端, 選択対象か確認する);
        }
        public void 選択解除する() {
            m_a部品.選択解除する();
            m_o選択部品 = null;
        }
        public void 回転する(float f回転角度) {
            // The centre is the midpoint of opposite corners 0 and 2, so the sheet and every part
            // turn about the sheet's centre by the same angle.
            PointF ptf中心位置 = new PointF((m_a格点[0].X + m_a格点[2].X) / 2, (m_a格点[0].Y + m_a格点[2].Y) / 2);
            PointF[] ptfs回転情報 = m_a格点.ToArray();

            C幾何計算.回転と移動を適用する(ptf中心位置, f回転角度, ref ptfs回転情報);
            // The rotated copy is written back into the same list instance.
            m_a格点.Clear();
            foreach (PointF ptf格点情報 in ptfs回転情報) {
                m_a格点.Add(ptf格点情報);
            }
            m_a部品.回転する(ptf中心位置, f回転角度);
        }
        //-----------------------------------------------------
        // 部品及び固定部品を作成する
        //-----------------------------------------------------
        public C部品 部品を作成する(e部品種類 o部品種類, RectangleF rtf) {
            return m_a部品.部品を作成する(o部品種類, rtf);
        }
        public void 固定部品を作成する(C部品 o部品, RectangleF rtfD, RectangleF rtfL) {
            // The part is first built from rtfL, then gets the four corners of rtfD in the same
            // clockwise order as the sheet's corners.
            this.カスタム部品を作成する(o部品, rtfL);
            o部品.m_a格点D.Add(rtfD.Location);
            o部品.m_a格点D.Add(rtfD.Location + new SizeF(rtfD.Width, 0));
            o部品.m_a格点D.Add(rtfD.Location + rtfD.Size);
            o部品.m_a格点D.Add(rtfD.Location + new SizeF(0, rtfD.Height));
        }
        // 連続線部品を作成する
		public C連続線部品 連続線部品を作成する(List<PointF> a格点,
                                            C連続線部品 o部品 = null) {
			return m_a部品.連続線部品を作成する(a格点, o部品);
        }
        public void 連続線作成を中断する() {
            // Does nothing unless a polyline is in progress; otherwise it clears both the flag and
            // the collected points.
            if (m_b連続線作成中) {
                m_b連続線作成中 = false;
                m_a連続線作成中.Clear();
            }
        }
        //-----------------------------------------------------
        // 物体の変更
        //-----------------------------------------------------
        public void カスタム部品を作成する(C部品 o部品, RectangleF rtf) {
            m_a部品.カスタム部品を作成する(o部品, rtf);
        }
        public void 移動する(Graphics grfx) {
            m_a部品.移動する(m_szf移動量);
            // After the move, every part flagged as fixed has its outline recomputed, whether or
            // not it was moved.
            var 固定部品コレクション = from x in m_a部品
                             where x.m_b固定部品か == true
                             select x;
            foreach (C部品 o部品 in 固定部品コレクション) {
                this.固定部品の外形を変更する(grfx, o部品);
            }
        }
        public void 選択部品をリサイズする(Graphics grfx) {
            // Does nothing when no single part is selected.
            if (m_o選択部品 != null) {
                m_o選択部品.リサイズする(m_szf移動量, m_iリサイズIdx);
                this.固定部品の外形を変更する(grfx, m_o選択部品);
            }
        }
        public void 選択部品を回転する(Graphics grfx) {
            // The rotation target is the current pointer position, rebuilt as start point plus
            // offset.
            PointF ptf回転開始位置 = m_ptf移動開始点 + this.m_szf移動量;
            if (m_o選択部品 != null) {
                m_o選択部品.回転する(ptf回転開始位置);
                this.固定部品の外形を変更する(grfx,  m_o選択部品);
            }
        }
        public void 固定部品の外形を変更する(Graphics grfx, C部品 o部品) {
            // Only fixed parts need their outline recomputed against the Graphics; other parts are
            // left as they are.
            if (o部品.m_b固定部品か) {
                o部品.固定部品の外形を変更する(grfx);
            }
        }
        //-----------------------------------------------------
        // 公開関数の実装
        //-----------------------------------------------------
        public virtual void 描画する(Graphics grfx) {
			// The sheet is drawn first so parts and previews paint over it. The flags are checked
			// in the order drag, resize, rotate, rubber band, so if several are set only the first
			// takes effect.
			this.下地を描画する(grfx);
			if( m_b部品ドラッグ中) {
				m_a部品.ドラッグ描画する(grfx, m_szf移動量);
			} else if( m_bリサイズ中) {
				m_a部品.リサイズ描画する( grfx, m_szf移動量, m_iリサイズIdx);
			} else if( m_b回転中) {
                PointF ptf回転開始位置 = m_ptf移動開始点 + this.m_szf移動量;
                m_a部品.回転描画する(grfx, ptf回転開始位置);
			} else if ( m_bラバーバンド中) {
                //------------------------------------------------------
                // ラバーバンドを鮮明に表示させるため、ラバーバンドの
                // 座標を物理座標に変換し、ピクセル単位で
                // 塗りつぶしていない多角形を描画することで表示する。
                //------------------------------------------------------
                this.部品を描画する(grfx);

                // The rectangle is built from the two corners as start, same-row end, end,
                // same-column start, so any drag direction gives a closed outline.
                PointF[] ptfs線分情報 = new PointF[] {
                    m_ptfラバーバンド始端,
                    new PointF(m_ptfラバーバンド終端.X, m_ptfラバーバンド始端.Y),
                    m_ptfラバーバンド終端,
                    new PointF(m_ptfラバーバンド始端.X, m_ptfラバーバンド終端.Y)
                };
                // Converted to device pixels in place, because the transform is reset to identity
                // below.
                C座標変換.LPtoDP(grfx, ptfs線分情報);

                // Saving the state confines the identity transform and pixel units to the dotted
                // rectangle. Restore brings back the logical mapping for anything drawn
                // afterwards.
                System.Drawing.Drawing2D.GraphicsState oState = grfx.Save();
                grfx.Transform = new Matrix();
                grfx.PageUnit = GraphicsUnit.Pixel;
                grfx.PageScale = 1f;
                using (Pen pen = new Pen(Color.Black)) {
                    pen.DashStyle = DashStyle.Dot;
                    grfx.DrawPolygon(pen, ptfs線分情報);
                }
                grfx.Restore(oState);
            } else {
				this.部品を描画する(grfx);
			}
		}
		public virtual void 印刷する(Graphics grfx) {
			// 印刷時はラバーバンド・トラッカーを描画せず、
			// 下地と部品のみを出力する。
			this.下地を描画する(grfx);
			this.部品を描画する(grfx);
        }
        //-----------------------------------------------------
        // 内部実装
        //-----------------------------------------------------
        public void 下地を描画する(Graphics grfx) {
			if (m_b下地を描画する) {
				// A zero-width pen draws a one-pixel border at any zoom.
				Pen pen = new Pen(Color.Black, 0F);
				SolidBrush brush = new SolidBrush(Color.White);
				GraphicsPath path = new GraphicsPath();
				path.StartFigure();
				// The sheet is filled and outlined as a polygon through its corners, so a rotated
				// sheet is drawn rotated.
				path.AddPolygon(m_a格点.ToArray());
				path.CloseFigure();
				grfx.FillPath(brush, path);
				grfx.DrawPath(pen, path);
				pen.Dispose();
				brush.Dispose();
				path.Dispose();
			}
		}
        public void 部品を描画する(Graphics grfx) {
            m_a部品.描画する(grfx);
        }
        public void ルーラーを作成する() {
            // Builds a 100-unit ruler at (10,10): a 100 by 10 frame plus 99 zero-width segments at
            // x = 11 to 109.
            float f原点位置X = 10;
            float f原点位置Y = 10;
            int i既存部品数 = m_a部品.Count;
            RectangleF rtf = new RectangleF(f原点位置X, f原点位置Y, 100, 10);
            m_a部品.部品を作成する(e部品種類.e矩形, rtf);
            for (int i = 1; i < 100; i++) {
                // Tick height is 5 at every tenth unit, 3 at every fifth and 2.5 otherwise; the
                // tenth check comes first, so i = 10 gives 5, i = 15 gives 3 and i = 7 gives 2.5.
                if (i % 10 == 0) {
                    rtf = new RectangleF(f原点位置X + i, f原点位置Y, 0, 5f);
                } else if (i % 5 == 0) {
                    rtf = new RectangleF(f原点位置X + i, f原点位置Y, 0, 3f);
                } else {
                    rtf = new RectangleF(f原点位置X + i, f原点位置Y, 0, 2.5f);
                }
                m_a部品.部品を作成する(e部品種類.e線分, rtf);
            }

            PointF ptf回転中心位置 = new PointF(f原点位置X, f原点位置Y);
            // The count taken before creation lets Skip pass over the earlier parts; the 100 ruler
            // parts turn by -5 degrees about the ruler's origin.
            foreach (C部品 x in m_a部品.Skip(i既存部品数)) {//作成したルーラーの部品だけを回転する
                x.回転する(ptf回転中心位置, -5);
            }
        }
    }
}
