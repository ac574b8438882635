/*
 * A polyline part whose grid points are joined in order. Its outline is the smallest rectangle
 * around the points. Single points can be hit-tested in device pixels. A point can be inserted at
 * the midpoint of two neighbours, or deleted as long as at least two remain. Each edit builds a
 * new list and hands it to 格点を設定する.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PartsEngine
{
	/// <summary>
	/// 連続線部品（格点を順につなぐ折れ線）
	/// </summary>
	public class C連続線部品 : C部品
	{
		/// <summary>格点ヒットとみなす、格点からの距離[ピクセル]</summary>
		private const float c_f格点ヒット幅D = 4f;

		/// <summary>選択された格点のインデックス。なければ -1</summary>
		public int m_i選択された格点インデックス { get; set; } = -1;

		public C連続線部品()
		{
			m_o部品種類 = e部品種類.e連続線;
		}

		/// <summary>
		/// トラッカーには格点を囲む最少矩形を渡す
		/// </summary>
		public override void 部品外形を設定する(List<PointF> a格点, List<PointF> a線分 = null)
		{
			base.部品外形を設定する(最少矩形を求める(a格点));
		}

		protected override void 選択を解除する()
		{
			m_i選択された格点インデックス = -1;
		}

		public override PointF 中心点を取得する()
		{
			var a最少矩形 = 最少矩形を求める();
			// The centre is the midpoint of corners 0 and 2 of the rectangle from 最少矩形を求める.
			return new PointF((a最少矩形[0].X + a最少矩形[2].X) / 2, (a最少矩形[0].Y + a最少矩形[2].Y) / 2);
		}

		/// <summary>
		/// 指定位置(論理座標)から数ピクセル以内にある格点を探す
		/// </summary>
		public bool 格点ヒットテストする(Graphics grfx, PointF ptf, out int iIndex)
		{
			PointF ptfD = C座標変換.LPtoDP(grfx, ptf);
			PointF[] a格点D = m_a格点.ToArray();
			C座標変換.LPtoDP(grfx, a格点D);
			// The query point and every grid point are both converted to device coordinates first,
			// so the 4-pixel tolerance stays the same at any zoom. FindIndex returns the lowest
			// matching index, so where points overlap the earlier one wins.
			iIndex = a格点D.ToList().FindIndex(x => new C辺(x, ptfD).f長さ <= c_f格点ヒット幅D);
			return iIndex != -1;
		}

		public bool 対象とする格点か確認する(int iIndex)
		{
			return 0 <= iIndex && iIndex < m_a格点.Count;
		}

		/// <summary>
		/// 隣り合う２格点の中点に格点を追加する
		/// </summary>
		public void 連続した２点の中間に格点を追加する(int iIndex1, int iIndex2)
		{
			PointF ptf1 = m_a格点[iIndex1];
			PointF ptf2 = m_a格点[iIndex2];
			var a格点 = m_a格点.ToList();
			// Inserting at the larger index puts the midpoint between the two. For example,
			// indices 2 and 3, in either order, give a new point at index 3, and the old point 3
			// moves to 4.
			a格点.Insert(System.Math.Max(iIndex1, iIndex2), new PointF((ptf1.X + ptf2.X) / 2, (ptf1.Y + ptf2.Y) / 2));
			格点を設定する(a格点);
		}

		public string 追加時エラーメッセージを取得する()
		{
			return "格点を追加するには、隣り合う２つの格点を選択してください。";
		}

		/// <summary>
		/// 連続線は２格点以上を保つ
		/// </summary>
		public bool 削除対象とする格点か確認する(int iIndex)
		{
			// With three or more points any index in range may go. With two points none may, so
			// the polyline keeps at least two.
			return m_a格点.Count > 2 && 対象とする格点か確認する(iIndex);
		}

		public void 削除メッセージを取得する(int iIndex, out string strキャプション, out string strメッセージ)
		{
			strキャプション = "格点の削除";
			strメッセージ = string.Format("{0}番目の格点を削除しますか？", iIndex + 1);
		}

		public void 格点を削除する(int iIndex)
		{
			var a格点 = m_a格点.ToList();
			a格点.RemoveAt(iIndex);
			格点を設定する(a格点);
			// Points after the removed one shift down by one, so the selection is cleared rather
			// than left pointing at a different point.
			m_i選択された格点インデックス = -1;
		}

		public override void 描画する(Graphics grfx, List<PointF> a格点 = null)
		{
			using (Pen oペン = new Pen(m_o線色, 0) { DashStyle = m_o線種 })
			{
				grfx.DrawLines(oペン, (a格点 ?? m_a格点).ToArray());
			}

			base.描画する(grfx, a格点);
		}
	}
}
