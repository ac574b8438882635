/*
 * Draws a circle part as a GDI+ ellipse path built from four corner points, taken from the
 * argument for a preview or otherwise from the stored points. AddEllipse only accepts an
 * axis-aligned rectangle, so a rotated part is first turned back about its centre, the ellipse is
 * built upright, and the finished path is rotated forward again. The base call then handles the
 * tracker.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Collections.Generic;

namespace PartsEngine
{
    public class C円部品 : C部品
    {
        public C円部品()
        {
            m_o部品種類 = e部品種類.e円;
        }

        public override void 描画する(Graphics grfx, List<PointF> a格点 = null )
        {
            Pen oペン = new Pen( m_o線色, 0 );

            SolidBrush oブラシ = null;
            if( m_o背景色 != null )
            {
                oブラシ = new SolidBrush( m_o背景色 );
            }

           PointF[] aPtf;
            if (a格点 == null) { aPtf = m_a格点.ToArray(); }
            else { aPtf = a格点.ToArray(); }

            // AddEllipseで追加する楕円は回転を行った時点でBoundingBoxが広がるため、初期位置で表示させる
           PointF ptf中心 = default( PointF );
            C幾何計算 oXYを求める = new C幾何計算(aPtf[ 0 ], aPtf[ 1 ]);
            float f回転角 = oXYを求める.方位角を計算する();
            bool b回転な = !C幾何計算.等しいか判定する( f回転角, 0 );
            if( b回転な )
            {
                ptf中心 = 中心点を取得する();  // m_aCoords回転変換前でないと中心を求めることができない
                C幾何計算.回転と移動を適用する( ptf中心, f回転角 * -1, ref aPtf );
            }

            // This assumes that, once upright, points 0, 1 and 2 are the top-left, top-right and
            // bottom-right corners: (0,0), (10,0) and (10,4) give a 10 by 4 rectangle at (0,0).
            SizeF szfXf64長編 = new SizeF(aPtf[ 1 ].X - aPtf[ 0 ].X, aPtf[ 2 ].Y - aPtf[ 1 ].Y);
            RectangleF oRf回転前矩形 = new RectangleF(aPtf[ 0 ], szfXf64長編);


            GraphicsPath path = new GraphicsPath();
            path.StartFigure();
            path.AddEllipse( oRf回転前矩形 );
            path.CloseFigure();

            if( b回転な )
            {
                Matrix o行列 = new Matrix();
                o行列.RotateAt( f回転角, ptf中心 );
                path.Transform( o行列 );
                o行列.Dispose();
            }

            if( oブラシ != null )
            {
                grfx.FillPath( oブラシ, path );
            }
            grfx.DrawPath( oペン, path );
            oペン.Dispose();
            if( oブラシ != null )
            {
                oブラシ.Dispose();
            }
            path.Dispose();

            base.描画する( grfx, a格点 );
        }
    }
}
