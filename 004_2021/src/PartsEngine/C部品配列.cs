/*
 * A list of layout parts. It numbers each part it creates, hides parts rejected by the event's
 * handlers, and visits visible parts lowest layer first for drawing and from the top down for hit
 * tests. Selection is the m_b選択 flag on each part. Moving touches selected parts only, while
 * rotating touches every part.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace PartsEngine
{
	/// <summary>
	/// レイアウト上の部品の集まり。部品の作成・選択・移動・描画をまとめて行う
	/// </summary>
	public class C部品配列 : List<C部品>
	{
		/// <summary>false を返した部品は描画もヒットテストもしない</summary>
		public event Func<C部品, bool> 表示対象か確認する;

		private int m_i作成数 = 0;

		private bool 表示対象か(C部品 o部品)
		{
			// Each registered handler must return true. Invoking a multicast Func directly would
			// return only the last handler's result, hence GetInvocationList. With no handlers,
			// every part is shown.
			return 表示対象か確認する == null
				|| 表示対象か確認する.GetInvocationList().All(x => ((Func<C部品, bool>)x)(o部品));
		}

		/// <summary>表示する部品をレイヤー順(同じレイヤーは作成順)に返す</summary>
		private IEnumerable<C部品> 表示する部品()
		{
			// OrderBy is a stable sort, so parts in the same layer keep their list order, which is
			// the order they were added.
			return this.Where(表示対象か).OrderBy(x => x.m_iレイヤー).ToList();
		}

		/// <summary>
		/// 指定位置にある一番上の選択できる部品を返す。クリック時は選択中の部品を優先する
		/// </summary>
		public C部品 ヒットテストする(Graphics grfx, PointF ptf, Func<C部品, bool> 選択対象か確認する, bool bクリック)
		{
			var a該当部品 = 表示する部品().Reverse()
				.Where(x => 選択対象か確認する(x) && x.ヒットテストする(grfx, ptf)).ToList();
			// On a click, a selected part among the hits wins even if another hit lies above it.
			// Otherwise the topmost hit is returned, or null when nothing is hit.
			return (bクリック ? a該当部品.FirstOrDefault(x => x.m_b選択) : null) ?? a該当部品.FirstOrDefault();
		}

		public void 選択する(C部品 o部品)
		{
			o部品.m_b選択 = true;
		}

		public int 選択数を取得する()
		{
			return this.Count(x => x.m_b選択);
		}

		/// <summary>
		/// ラバーバンドの矩形に格点がすべて入る、選択できる部品を選択する
		/// </summary>
		public void ラバーバンドで部品を選択する(Graphics grfx, PointF ptf始端, PointF ptf終端, Func<C部品, bool> 選択対象か確認する)
		{
			// The corners are normalised, so dragging the band in any direction gives a
			// non-negative width and height.
			RectangleF rtfバンド = RectangleF.FromLTRB(
				Math.Min(ptf始端.X, ptf終端.X), Math.Min(ptf始端.Y, ptf終端.Y),
				Math.Max(ptf始端.X, ptf終端.X), Math.Max(ptf始端.Y, ptf終端.Y));
			foreach (C部品 o部品 in 表示する部品())
			{
				// RectangleF.Contains includes the left and top edges but not the right and bottom
				// ones, so a point lying exactly on the band's right edge is not inside. The band
				// only adds to the existing selection.
				if (選択対象か確認する(o部品) && o部品.m_a格点.All(rtfバンド.Contains))
				{
					選択する(o部品);
				}
			}
		}

		public void 選択解除する()
		{
			foreach (C部品 o部品 in this)
			{
				o部品.m_b選択 = false;
			}
		}

		public void 回転する(PointF ptf中心, float f回転角度)
		{
			foreach (C部品 o部品 in this)
			{
				o部品.回転する(ptf中心, f回転角度);
			}
		}

		/// <summary>
		/// 種類の部品を矩形に作成して追加する。線分は矩形の左上から右下へ引く
		/// </summary>
		public C部品 部品を作成する(e部品種類 o部品種類, RectangleF rtf)
		{
			// For example, a rectangle at (10,20) of size 30x40 gives a segment from (10,20) to
			// (40,60).
			List<PointF> a線分 = new List<PointF> { rtf.Location, rtf.Location + rtf.Size };
			switch (o部品種類)
			{
				case e部品種類.e線分:
					return 追加する(new C線分部品(), a線分);
				case e部品種類.e連続線:
					return 連続線部品を作成する(a線分);
				case e部品種類.e円:
					return 追加する(new C円部品(), 矩形の格点(rtf));
				case e部品種類.e楕円:
					return 追加する(new C楕円部品(), 矩形の格点(rtf));
				case e部品種類.eテキスト:
					return 追加する(new Cテキスト部品(), 矩形の格点(rtf));
				// Any other kind becomes a rectangle part.
				default:
					return 追加する(new C矩形部品(), 矩形の格点(rtf));
			}
		}

		public C連続線部品 連続線部品を作成する(List<PointF> a格点, C連続線部品 o部品 = null)
		{
			return (C連続線部品)追加する(o部品 ?? new C連続線部品(), a格点);
		}

		public void カスタム部品を作成する(C部品 o部品, RectangleF rtf)
		{
			追加する(o部品, 矩形の格点(rtf));
		}

		private C部品 追加する(C部品 o部品, List<PointF> a格点)
		{
			o部品.格点を設定する(a格点);
			// The pre-increment makes the first number 1. The counter only ever grows, so a number
			// is not handed out twice by this list.
			o部品.m_i部品番号 = ++m_i作成数;
			Add(o部品);
			return o部品;
		}

		private static List<PointF> 矩形の格点(RectangleF rtf)
		{
			// The corners are top-left, top-right, bottom-right, bottom-left, with Y growing
			// downward.
			return new List<PointF> {
				rtf.Location,
				rtf.Location + new SizeF(rtf.Width, 0),
				rtf.Location + rtf.Size,
				rtf.Location + new SizeF(0, rtf.Height)
			};
		}

		/// <summary>選択中の部品を移動する</summary>
		public void 移動する(SizeF szf移動量)
		{
			// Hidden but selected parts move too, since this loop does not apply the display
			// filter.
			foreach (C部品 o部品 in this.Where(x => x.m_b選択))
			{
				o部品.移動する(szf移動量);
			}
		}

		public void ドラッグ描画する(Graphics grfx, SizeF szf移動量)
		{
			foreach (C部品 o部品 in 表示する部品())
			{
				o部品.ドラッグ描画する(grfx, szf移動量);
			}
		}

		public void リサイズ描画する(Graphics grfx, SizeF szf移動量, int iリサイズIdx)
		{
			foreach (C部品 o部品 in 表示する部品())
			{
				o部品.リサイズ描画する(grfx, szf移動量, iリサイズIdx);
			}
		}

		public void 回転描画する(Graphics grfx, PointF ptfマウス位置)
		{
			foreach (C部品 o部品 in 表示する部品())
			{
				o部品.回転描画する(grfx, ptfマウス位置);
			}
		}

		public void 描画する(Graphics grfx)
		{
			foreach (C部品 o部品 in 表示する部品())
			{
				o部品.描画する(grfx);
			}
		}
	}
}
