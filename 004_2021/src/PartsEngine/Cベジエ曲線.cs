/*
 * Draws a smooth curve through a list of points as a chain of cubic Bézier segments, one per
 * consecutive pair of points. Init stores each pair together with its preceding and following
 * neighbours. At draw time each four-point window is turned into start, end and two control
 * points. The public point properties are overwritten with each segment's values as it is drawn,
 * so afterwards they hold the last segment.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace PartsEngine {
    public class Cベジエ曲線 {
        public PointF m_ptf始点 { get; set; }
        public PointF m_ptf制御点1 { get; set; }
        public PointF m_ptf制御点2 { get; set; }
        public PointF m_ptf終点 { get; set; }
        public Color m_o線色 { get; set; }

        List<List<PointF>> m_a線分情報 = new List<List<PointF>>();
        public Cベジエ曲線() {
            m_ptf始点 = default(PointF);
            m_ptf制御点1 = default(PointF);
            m_ptf制御点2 = default(PointF);
            m_ptf終点 = default(PointF);
            m_o線色 = Color.Black;
       }
        public void Init(List<PointF> a格点) {
            if( a格点.Count > 1) {
                m_a線分情報.Clear();
                // The caller's list is changed in place: its first and last points are duplicated
                // so the end pairs have neighbours. For example A,B,C becomes A,A,B,C,C, giving
                // windows [A,A,B,C] and [A,B,C,C], which makes two segments. A list with fewer
                // than two points leaves the earlier segments untouched.
                a格点.Insert(0, a格点.First());
                a格点.Add(a格点.Last());
                //--------------------------------------------------------
                for (int i = 1; i < a格点.Count - 2; i++) {
                    List<PointF> a線分情報 = new List<PointF>();
                    // 線分情報は、計算が簡単になるように
                    // 座標情報の配列で４格点情報を持つ
                    a線分情報.Add(a格点[i - 1]);
                    a線分情報.Add(a格点[i]);
                    a線分情報.Add(a格点[i + 1]);
                    a線分情報.Add(a格点[i + 2]);
                    m_a線分情報.Add(a線分情報);
                }
            }
        }
        void InitDraw(List<PointF> o線分情報) {
            PointF ptf0 = o線分情報[0];     // 前の格点
            PointF ptf1 = o線分情報[1];     // 始点
            PointF ptf2 = o線分情報[2];     // 終点
            PointF ptf3 = o線分情報[3];     // 次の格点
            //--------------------------------------------------------
            this.m_ptf始点 = ptf1;
            this.m_ptf終点 = ptf2;
            // Each control point lies at 0.3 times the chord length from its endpoint.
            float f制御点までの長さ = new C辺(ptf1, ptf2).f長さ * 0.3f;
            
            C辺 辺1 = new C辺(ptf0, ptf2);
            float f辺1長さ = 辺1.f長さ;
            // When the previous point coincides with the end point this edge has zero length. It
            // is nudged by 0.1 so the division below has a nonzero divisor.
            if( C幾何計算.等しいか判定する(f辺1長さ, 0)) {
                辺1 = new C辺(ptf0, ptf2 + new SizeF(0.1f, 0.1f));
                f辺1長さ = 辺1.f長さ;
            }
            // Control point 1 is offset from the start along the previous-point-to-end edge,
            // scaled to unit length and then to the control distance.
            m_ptf制御点1 = new PointF(
                  m_ptf始点.X + f制御点までの長さ * 辺1.oサイズ.Width  / f辺1長さ,
                  m_ptf始点.Y + f制御点までの長さ * 辺1.oサイズ.Height / f辺1長さ);
            
            C辺 辺2 = new C辺(ptf3, ptf1);
            float f辺2長さ = 辺2.f長さ;
            if( C幾何計算.等しいか判定する(f辺2長さ, 0)) {
                辺2 = new C辺(ptf3, ptf1 + new SizeF(0.1f, 0.1f));
                f辺2長さ = 辺2.f長さ;
            }
            // Control point 2 is built the same way from the end, using the edge between the next
            // point and the start.
            m_ptf制御点2 = new PointF(
                  m_ptf終点.X + f制御点までの長さ * 辺2.oサイズ.Width  / f辺2長さ,
                  m_ptf終点.Y + f制御点までの長さ * 辺2.oサイズ.Height / f辺2長さ);
        }
        public void 描画する(Graphics grfx) {
            using (Pen penダッシュ = new Pen(m_o線色)) {
                foreach (List<PointF> o線分情報 in m_a線分情報) {
                    InitDraw(o線分情報);

                    grfx.DrawBezier(penダッシュ, m_ptf始点, m_ptf制御点1, m_ptf制御点2, m_ptf終点);
                }
            }
        }
    }
}
