/*
 * Lays out one table cell as a text object plus padding and border-width values held in two sets,
 * where each L value is produced from its D partner by C座標変換.DPtoLP. A new string enters through
 * セルへ文字列を設定し外形を合わせる, which writes it into the first text block and calls フォントサイズを再設定する. That
 * method refreshes every L value and the font size, lays the text out, measures its minimum
 * drawing rectangle and sizes the text rectangle to match. m_f幅 and m_f高 then add the L paddings
 * to that rectangle, and セルのテキスト矩形を指定セルサイズから設定する runs the same sum backwards.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace PartsEngine
{
    public class Cセル
    {
        public int m_i行;
        public int m_i列;
        public float m_fパディングD { get; set; }
        public float m_fパディングL { get; set; }
        public float m_fパディング上D { get; set; }
        public float m_fパディング上L { get; set; }
        public float m_fパディング下D { get; set; }
        public float m_fパディング下L { get; set; }
        public float m_fパディング左D { get; set; }
        public float m_fパディング左L { get; set; }
        public float m_fパディング右D { get; set; }
        public float m_fパディング右L { get; set; }
        public float m_f線幅D { get; set; }
        public float m_f線幅L { get; set; }
        // パディングを含む幅
        public float m_f幅
        {
            get
            {
                // The general padding counts twice, once per edge: a text width of 50, m_fパディングL
                // of 3 and zero side padding give 50 + 0 + 6 + 0 = 56. Until フォントサイズを再設定する has
                // run, every L value is 0 and this is just the text width.
                return m_oテキスト.m_o矩形.Width + m_fパディング左L + m_fパディングL * 2 + m_fパディング右L;
            }
        }
        // パディングを含む高さ
        public float m_f高
        {
            get
            {
                return m_oテキスト.m_o矩形.Height + m_fパディング上L + m_fパディングL * 2 + m_fパディング下L;
            }
        }
        // セルの格点はテキスト矩形から決める必要があるため、プロパティとして
        public List<PointF> m_o矩形の格点
        {
            get
            {
                // A new list on every read, always anchored at (0, 0), so it carries the cell's
                // size but not its position.
                return new List<PointF>()
                {
                    new PointF( 0, 0 ),
                    new PointF( m_f幅, 0 ),
                    new PointF( m_f幅, m_f高 ),
                    new PointF( 0, m_f高 )
                };
            }
        }


        public Cテキスト m_oテキスト { get; set; }

        public Cセル()
        {
            m_fパディングD = 3.0f;
            m_fパディングL = 0.0f;
            m_fパディング上D = 0;
            m_fパディング上L = 0;
            m_fパディング下D = 0;
            m_fパディング下L = 0;
            m_fパディング左D = 0;
            m_fパディング左L = 0;
            m_fパディング右D = 0;
            m_fパディング右L = 0;
            m_f線幅D = 1.5f;
            m_f線幅L = 0.0f;
            m_oテキスト = new Cテキスト();
            m_oテキスト.m_b自動改行 = false;
        }

        public void セルへ文字列を設定し外形を合わせる(Graphics grfx, string strCell)
        {
            // テキストブロックは常に1つ
            var oテキストブロック = m_oテキスト.m_aテキストブロック.First();
            oテキストブロック.m_strブロック = strCell;
            フォントサイズを再設定する(grfx, oテキストブロック);
        }
        

        public void フォントサイズを再設定する(Graphics grfx, Cテキストブロック oテキストブロック)
        {
            // L values are recomputed here from their D values, so a changed D property takes
            // effect only on the next call.
            m_fパディングL = C座標変換.DPtoLP(grfx, m_fパディングD);
            m_fパディング上L = C座標変換.DPtoLP(grfx, m_fパディング上D);
            m_fパディング下L = C座標変換.DPtoLP(grfx, m_fパディング下D);
            m_fパディング左L = C座標変換.DPtoLP(grfx, m_fパディング左D);
            m_fパディング右L = C座標変換.DPtoLP(grfx, m_fパディング右D);
            m_f線幅L = C座標変換.DPtoLP(grfx, m_f線幅D);

            float fPt設定値 = oテキストブロック.m_oMyフォント.m_fフォントサイズD;
            float fLP設定値 = C座標変換.DPtoLP(grfx, fPt設定値);
            oテキストブロック.m_oMyフォント.m_fフォントサイズ = fLP設定値;
            // The text is laid out before measuring so that the minimum rectangle reflects the new
            // string and font size; the call below lays it out again once the rectangle has
            // changed.
            m_oテキスト.テキストを設定する(grfx);
            var rtf描画EmSquare = m_oテキスト.最小描画矩形を取得する(grfx);
            セルのテキスト矩形を指定テキストサイズに設定する(grfx, rtf描画EmSquare.Size);
        }

        public void セルのテキスト矩形を指定テキストサイズに設定する(Graphics grfx, SizeF szf指定テキストサイズ)
        {
            List<PointF> a格点 = new List<PointF>();

            a格点.Add(new PointF(0, 0));
            a格点.Add(new PointF(szf指定テキストサイズ.Width, 0));
            a格点.Add(new PointF(szf指定テキストサイズ.Width, szf指定テキストサイズ.Height));
            a格点.Add(new PointF(0, szf指定テキストサイズ.Height));

            m_oテキスト.初期設定する(a格点);
            m_oテキスト.テキストを設定する(grfx);
        }

        public void セルのテキスト矩形を指定セルサイズから設定する(Graphics grfx, SizeF szf指定セルサイズ)
        {
            // Example: a cell 60 wide with m_fパディングL of 3 and no side padding leaves 60 - 6 = 54
            // for the text width.
            SizeF szfパディング高さ = new SizeF(
                szf指定セルサイズ.Width - (m_fパディング左L + m_fパディングL * 2 + m_fパディング右L),
                szf指定セルサイズ.Height - (m_fパディング上L + m_fパディングL * 2 + m_fパディング下L));
            セルのテキスト矩形を指定テキストサイズに設定する(grfx, szfパディング高さ);
        }
    }
}
