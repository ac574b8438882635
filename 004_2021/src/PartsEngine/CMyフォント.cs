/*
 * Holds font settings (name, size, style, colour) with defaults, and builds a System.Drawing Font
 * from them with the size scaled by a factor. Building the font also recomputes the baseline ratio
 * as cell ascent over line spacing, so m_fベースライン比率 reflects the current settings only after
 * フォントを作成する has run; until then it keeps the constructor value 1.
 */
using System.Drawing;

//------------------------------------
namespace PartsEngine
//------------------------------------
{
	/// <summary>
	/// フォントクラス
	/// </summary>
	public class CMyフォント
	{
		public Font			m_oFont { get; set; }			// フォント
		public Color		m_o文字色 { get; set; }			// 文字色
		public string		m_strフォント名 { get; set; }	// フォント名
		public float		m_fフォントサイズ { get; set; }	// フォントサイズ
		/// <summary>
		/// Cテキスト部品 stores a fixed part's requested size here and later recomputes m_fフォントサイズ from
		/// it.
		/// </summary>
		public float		m_fフォントサイズD { get; set; }	// フォントサイズ
		public FontStyle	m_eフォントスタイル { get; set; }	// フォントスタイル
		public float		m_fベースライン比率 { get; set; }	// 矩形内のベースライン比率

		public CMyフォント()
		{
			m_o文字色 = Color.Black;
			m_strフォント名 = "ＭＳ Ｐゴシック";
			m_fフォントサイズ = 10.5f;
			m_fフォントサイズD = 10.5f;
			m_eフォントスタイル = FontStyle.Regular;
			m_fベースライン比率 = 1;
		}

		/// <summary>
		/// フォントを作成する
		/// </summary>
		public Font	フォントを作成する(float f倍率 = 1.0f)
		{
			// Only the em size is scaled: 10.5 with f倍率 2.0 gives a 21-point font.
			Font fo = new Font( m_strフォント名, m_fフォントサイズ * f倍率, m_eフォントスタイル);
			int iAイセント = fo.FontFamily.GetCellAscent( fo.Style);
			int iLライン幅 = fo.FontFamily.GetLineSpacing( fo.Style);
			// Multiplying by 1.0f forces float division, so with, say, ascent 1800 and spacing
			// 2400 the ratio is 0.75 rather than integer 0.
			m_fベースライン比率 = 1.0f * iAイセント / iLライン幅;
			return fo;
		}
	}
}
