/*
 * Base class for drawable parts, each holding its outline as a corner-point list, a tracker that
 * receives the outline whenever points are set, a selection flag and drawing colours. Move, resize
 * and rotate each compute a new point list and commit it through 格点を設定する. The matching drag,
 * resize and rotate drawing methods compute the same list only for a selected part and pass it to
 * 描画する without storing it. The base 描画する draws only the tracker, and derived parts draw their
 * shape first and call it last.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PartsEngine
{
    public class C部品
    {
        public int m_i部品番号 { get; set; }    // パーツマネージャークラスでの生成順番。グループ内では変更しないこと
        public e部品種類 m_o部品種類 { get; set; }
        /// <summary>
        /// The list object is created once and kept; its contents are replaced in place by Clear
        /// and Add.
        /// </summary>
        public List<PointF> m_a格点 { get; private set; }
        protected Cトラッカー m_oトラッカー;
        protected float m_f線幅 { get; set; } //  Utilities2::GetPenWidthDIP()と同様の感覚で
        public Color m_o線色 { get; set; }
        public DashStyle m_o線種 { get; set; }
        public Color m_o背景色 { get; set; }
        public int m_iレイヤー { get; set; }
        private bool _b選択;

        /// <summary>
        /// Assigning false always runs 選択を解除する, including the assignment in this class's
        /// constructor, so an override of that hook runs before a derived constructor body.
        /// </summary>
        public bool m_b選択
        {
            get
            {
                return _b選択;
            }
            set
            {
                _b選択 = value;
                if (!_b選択)
                {
                    選択を解除する();
                }
            }
        }

        protected virtual void 選択を解除する()
        {
        }

        public List<PointF> m_a格点D { get; set; }
        /// <summary>
        /// True only while m_a格点D is non-empty, which 固定部品の外形を変更する brings about.
        /// </summary>
        public bool m_b固定部品か
        {
            get
            {
                return m_a格点D.Any();
            }
        }

        public C部品()
        {
            m_i部品番号 = 0;
            m_a格点 = new List<PointF>();
            m_b選択 = false;
            m_oトラッカー = new Cトラッカー();
            m_f線幅 = 0.1f;
            m_o線色 = Color.Black;
            m_o線種 = DashStyle.Solid;
            m_iレイヤー = 0;
            m_a格点D = new List<PointF>();
        }

        /// <summary>
        /// The argument must be a different list from m_a格点: Clear runs first, so passing m_a格点
        /// itself would leave it empty. The tracker receives the new outline afterwards.
        /// </summary>
        public virtual void 格点を設定する(List<PointF> a格点)
        {
            m_a格点.Clear();
            foreach (var fPt in a格点)
            {
                m_a格点.Add(fPt);
            }

            部品外形を設定する(m_a格点);
        }

        /// <summary>
        /// Corners go in the order location, +width, +size, +height, so (1,2,10,5) gives (1,2),
        /// (11,2), (11,7), (1,7). Unlike the list overload, this one does not pass the outline to
        /// the tracker.
        /// </summary>
        public void 格点を設定する(RectangleF rtf)
        {
            m_a格点.Clear();
            m_a格点.Add(rtf.Location);
            m_a格点.Add(rtf.Location + new SizeF(rtf.Width, 0));
            m_a格点.Add(rtf.Location + rtf.Size);
            m_a格点.Add(rtf.Location + new SizeF(0, rtf.Height));
        }

        /// <summary>
        /// Moves the part so that point 0 lands on the target: point 0 at (2,3) and a target of
        /// (5,5) give an offset of (3,2), which is applied to every point.
        /// </summary>
        public void 移動する(PointF ptf移動先)
        {
            SizeF szf移動量 = new SizeF(
                ptf移動先.X - m_a格点[0].X,
                ptf移動先.Y - m_a格点[0].Y
            );

            移動する(szf移動量);
        }

        public void 移動する(SizeF szf移動量)
        {
            var a格点新 = 移動した格点を取得する(szf移動量);
            格点を設定する(a格点新);
        }

        /// <summary>
        /// Works on a copy, so m_a格点 is unchanged; the result serves both a committed move and a
        /// drag preview.
        /// </summary>
        protected virtual List<PointF> 移動した格点を取得する(SizeF szf移動量)
        {
            PointF[] a格点 = m_a格点.ToArray();
            Matrix oMatrix = new Matrix();
            oMatrix.Translate(szf移動量.Width, szf移動量.Height);
            oMatrix.TransformPoints(a格点);
            oMatrix.Dispose();
            var a格点新 = new List<PointF>();
            foreach (PointF pt in a格点)
            {
                a格点新.Add(pt);
            }
            return a格点新;
        }

        public void リサイズする(SizeF szf移動量, int iリサイズIdx)
        {
            var a格点 = リサイズ格点を取得する(szf移動量, iリサイズIdx);
            格点を設定する(a格点);
        }

        public virtual void 部品外形を設定する(List<PointF> a格点, List<PointF> a線分 = null )
        {
            m_oトラッカー.部品外形を設定する(a格点, a線分);
        }

        public virtual void 固定部品の外形を変更する(Graphics grfx)
        {
            PointF[] aPtf = m_a格点.ToArray();
            C座標変換.LPtoDP(grfx, aPtf);
            m_a格点D = aPtf.ToList();
        }

        public virtual void 固定部品のフォント情報を変更する(Graphics grfx)
        {
        }

        public virtual bool ヒットテストする( Graphics grfx, PointF ptf)
        {
            using (Pen pen = ペンを作成する())
            {
                return m_oトラッカー.ヒットテストする(ptf, pen, grfx);
            }
        }

        public int トラッカーハンドル上か確認する(PointF ptf)
        {
            int iRetrun = m_oトラッカー.リサイズボックスか判定する(ptf);
            return iRetrun;
        }

        /// <summary>
        /// A miss clears the selection and therefore also calls 選択を解除する.
        /// </summary>
        public void 選択する(Graphics grfx, PointF ptfマウス位置)
        {
            m_b選択 = ヒットテストする(grfx, ptfマウス位置 );
        }

        public Pen ペンを作成する() { return new Pen( Color.Black, m_f線幅); }

        /// <summary>
        /// Midpoint of the diagonal from point 0 to point 2, so (0,0) and (10,4) give (5,2); at
        /// least three points are required.
        /// </summary>
        public virtual PointF 中心点を取得する()
        {
            // 回転作業で使われた点をすべて含んでおり、中心でもあるもの
            return new PointF(
                (m_a格点[0].X + m_a格点[2].X) / 2,
                (m_a格点[0].Y + m_a格点[2].Y) / 2
            );
        }

        // マウス位置固定モードが存在しない処理なので、現時点では使用していない
        public virtual void 回転する(PointF ptfマウス位置)
        {
            var a格点 = 回転した格点を取得する(ptfマウス位置);
            格点を設定する(a格点);
        }

        public virtual void 回転する(float f回転角度)
        {
            PointF ptf中心 = 中心点を取得する();
            回転する(ptf中心, f回転角度);
        }

        public void 回転する(PointF ptf中心, float f回転角度)
        {
            PointF[] a格点 = m_a格点.ToArray();

            C幾何計算.回転と移動を適用する(ptf中心, f回転角度, ref a格点);

            m_a格点.Clear();
            foreach (var pt in a格点)
            {
                m_a格点.Add(pt);
            }

            部品外形を設定する(m_a格点);
        }

        /// <summary>
        /// An unselected part is drawn with a null list, that is, at its stored points. A selected
        /// part gets the translated preview and a grey frame, and because that list is not null the
        /// base 描画する skips the tracker.
        /// </summary>
        public void ドラッグ描画する(Graphics grfx, SizeF szf移動量)
        {
            List<PointF> a格点 = null;
            if (m_b選択)
            {
                a格点 = 移動した格点を取得する(szf移動量);
                ドラッグ枠線を描画する(grfx, a格点);
            }
            描画する(grfx, a格点);
        }

        protected virtual void ドラッグ枠線を描画する(Graphics grfx, List<PointF> a格点)
        {
            ドラッグ枠線を描画するcore(grfx, a格点);
        }

        protected void ドラッグ枠線を描画するcore(Graphics grfx, List<PointF> a格点)
        {
            using (Pen oペン = new Pen(Color.Gray, 0.5f))
            {
                if (m_o部品種類 != e部品種類.e線分)
                {
                    grfx.DrawPolygon(oペン, a格点.ToArray());
                }
            }
        }

        /// <summary>
        /// Returning an empty rectangle here makes 最小描画矩形に部品を合わせる do nothing unless a derived part
        /// overrides this method.
        /// </summary>
        public virtual RectangleF 最小描画矩形を取得する( Graphics grfx ) { return new RectangleF(); }

        /// <summary>
        /// Rebuilds four axis-aligned points from point 0 and the measured size, so any rotation in
        /// the old points is dropped. The device copy is refreshed only when a Graphics is supplied
        /// and the part is already fixed.
        /// </summary>
        public void 最小描画矩形に部品を合わせる(Graphics grfx = null)
        {
            RectangleF rtf外形を合わせた矩形 = 最小描画矩形を取得する(grfx);
            if( !rtf外形を合わせた矩形.IsEmpty )
            {
                var ptfピボット = m_a格点[0];       // 格点の最初(左下)の点
                var a格点 = new List<PointF>();
                a格点.Add( ptfピボット );
                a格点.Add( ptfピボット + new SizeF( rtf外形を合わせた矩形.Width, 0 ) );
                a格点.Add( ptfピボット + rtf外形を合わせた矩形.Size );
                a格点.Add( ptfピボット + new SizeF( 0, rtf外形を合わせた矩形.Height ) );

                格点を設定する( a格点 );
                if( grfx != null && m_b固定部品か )
                {
                    固定部品の外形を変更する( grfx );
                }
            }
        }

        protected List<PointF> 最少矩形を求める()
        {
            return 最少矩形を求める(m_a格点);
       }

        /// <summary>
        /// Returns the axis-aligned bounding box as four corners starting at the minimum corner:
        /// (3,1), (0,4) and (2,2) give (0,1), (3,1), (3,4), (0,4). Min and Max throw on an empty
        /// list.
        /// </summary>
        protected List<PointF> 最少矩形を求める(List<PointF> a格点)
        {
            float fMinX = a格点.Min(x => x.X);
            float fMinY = a格点.Min(x => x.Y);
            float fMaxX = a格点.Max(x => x.X);
            float fMaxY = a格点.Max(x => x.Y);
            return new List<PointF>()
            {
                new PointF( fMinX, fMinY ),
                new PointF( fMaxX, fMinY ),
                new PointF( fMaxX, fMaxY ),
                new PointF( fMinX, fMaxY ),
            };
        }

        /// <summary>
        /// Handle indices of 4 and above select a parallel resize and are mapped back onto a
        /// corner: 4 becomes 1, 5 becomes 2, 6 becomes 3, and 7 or higher becomes 0.
        /// </summary>
        private List<PointF> リサイズ格点を取得する(SizeF szf移動量, int iリサイズIdx)
        {
            bool b並行リサイズ = false;
            if( iリサイズIdx >= 4 )
            {
                iリサイズIdx = iリサイズIdx - 3;
                if( iリサイズIdx > 3 )
                {
                    iリサイズIdx = 0;
                }
                b並行リサイズ = true;
            }

            return リサイズ格点を取得する(szf移動量, iリサイズIdx, b並行リサイズ);
        }

        private List<PointF> リサイズ格点を取得する(SizeF szf移動量, int iリサイズIdx, bool b並行リサイズ)
        {
            List<PointF > a格点 = new List<PointF>();

            // For e連続線 parts, every point scales about the bounding-box corner opposite the
            // handle: handle 0 pivots on corner 2, 1 on 3, 2 on 0 and 3 on 1.
            if (m_o部品種類 == e部品種類.e連続線)
            {
                var a最少矩形の格点 = 最少矩形を求める();
                var fWidth = a最少矩形の格点[1].X - a最少矩形の格点[0].X;
                var fHeight = a最少矩形の格点[2].Y - a最少矩形の格点[1].Y;
                var iピボットIdx = iリサイズIdx + 2 > 3 ? iリサイズIdx - 2 : iリサイズIdx + 2;
                var fPivotX = a最少矩形の格点[iピボットIdx];

                // それぞれWidthの値だけを正負に保存し、ピボットの位置により変更する
                var fDragWidth = szf移動量.Width;
                var fDragHeight = szf移動量.Height;

                // Drag components are negated on the sides where the handle sits at the minimum,
                // so dragging outward grows the box. With the handle at corner 0 (pivot 2), a drag
                // of -5 in X on a width of 10 becomes +5, giving a scale of 1.5.
                switch (iピボットIdx)
                {
                    case 1:
                        fDragWidth *= -1;
                        break;
                    case 2:
                        fDragWidth *= -1;
                        fDragHeight *= -1;
                        break;
                    case 3:
                        fDragHeight *= -1;
                        break;
                    default:
                        break;
                }

                // 回転情報からリサイズ処理に変更
                // 幅か高さが0の向きは拡縮できないのでそのままにする
                var fRateX = fWidth == 0 ? 1 : (fWidth + fDragWidth) / fWidth;
                var fRateY = fHeight == 0 ? 1 : (fHeight + fDragHeight) / fHeight;

                foreach ( var fPt in m_a格点)
                {
                    var fOffsetPointX = fPt.X - fPivotX.X;
                    var fOffsetY = fPt.Y - fPivotX.Y;

                    var fResultPointX = fOffsetPointX * fRateX;
                    var fResultPointY = fOffsetY * fRateY;

                    var ptf移動後 = new PointF(fPivotX.X + fResultPointX, fPivotX.Y + fResultPointY);

                    // In a parallel resize, an even pivot keeps each point's Y so only X scales,
                    // and an odd pivot keeps X.
                    if (b並行リサイズ)
                    {
                        if (iピボットIdx % 2 == 0)
                        {
                            ptf移動後.Y = fPt.Y;
                        }
                        else
                        {
                            ptf移動後.X = fPt.X;
                        }
                    }

                    a格点.Add(ptf移動後);
                }
            }
            else if (m_a格点.Count() == 2)
            {
                foreach (var ptf in m_a格点)
                {
                    a格点.Add(ptf);
                }

                a格点[iリサイズIdx] += szf移動量;
            }
            else if (m_a格点.Count() > iリサイズIdx && m_a格点.Count() == 4)
            {
                // Neighbours and the opposite corner are found with wrap-around; for example,
                // handle 0 has anchor 3, vertical neighbour 1 and pivot 2.
                int iアンカーポイント = iリサイズIdx - 1 < 0 ? 3 : iリサイズIdx - 1;
                int i縦リサイズ点 = iリサイズIdx + 1 > 3 ? 0 : iリサイズIdx + 1;
                int iピボット座標 = iリサイズIdx + 2 > 3 ? iリサイズIdx - 2 : iリサイズIdx + 2;
                PointF pt修正対象点 = m_a格点[iリサイズIdx];
                PointF pt修正後 = pt修正対象点 + szf移動量;
                PointF pt横修正対象点 = m_a格点[iアンカーポイント];
                PointF pt縦修正対象点 = m_a格点[i縦リサイズ点];
                PointF ptピボット = m_a格点[iピボット座標];

                C幾何計算 o縦修正対象点から修正対象点 = new C幾何計算( pt縦修正対象点, pt修正対象点 );
                var f方位角 = o縦修正対象点から修正対象点.方位角を計算する();

                PointF[] aPt修正後 = { pt修正後 };
                // これを実施した後の位置が、修正点になるため格点を設定
                Matrix o一時行列 = new Matrix();
                // The dragged position is turned about the handle by the negative azimuth of the
                // edge running from the vertical neighbour to the handle, and the resulting
                // offset's Width and Height drive the changes below.
                o一時行列.RotateAt(-f方位角, pt修正対象点);
                o一時行列.TransformPoints(aPt修正後);
                o一時行列.Dispose();

                SizeF szf修正後の移動量 = new SizeF(aPt修正後[0].X - pt修正対象点.X, aPt修正後[0].Y - pt修正対象点.Y);

                foreach (PointF ptf in m_a格点)
                {
                    a格点.Add(ptf);
                }

                C幾何計算 o比例計算 = new C幾何計算( ptピボット, pt横修正対象点 );
                a格点[iアンカーポイント] = o比例計算.格点2を伸ばした点を取得する(szf修正後の移動量.Width);

                // A parallel resize moves the handle along the vertical-neighbour-to-handle pair
                // by the Width component and leaves the vertical neighbour in place; otherwise the
                // vertical neighbour takes the Height component and the handle goes to the raw
                // dragged position.
                if (b並行リサイズ)
                {
                    a格点[iリサイズIdx] = o縦修正対象点から修正対象点.格点2を伸ばした点を取得する(szf修正後の移動量.Width);
                }
                else
                {
                    o比例計算 = new C幾何計算(ptピボット, pt縦修正対象点 );
                    a格点[i縦リサイズ点] = o比例計算.格点2を伸ばした点を取得する(szf修正後の移動量.Height);
                    a格点[iリサイズIdx] = pt修正後;
                }
            }
            else
            {
                // Any other point count, or an index outside the list, returns the points
                // unchanged.
                foreach (var pt in m_a格点)
                {
                    a格点.Add(pt);
                }
            }
            return a格点;
        }

        public void リサイズ描画する(Graphics grfx, SizeF szf移動量, int iリサイズIdx)
        {
            List<PointF> a格点 = null;
            if (m_b選択)
            {
                a格点 = リサイズ格点を取得する(szf移動量, iリサイズIdx);
                ドラッグ枠線を描画する(grfx, a格点);
            }
            描画する(grfx, a格点);
        }

        // マウス位置固定モードが存在しない処理なので、現時点では使用していない
        private List<PointF > 回転した格点を取得する(PointF ptfマウス位置)
        {
            PointF ptf中心 = 中心点を取得する();

            C幾何計算 oマウスから中心へ = new C幾何計算( ptf中心, ptfマウス位置 );
            // Subtracting the current top-edge azimuth afterwards turns the absolute target into a
            // rotation relative to the part's present angle.
            var fマウスの方位角 = oマウスから中心へ.方位角を計算する() - 270;

            C幾何計算 o回転より上辺 = new C幾何計算( m_a格点[0], m_a格点[1] );
            float f回転より上辺の方位角 = o回転より上辺.方位角を計算する();

            float f回転したい角度 = fマウスの方位角 - f回転より上辺の方位角;

            PointF[] a格点 = m_a格点.ToArray();
            C幾何計算.回転と移動を適用する(ptf中心, f回転したい角度, ref a格点);

            List<PointF> a格点新 = new List<PointF>();
            foreach (var pt in a格点)
            {
                a格点新.Add(pt);
            }

            return a格点新;
        }

        /// <summary>
        /// Unlike drag and resize, the rotation preview draws no grey frame.
        /// </summary>
        public virtual void 回転描画する(Graphics grfx, PointF ptfマウス位置)
        {
            List<PointF> a格点 = null;
            if (m_b選択)
            {
                a格点 = 回転した格点を取得する(ptfマウス位置);
            }

            描画する(grfx, a格点);
        }

        public virtual void 描画する(Graphics grfx, List<PointF> a格点 = null )
        {
            // The tracker is drawn only at the stored position; during a preview the list is
            // non-null and the tracker is skipped.
            if (m_b選択 && a格点 == null)
            {
                m_oトラッカー.描画する(grfx);
            }
        }
    }
}
