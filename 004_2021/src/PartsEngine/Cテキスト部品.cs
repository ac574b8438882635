/*
 * A text part that delegates drawing, minimum-rectangle queries and vertical or horizontal layout
 * to its Cテキスト model. Setting a string resets the model from the part's grid points, builds one
 * text block with defaults for any omitted argument, appends it, and has the model lay the text
 * out. For fixed parts, the requested size is kept as a device size and converted with
 * C座標変換.DPtoLP. Changing a fixed part's font info repeats that conversion for every block and lays
 * the text out again.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

//------------------------------------
namespace PartsEngine
//------------------------------------
{
	/// <summary>
	/// テキスト部品２モデル
	/// </summary>
	public class Cテキスト部品 : C部品
	{
		public const float c_f既定フォントサイズ = 10.5f;

		public Cテキスト m_oテキスト	{ get; set; }

		public Cテキスト部品()
		{
			m_o部品種類 = e部品種類.eテキスト;
			m_oテキスト = new Cテキスト();
		}

		// 格点を設定する
		public override void 格点を設定する(List<PointF> a格点)
		{
			base.格点を設定する( a格点);
		}

		// 部品を描画する
		public override void 描画する(Graphics grfx, List<PointF> a格点 = null)
		{
			// The model draws first and the base class second, so the base output lands on top.
			m_oテキスト.描画する(grfx, m_a格点, a格点);

			base.描画する(grfx, a格点);
		}

		// 縦書きする
		public void 縦書きにする(Graphics grfx)
		{
			// The flag check keeps repeated calls from rotating the part another 90 degrees.
			if( m_oテキスト.m_b縦書き == false)
			{
				回転する(90);
				m_oテキスト.縦書きにする(grfx);
			}
		}

		// 横書きする
		public void 横書きにする(Graphics grfx)
		{
			if( m_oテキスト.m_b縦書き == true)
			{
				回転する(-90);
				m_oテキスト.横書きにする(grfx);
			}
		}

		// 文字列を設定する
		public virtual void	文字列を設定する(Graphics grfx,
			string str文字列,
			string strフォント名 = null,
			float? fフォントサイズ = null,
			FontStyle? eフォントスタイル = null,
			Color? o文字色 = null,
			E文字配置? o文字配置 = null)
		{
			// An omitted alignment falls back to e入力配置.
			m_oテキスト.m_o文字配置 = o文字配置 ?? E文字配置.e入力配置;

			// The model is reset before the new block is appended below.
			m_oテキスト.初期設定する( m_a格点);

			float fサイズ = 0;
			float fサイズD = 0;
			// For fixed parts, fサイズD keeps the requested device size, for example 10.5, and fサイズ
			// gets its logical conversion. Other parts use the size directly and leave fサイズD at 0.
			if( m_b固定部品か)
			{
				fサイズD = fフォントサイズ ?? c_f既定フォントサイズ;
				fサイズ = C座標変換.DPtoLP(grfx, fサイズD);
			}
			else
			{
				fサイズ = fフォントサイズ ?? c_f既定フォントサイズ;
			}

			Cテキストブロック block = new Cテキストブロック{ m_strブロック = str文字列,
				m_oMyフォント = new CMyフォント{ m_o文字色 = o文字色 ?? Color.Black,
					m_strフォント名 = strフォント名 ?? "ＭＳ Ｐゴシック",
					m_fフォントサイズ = fサイズ,
					m_fフォントサイズD = fサイズD,
					m_eフォントスタイル = eフォントスタイル ?? 0
				}
			};
			m_oテキスト.m_aテキストブロック.Add(block);

			m_oテキスト.テキストを設定する( grfx);
		}

		public override RectangleF 最小描画矩形を取得する(Graphics grfx)
		{
			return m_oテキスト.最小描画矩形を取得する( grfx);
		}

		// 固定部品のフォント情報を変更する
		public override void	固定部品のフォント情報を変更する(Graphics grfx)
		{
			// フォント情報を論理座標系に変換する
			foreach( var block in m_oテキスト.m_aテキストブロック)
			{
				float fサイズD = block.m_oMyフォント.m_fフォントサイズD;
				// Converting from the stored device size makes the logical size follow the current
				// grfx conversion.
				float fサイズ = C座標変換.DPtoLP( grfx, fサイズD);
				block.m_oMyフォント.m_fフォントサイズ = fサイズ;
			}

			// The model is reset and laid out again so the new sizes take effect.
			m_oテキスト.初期設定する( m_a格点);
			m_oテキスト.テキストを設定する( grfx);
		}
	}
}
