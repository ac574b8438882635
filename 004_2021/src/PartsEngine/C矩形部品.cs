/*
 * Draws a rectangle part by tracing its stored or preview corner points as one closed polygon,
 * filling it and then outlining it with a zero-width pen. The points already carry any rotation,
 * so no matrix is needed. The base call afterwards draws the tracker when the part is selected and
 * no preview points were given.
 */
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace PartsEngine
{
    public class C矩形部品 : C部品
    {
        public C矩形部品()
        {
            m_o部品種類 = e部品種類.e矩形;
        }

        public override void 描画する( Graphics grfx, List<PointF> a格点 = null )
        {
            Pen oペン=new Pen( m_o線色, 0 );

            SolidBrush oブラシ = null;
            if( m_o背景色 != null )
            {
                oブラシ = new SolidBrush( m_o背景色 );
            }

            PointF[] aPtf;
            if (a格点 == null) { aPtf = m_a格点.ToArray(); }
            else { aPtf = a格点.ToArray(); }
            GraphicsPath path = new GraphicsPath();
            path.StartFigure();
            path.AddPolygon(aPtf);
            path.CloseFigure();

            if (oブラシ != null)
            {
                grfx.FillPath(oブラシ, path);
            }
            grfx.DrawPath(oペン, path);
            oペン.Dispose();
            if (oブラシ != null)
            {
                oブラシ.Dispose();
            }
            path.Dispose();

            base.描画する(grfx, a格点);
        }
    }
}
