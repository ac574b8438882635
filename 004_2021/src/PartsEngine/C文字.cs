/*
 * A single laid-out character with its rectangle, text, font and line indexes (-1 until assigned),
 * and a baseline segment. ベースラインを設定する places the baseline at rectangle points 0 and 1 shifted down
 * by the given height. 描画する draws the text at point 0, and 枠線を描画する outlines the rectangle and the
 * baseline.
 */
using System.Drawing;

//------------------------------------
namespace PartsEngine
//------------------------------------
{
	/// <summary>
	/// 一文字
	/// </summary>
	public class C文字
	{
		public C矩形		m_o矩形				{ get; set; }	// 文字の矩形領域
		public string		m_str文字			{ get; set; }	// 文字
		public int			m_iフォントIdx		{ get; set; }	// フォントインデックス
		public int			m_i行Idx			{ get; set; }	// 行インデックス

		public float		m_fベースライン高さ	{ get; set; }	// ベースラインの高さ
		public C線分		m_oベースライン		{ get; set; }	// ベースライン

		/// <summary>
		/// Both the ASCII space and the full-width space count as blank.
		/// </summary>
		public bool		Is空白文字 { get { return (m_str文字 == " " || m_str文字 == "　"); } }


		//-----------

		public C文字()
		{
			m_o矩形 = new C矩形();
			m_str文字 = "";
			m_iフォントIdx = -1;
			m_i行Idx = -1;
			m_fベースライン高さ = 0;
			// A unit horizontal segment until ベースラインを設定する replaces its points.
			m_oベースライン = new C線分( new PointF( 0,0), new PointF(1,0));
		}

		/// <summary>
		/// ベースラインを設定する
		/// </summary>
		/// <param name="fベースライン高さ">矩形内のベースラインの相対的高さ</param>
		public void	ベースラインを設定する(float fベースライン高さ)
		{
			m_fベースライン高さ = fベースライン高さ;
			// Example: points (10,20) and (30,20) with height 15 give a baseline from (10,35) to
			// (30,35).
			m_oベースライン.格点を設定する( new PointF[]{	m_o矩形[0] + new SizeF(0, m_fベースライン高さ),
															m_o矩形[1] + new SizeF(0, m_fベースライン高さ)
				});
		}

		/// <summary>
		///  1文字を描画する
		/// </summary>
		public void 描画する(Graphics grfx, SolidBrush oブラシ, Font oフォント)
		{
			// 文字を描く
			grfx.DrawString( m_str文字, oフォント, oブラシ, m_o矩形[0]);

		}


		/// <summary>
		/// 枠線を描く
		/// </summary>
		public void	枠線を描画する(Graphics grfx, bool b圧縮)
		{
			// 矩形				水色または青色
			// ベースライン		赤色
			PointF[] a矩形 = m_o矩形.ToArray();
			PointF[] aベースライン = m_oベースライン.ToArray();
			// Cyan when b圧縮 is true, otherwise blue.
			Color 色矩形 = (b圧縮) ? Color.Cyan : Color.Blue;

			// A zero-width pen draws one pixel wide under any transform.
			Pen pen = new Pen( 色矩形, 0);
			grfx.DrawPolygon( pen, a矩形);
			pen.Dispose();

			pen = new Pen( Color.Red, 0);
			// A two-point polygon draws the segment, closing back on itself.
			grfx.DrawPolygon( pen, aベースライン);
			pen.Dispose();
		}
	}
}
