/*
 * Keeps a selected part's outline as a polygon and a GraphicsPath, hit-tests points against it,
 * and draws it with small elliptical handles. A handle's position in the handle list tells callers
 * which corner, edge midpoint or rotation handle was grabbed. Each draw rebuilds the handle list
 * from the current outline. A segment part also rebuilds its outline as a widened shape around its
 * two endpoints on each draw or hit test. Handle sizes are fixed in device pixels and converted to
 * logical units through the Graphics, so they keep the same on-screen size at any zoom.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace PartsEngine {
    public class Cトラッカー {
		//-----------------------------------------------------------------
		//    データ項目
		//-----------------------------------------------------------------
		private System.Drawing.PointF[] m_ptfs部品座標;	// 部品の外形
		private System.Drawing.PointF[] m_ptfs線分座標;	// 線分部品の始点・終点

		/// <summary>
		/// Line width of a segment part in logical units, passed with the endpoints whenever the
		/// widened clickable outline is rebuilt.
		/// </summary>
		public float m_f線幅L;

		//-----------------------------------------------------------------
		//    公開関数
		//-----------------------------------------------------------------
		public void 部品外形を設定する(List<PointF> a格点, List<PointF> a線分 = null) {
			// The path is rebuilt here. The segment endpoints are copied only when a segment list
			// is given, and only its first two points are taken, so such a list needs at least
			// two.
			m_ptfs部品座標 = a格点.ToArray();
			this.部品パスを設定する(m_ptfs部品座標);

			if (a線分 != null) {
				this.m_ptfs線分座標 = new PointF[2];
				m_ptfs線分座標[0] = a線分[0];
				m_ptfs線分座標[1] = a線分[1];
			}
		}
        /// <summary>
        /// Replaces the outline points only; the GraphicsPath used for hit testing and drawing
        /// keeps its old shape until 部品パスを設定する is called.
        /// </summary>
        public void 部品座標の設定(PointF[] ptfs) {
            m_ptfs部品座標 = new PointF[ptfs.Length];
            for (int i = 0; i < ptfs.Length; i++) {
                m_ptfs部品座標[i] = ptfs[i];
            }
        }
		public void 部品パスを設定する(PointF[] ptfs) {
			path.Reset();
			path.StartFigure();
			path.AddPolygon(ptfs);
			path.CloseFigure();
		}
        /// <summary>
        /// For a four-corner outline the handle list holds corners at 0–3, edge midpoints at 4–7
        /// and the rotation box at 8, which this constant names.
        /// </summary>
        public const int m_def_i回転Idx = 8;
        public PointF 指定インデックスの座標を取得(int nIndex) {
            PointF ptf = new PointF(0, 0);
            // An index past the end yields (0,0) instead of throwing; a negative index is not
            // covered by this check.
            if (m_ptfs部品座標.Length > nIndex) {
                ptf = m_ptfs部品座標[nIndex];
            }
            return ptf;
        }
        public void リサイズボックスの設定(Graphics grfx, PointF[] ptfs) {
			m_aリサイズボックス.Clear();
			// 縦幅6ピクセルの矩形を作成
			SizeF szf縦横1 = new SizeF(6, 6);
			// Six device pixels converted to logical units, so corner handles stay the same size
			// on screen at any zoom.
			SizeF szfボックス = C座標変換.DPtoLP(grfx, szf縦横1);
			foreach (PointF p in ptfs) {
				RectangleF rtf = new RectangleF(p, szfボックス);
				// 矩形の中央を格点の位置に合わせる
				rtf.Offset(-szfボックス.Width / 2, -szfボックス.Height / 2);
				m_aリサイズボックス.Add(rtf);
			}

			// 線分部品の場合はここで処理終了(格点２つのみしか存在しないので
			// 回転用ボックスは作成不能のため
			if (ptfs.Length == 2) { return; }

			// 中点計算用
			SizeF szf縦横2 = new SizeF(4.5f, 4.5f);
			// Midpoint handles use 4.5 device pixels, smaller than the corner handles, so they
			// stay visually distinct.
			SizeF szfボックス2 = C座標変換.DPtoLP(grfx, szf縦横2);
			PointF ptf上, ptf左; ptf上 = ptf左 = default(PointF);
			for(int j = 0; j < ptfs.Length; j++) {
				PointF ptfL = ptfs[j];
				// The last edge wraps back to point 0, so a four-point outline yields four
				// midpoints, on edges 0-1, 1-2, 2-3 and 3-0.
				PointF ptfR = ptfs[j+1 == ptfs.Length ? 0 : j+1];
				PointF ptf中 = new PointF((ptfL.X + ptfR.X) / 2, (ptfL.Y + ptfR.Y) / 2);
				RectangleF rtf2 = new RectangleF(ptf中, szfボックス2);
				rtf2.Offset(-szfボックス2.Width / 2, -szfボックス2.Height / 2);
				m_aリサイズボックス.Add(rtf2);
				// The midpoints of edge 0 and edge 2 are kept for placing the rotation handle;
				// with fewer than three points edge 2 never occurs, and ptf左 keeps its default
				// value.
				if (j == 0) { ptf上 = ptf中; }
				if (j == 2) { ptf左 = ptf中; }
			}
			// 回転用の矩形を作成
			C幾何計算 クトル = new C幾何計算(ptf左, ptf上);
			SizeF szf回転 = new SizeF(15, 0);
			SizeF szf回転LP = C座標変換.DPtoLP(grfx, szf回転);
			PointF ptf回転 = クトル.格点2を伸ばした点を取得する(szf回転LP.Width);
			RectangleF rtf回転 = new RectangleF(ptf回転, szfボックス);
			rtf回転.Offset(-szfボックス.Width / 2, -szfボックス.Height / 2);
			m_aリサイズボックス.Add(rtf回転);
		}
        GraphicsPath path = new GraphicsPath();                     // 部品を構成する線の GraphicsPath
        /// <summary>
        /// Rebuilt by every call to リサイズボックスの設定; a segment part gets only its two endpoint boxes.
        /// </summary>
        List<RectangleF> m_aリサイズボックス = new List<RectangleF>();
		public bool ヒットテストする(PointF ptf, Pen oPen, Graphics grfx) {
			if( m_ptfs線分座標 != null) {
				// 線分部品の場合は、クリック判定をし易くするため、始点と終点を長方形状に移動する
				SizeF szf線幅1 = new SizeF(1, 1);
				SizeF szf幅1 = C座標変換.DPtoLP(grfx, szf線幅1);
				// Two device pixels in logical units are passed as extra width so thin segments
				// stay easy to hit. The outline and path are overwritten before the test below.
				float f線幅該当幅 = szf幅1.Width * 2;
				var pts = C線分部品.クリックし易い外周を作成する(m_ptfs線分座標[0], m_ptfs線分座標[1],
					  m_f線幅L, f線幅該当幅);
				m_ptfs部品座標 = pts.ToArray();
				this.部品パスを設定する(m_ptfs部品座標);
			}
			// Tests the point against the path's filled interior, so any click inside the outline
			// counts as a hit.
			return path.IsVisible(ptf, grfx);
        }
        public virtual void 描画する(Graphics grfx) {
			// 線幅を1ピクセルとして、マジックナンバーを一掃
			SizeF szf線幅1 = new SizeF(1, 1);
			// One device pixel in logical units, so the gray outline stays one pixel wide at any
			// zoom.
			SizeF szf幅1 = C座標変換.DPtoLP(grfx, szf線幅1);
			float f線幅 = szf幅1.Width;

			// 部品の外形を灰色で描画する
			Pen pen = new Pen(Color.Gray, f線幅);
			grfx.DrawPath(pen, path);
			pen.Dispose();
            // In GDI+ a zero-width pen draws a one-pixel line regardless of the transform; this
            // pen outlines every handle.
            pen = new Pen(Color.Blue, 0F);

            SolidBrush brush薄い青 = new SolidBrush(Color.LightSteelBlue);
            SolidBrush brush青 = new SolidBrush(Color.Blue);
            SolidBrush brush黄 = new SolidBrush(Color.Yellow);

			if( m_ptfs線分座標 != null) {
				// 線分部品の場合は、クリック判定をし易くするため、始点と終点を長方形状に移動する
				// この形状にするためには、原点中心で回転させて処理する必要があるため、回転前に線分部品専用の
				// 形状を作る。
				float f線幅該当幅 = f線幅 * 2;
				var pts = C線分部品.クリックし易い外周を作成する(m_ptfs線分座標[0], m_ptfs線分座標[1],
					  m_f線幅L, f線幅該当幅);
				m_ptfs部品座標 = pts.ToArray();
				this.部品パスを設定する(m_ptfs部品座標);
				// Handles go on the true endpoints, not on the widened outline built just above.
				this.リサイズボックスの設定(grfx, m_ptfs線分座標);
			} else {
				this.リサイズボックスの設定(grfx, m_ptfs部品座標);
			}

			foreach (RectangleF rtf in m_aリサイズボックス) {
				int iインデックス = m_aリサイズボックス.IndexOf(rtf);
				// Fill colour follows list position: 0–3 light steel blue, 4–7 blue, and 8 onward,
				// the rotation box, yellow.
				grfx.FillEllipse(iインデックス < 4 ? brush薄い青
					: iインデックス < 8 ? brush青 : brush黄, rtf);
				grfx.DrawEllipse(pen, rtf);
			}
			pen.Dispose();
			brush薄い青.Dispose();
			brush青.Dispose();
			brush黄.Dispose();
		}
		/// <summary>
		/// リサイズボックスが一つしか無い場合は、その一つの矩形を
		/// 複数のリサイズボックスが存在する場合は、それらを全て含む最少矩形を求める
		/// </summary>
		/// <returns>リサイズボックスが空の場合は長さ０の矩形を返す</returns>
		public Rectangle 最少矩形を求める() {
            Rectangle rt = new Rectangle(0,0,0,0);

            foreach (RectangleF rtf in this.m_aリサイズボックス) {
                // Coordinates are truncated to int, so fractional logical positions are cut toward
                // zero.
                Rectangle rtボックス = new Rectangle(new Point((int)rtf.X, (int)rtf.Y), rtf.Size.ToSize());
                // While the running rectangle is still empty it takes the box outright; a union
                // with (0,0,0,0) would stretch the result to the origin.
                rt = rt.IsEmpty ? rtボックス : Rectangle.Union(rtボックス, rt);
            }
            return rt;
		}
        public int リサイズボックスか判定する(PointF ptf) {
            // Returns the first matching index, so where boxes overlap an earlier corner box wins
            // over a midpoint or the rotation box.
            for (int i = 0; i < m_aリサイズボックス.Count; i++) {
                if (m_aリサイズボックス[i].Contains(ptf)) {
                    return i;
                }
            }
			return -1;
		}
        public void リサイズカーソルへ変更(int nIndex, ScrollableControl ctrl, bool b縦書き回転 ) {
            float f角度 = 0f;
            // Exactly two boxes means a segment part, and the cursor follows the direction from
            // its start to its end.
            if( m_aリサイズボックス.Count == 2) {
				// 線分部品の場合は「始点と終点」を結ぶ線が水平・垂直方向かで判断する
				C幾何計算 ベクトル = new C幾何計算(
					  m_aリサイズボックス[0].Location, m_aリサイズボックス[1].Location);
				f角度 = ベクトル.方位角を計算する();
            } else {
                // Indices 0 and 2 get 45 degrees and 1 and 3 get 100; any other index, such as a
                // midpoint or the rotation box, keeps 0.
                switch (nIndex) {
                    case 0: case 2:
                        f角度 = 45;
                        break;
                    case 1: case 3:
                        f角度 = 100;
                        break;
                }
            }
            // Vertical-text rotation adds 270, and one wrap brings the value back under 360. For
            // example, index 1 gives 100 + 270 = 370, which wraps to 10 and selects SizeNWSE.
            if( b縦書き回転) { f角度 += 270f; }
            if( f角度 > 360) {
                f角度 -= 360;
            }
            // Angles within 1 degree of 90 or 270 give a vertical cursor, and those near 0, 180 or
            // 360 a horizontal one. The rest pick a diagonal by quadrant, so 45 gives SizeNWSE and
            // 100 gives SizeNESW.
            if (Math.Abs(f角度 - 90) < 1 || Math.Abs(f角度 - 270) < 1) {
                ctrl.Cursor = Cursors.SizeNS;
            } else if (Math.Abs(f角度 - 180) < 1 || Math.Abs(f角度 - 360) < 1 || f角度 < 1) {
                ctrl.Cursor = Cursors.SizeWE;
            } else if ((0 < f角度 && f角度 < 90) || (180 < f角度 && f角度 < 270)) {
                ctrl.Cursor = Cursors.SizeNWSE;
            } else {
                ctrl.Cursor = Cursors.SizeNESW;
            }
        }
    }
}
