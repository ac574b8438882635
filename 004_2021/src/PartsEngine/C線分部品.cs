/*
 * A line segment part defined by a start and an end grid point. It hands the tracker a rectangle
 * drawn around the segment as its outline, and draws one line before the base drawing.
 */
using System.Collections.Generic;
using System.Drawing;

namespace PartsEngine
{
	/// <summary>
	/// 線分部品（始点と終点の２格点）
	/// </summary>
	public class C線分部品 : C部品
	{
		public C線分部品()
		{
			m_o部品種類 = e部品種類.e線分;
		}

		/// <summary>
		/// トラッカーには２格点を線分として渡し、線分としてヒットテスト・描画させる（外形は線幅の四角形）
		/// </summary>
		public override void 部品外形を設定する(List<PointF> a格点, List<PointF> a線分 = null)
		{
			m_oトラッカー.m_f線幅L = m_f線幅;
			// The margin is 0, so the outline is exactly as wide as the line itself.
			base.部品外形を設定する(クリックし易い外周を作成する(a格点[0], a格点[1], m_f線幅, 0), a格点);
		}

		/// <summary>
		/// 線分を囲み、クリックし易い幅を持たせた四角形の４格点を返す
		/// </summary>
		public static List<PointF> クリックし易い外周を作成する(PointF ptf始点, PointF ptf終点, float f線幅L, float f線幅該当幅)
		{
			C幾何計算 o線分 = new C幾何計算(ptf始点, ptf終点);
			// This is half the line width plus the margin on each side. For example, width 4 and
			// margin 3 put every corner 5 away from the segment. The four corners go start, end,
			// end, start, so they form a closed loop.
			float f半幅 = f線幅L / 2 + f線幅該当幅;
			return new List<PointF> {
				o線分.垂線上の座標を求める(ptf始点, f半幅),
				o線分.垂線上の座標を求める(ptf終点, f半幅),
				o線分.垂線上の座標を求める(ptf終点, -f半幅),
				o線分.垂線上の座標を求める(ptf始点, -f半幅)
			};
		}

		public override void 描画する(Graphics grfx, List<PointF> a格点 = null)
		{
			List<PointF> a描画格点 = a格点 ?? m_a格点;
			// GDI+ draws a width-0 pen one device pixel wide at any zoom.
			using (Pen oペン = new Pen(m_o線色, 0) { DashStyle = m_o線種 })
			{
				grfx.DrawLine(oペン, a描画格点[0], a描画格点[1]);
			}

			base.描画する(grfx, a格点);
		}
	}
}
