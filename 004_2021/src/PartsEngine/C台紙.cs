/*
 * Turns a double-buffered panel into a zoomable, scrollable drawing sheet for the layout object
 * m_oレイアウト. It also routes the panel's mouse input into selecting, dragging, resizing, rotating,
 * rubber-band selecting and polyline editing of parts. Every handler first calls デバイスコンテキストを準備する,
 * which sets a page scale from the display rate and a transform built from the Y direction, the
 * panel size and m_ptスクロール位置. This lets device points and layout (world) points be converted
 * through C座標変換 in both directions. Zooming and scrolling only change m_f表示率 or m_ptスクロール位置,
 * re-pin fixed parts, and invalidate the panel so the paint handler redraws. The same drawing path
 * can also be recorded into EMF metafiles, which are then cropped to the visible area or to one
 * part.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace PartsEngine
{
    public class C台紙
    {
        #region MouseEventArgs

        /// <summary>
        /// Mouse event data whose Location holds world coordinates: OnMouseMove fills it from the
        /// pointer position converted with the prepared Graphics, not from the panel's pixel
        /// coordinates.
        /// </summary>
        public class 台紙上のMouseEventArgs : EventArgs
        {
            public 台紙上のMouseEventArgs(MouseButtons mouseButtons, int clicks, float x, float y, int delta)
            {
                Button = mouseButtons;
                Clicks = clicks;
                Location = new PointF(x, y);
                Delta = delta;
            }

            public MouseButtons Button { get; set; }
            public int Clicks { get; set; }
            public float X { get { return Location.X; } }
            public float Y { get { return Location.Y; } }
            public PointF Location { get; set; }
            public int Delta { get; set; }
        }

        #endregion

        #region fields
        //固定値のため実行中には操作しない。結果印刷用の比率を使用
        public const float f想定レイアウトW = 80000f;//単位：TP
        public const float f想定レイアウトH = 60000f;//上と同じ
        public const float f補正率 = 1.0f;//移植前検証アプリで使用していた補正率にあわせるための変数
        /// <summary>
        /// Multiplied by m_f表示率 to give Graphics.PageScale. At rate 1.0 the scale is 0.01 pixel per
        /// unit, so the assumed 80000 x 60000 layout spans 800 x 600 pixels.
        /// </summary>
        public const float f表示補正率 = 0.01F;

        /// <summary>
        /// Raised only for the duration of 印刷する, so code reached from the layout's print call can
        /// tell printing from on-screen drawing.
        /// </summary>
        public bool m_b印刷中 { get; set; }
        public RectangleF m_rtf印刷可能矩形 { get; set; }
        public Cレイアウト m_oレイアウト { get; set; }
        /// <summary>
        /// Reads a static, so it is shared by every instance and reflects whichever instance last
        /// ran 変換行列をリセットする: 1 when Y grows downward, -1 when it grows upward.
        /// </summary>
        public static int m_iY方向 { get { return m_iY方向core; } }

        protected CPanelダブルバッファ m_pnl台紙 = null;
        protected float m_f表示率 = 1.0f;

        //表示方向 国内の部品配置アプリでは下向きが正
        protected bool m_bY方向は下向きを正とする = true;

        /// <summary>
        /// Visible client area in pixels, starting at 0,0 and already excluding visible owned
        /// scroll bars.
        /// </summary>
        public RectangleF m_rtfデバイス表示領域矩形
        {
            get { return new RectangleF(0, 0, m_i台紙幅, m_i台紙高); }
        }
        /// <summary>
        /// The same client rectangle expressed in layout coordinates: a Graphics is fully prepared
        /// (scale, flip, origin, scroll) before converting, so the result moves with zoom and
        /// scroll.
        /// </summary>
        public RectangleF m_rtf表示領域矩形
        {
            get
            {
                RectangleF rtf = new Rectangle(0, 0, m_i台紙幅, m_i台紙高);
                using (Graphics grfx = m_pnl台紙.CreateGraphics())
                {
                    デバイスコンテキストを準備する(grfx);
                    rtf = C座標変換.DPtoLP(grfx, rtf);
                }
                return rtf;
            }
        }
        /// <summary>
        /// Pixels per one layout unit at the current zoom, obtained by converting the length 1
        /// through the prepared Graphics. At rate 1.0 with the 0.01 correction this is 0.01.
        /// </summary>
        public float m_fワールドデバイス比率
        {
            get
            {
                float fRatio = 1;
                using (Graphics grfx = m_pnl台紙.CreateGraphics())
                {
                    デバイスコンテキストを準備する(grfx);
                    fRatio = C座標変換.LPtoDP(grfx, 1);
                }
                return fRatio;
            }
        }
        //	offset to the 原点座標
        private Size m_szレイアウトD = new Size();

        //	front system parameter 基礎パラメータ
        public Color m_c台紙色 = Color.AliceBlue;

        //	scroll parameters ここから
        private Button m_btn拡大 = null;
        private Button m_btn縮小 = null;
        public HScrollBar m_scrl横 = null;
        public VScrollBar m_scrl縦 = null;
        /// <summary>
        /// Current scroll offset in pixels. Every scroll path clamps it to the bars' Minimum and
        /// Maximum and copies it to the bars' Value, and the transform subtracts it.
        /// </summary>
        protected Point m_ptスクロール位置 = new Point();//	[Device]
        //	scroll pararmerters ここまで
        //	ズーム倍率あたりのスクロールバー表示位置の一時点
        protected PointF m_ptf拡幅中心点L = new PointF();//	[Logical]

        //	matrix parameters
        protected Matrix m_o変換行列 = new Matrix();

        protected int m_iX方向原点移動量 = 0;
        protected int m_iY方向原点移動量 = 0;

        public PropertyGrid m_pg選択部品 { get; set; }

        //	用紙ドラッグ
        private Point m_pt用紙ドラッグ開始位置D = new Point();//	[Device]
        /// <summary>
        /// Scroll offset captured when a sheet drag begins; moves are computed from this snapshot
        /// plus the total pointer travel, so rounding errors do not build up.
        /// </summary>
        private Point m_pt用紙ドラッグ開始時のスクロール位置D = new Point();//	[Device]
        #endregion

        #region property
        private Cursor m_oHoverCursor = null;
        private Cursor m_oSizeAllCursor = null;

        /// <summary>
        /// Drawable width: panel width minus the vertical bar width when the panel owns its bars
        /// and that bar is visible, never below 0. For example, a 620 wide panel with a 17 wide bar
        /// gives 603.
        /// </summary>
        protected int m_i台紙幅
        {
            get
            {

                int iVaw = m_pnl台紙.Width;
                if (m_pnl台紙.m_bスクロールバーを所有)
                {
                    if (m_scrl縦 != null && m_scrl縦.Visible)
                        //	VSBar exists VSBarが存在するで
                        iVaw -= m_scrl縦.Width;
                }
                return Math.Max(0, iVaw);
            }
        }
        /// <summary>
        /// Drawable height, reduced by the horizontal bar's height under the same conditions as the
        /// width and clamped at 0.
        /// </summary>
        protected int m_i台紙高
        {
            get
            {
                int iVah = m_pnl台紙.Height;
                if (m_pnl台紙.m_bスクロールバーを所有)
                {
                    if (m_scrl横 != null && m_scrl横.Visible)
                        // HSBar exists HSBarが存在するで
                        iVah -= m_scrl横.Height;
                }
                return Math.Max(0, iVah);
            }
        }
        #endregion

        #region member function
        /// <summary>
        /// Wiring order matters: the layout is created first so its visibility check can be hooked,
        /// then panel events are attached, then scroll bars are obtained, and the sheet size is set
        /// last because it reads the bars and the drawable size.
        /// </summary>
        public C台紙(CPanelダブルバッファ oPnl,
            Button btn拡大, Button btn縮小,
            bool bスクロールバー表示,
            HScrollBar scrl横, VScrollBar scrl縦)
        {
            m_b印刷中 = false;
            m_oレイアウト = new Cレイアウト();
            // Lets the layout ask this sheet, through the overridable 表示対象か確認する, whether each part
            // should be drawn.
            m_oレイアウト.m_a部品.表示対象か確認する += 表示対象か確認する;

            m_c連続線作成中カラー = Color.Red;
            m_pg選択部品 = null;
            m_pnl台紙 = oPnl;
            m_ptスクロール位置 = new Point();
            // Scrolling is done only through m_ptスクロール位置 and the transform, so the panel's own
            // auto-scroll must stay off or the two offsets would add up.
            m_pnl台紙.AutoScroll = false;//自動スクロールは未使用


            m_pnl台紙.MouseWheel += new MouseEventHandler(パネルマウスホイールハンドラ);
            m_pnl台紙.MouseDown += new MouseEventHandler(OnMouseDown);
            m_pnl台紙.MouseMove += new MouseEventHandler(OnMouseMove);
            m_pnl台紙.MouseUp += new MouseEventHandler(OnMouseUp);
            m_pnl台紙.MouseDoubleClick += new MouseEventHandler(OnMouseDoubleClick);
            m_pnl台紙.Paint += new PaintEventHandler(パネルペイントハンドラ);
            m_pnl台紙.SizeChanged += new EventHandler(パネルリサイズハンドラ);

            if (btn拡大 != null)
            {
                m_btn拡大 = btn拡大;
                m_btn拡大.Click += new EventHandler(btn拡大_Click);
            }
            if (btn縮小 != null)
            {
                m_btn縮小 = btn縮小;
                m_btn縮小.Click += new EventHandler(btn縮小_Click);
            }
            // With no bars supplied the panel builds its own; otherwise the supplied pair is
            // handed to it. Either way the bars are then read back from the panel.
            if (scrl横 == null && scrl縦 == null)
            {
                m_pnl台紙.スクロールバーを作成する();
            }
            else
            {
                m_pnl台紙.スクロールバーを設定する(scrl横, scrl縦);
            }
            m_scrl横 = m_pnl台紙.m_scrl横;
            m_scrl横.Scroll += new ScrollEventHandler(パネルスクロールハンドラ);

            m_scrl縦 = m_pnl台紙.m_scrl縦;
            m_scrl縦.Scroll += new ScrollEventHandler(パネルスクロールハンドラ);

            if (m_scrl横 != null)
                m_scrl横.Visible = bスクロールバー表示;
            if (m_scrl縦 != null)
                m_scrl縦.Visible = bスクロールバー表示;

            // Hover and sheet-drag cursors are loaded from resources embedded in this assembly
            // under the names given.
            Assembly assem = System.Reflection.Assembly.GetExecutingAssembly();
            m_oHoverCursor = new Cursor(assem.GetManifestResourceStream("PartsEngine.Resources.hover.cur"));
            m_oSizeAllCursor = new Cursor(assem.GetManifestResourceStream("PartsEngine.Resources.sizeall.cur"));

            // Sets the initial scroll ranges from the layout's drawing rectangle at the starting
            // rate of 1.0.
            台紙サイズを設定する(m_oレイアウト.描画用矩形を取得する());
        }

        /// <summary>
        /// Pixel units plus a scale of rate times 0.01 mean zoom is applied only through PageScale;
        /// the transform never carries scale.
        /// </summary>
        private void デバイスコンテキストのページ設定を行なう(Graphics grfx)
        {
            grfx.PageUnit = GraphicsUnit.Pixel;
            grfx.PageScale = m_f表示率 * f表示補正率;
        }
        /// <summary>
        /// Converts the layout size to pixels at the current zoom and derives the scroll ranges.
        /// Example: an 800 x 600 pixel layout on a 600 x 400 panel gives LargeChange 600 and 400,
        /// horizontal Maximum 800 + 1200 = 2000, vertical Maximum 600 + 400 = 1000 and vertical
        /// Minimum -600.
        /// </summary>
        public void 台紙サイズを設定する(RectangleF rtfレイアウトL)
        {
            using (Graphics grfx = m_pnl台紙.CreateGraphics())
            {
                デバイスコンテキストのページ設定を行なう(grfx);
                PointF pt = C座標変換.LPtoDP(grfx,
                    new PointF(rtfレイアウトL.Width, rtfレイアウトL.Height));
                // Truncated to whole pixels, so fractional layout sizes lose up to one pixel.
                m_szレイアウトD = new Size((int)pt.X, (int)pt.Y);//ページ原点からレイアウト幅へ

                if (m_scrl横 != null && m_scrl縦 != null)
                {
                    m_scrl横.LargeChange = m_i台紙幅;
                    m_scrl縦.LargeChange = m_i台紙高;
                    m_scrl横.Maximum = m_szレイアウトD.Width + m_i台紙幅 * 2;
                    m_scrl縦.Maximum = m_szレイアウトD.Height + m_i台紙高 * 1;
                    m_scrl縦.Minimum = -1 * m_szレイアウトD.Height;
                }
            }
        }
        /// <summary>
        /// 台紙上のGraphicsにLPtoDPのマッピングをセットして作図できるようにする
        /// </summary>
        /// <param name="grfx"></param>
        public void デバイスコンテキストを準備するcore(Graphics grfx)
        {
            // Page units and scale only; no transform is set here, which is why printing calls
            // this directly and gets no scroll offset or Y flip.
            デバイスコンテキストのページ設定を行なう(grfx);
            grfx.SmoothingMode = SmoothingMode.AntiAlias;
            grfx.PixelOffsetMode = PixelOffsetMode.HighQuality;
        }

        /// <summary>
        /// Static backing field, so the Y sign is one value for the whole process rather than per
        /// sheet.
        /// </summary>
        private static int m_iY方向core = 1;
        /// <summary>
        /// Rebuilds the transform from scratch each time so translations from earlier preparations
        /// do not accumulate; the matrix only mirrors Y when upward is positive.
        /// </summary>
        void 変換行列をリセットする() //Matrix m_o変換行列 初期化
        {
            m_iY方向core = m_bY方向は下向きを正とする ? 1 : -1;
            m_o変換行列 = new Matrix(1, 0, 0, m_iY方向, 0, 0);
        }

        /// <summary>
        /// Must be called on any Graphics before drawing or converting points, because every
        /// conversion in this class depends on the scale and transform set here.
        /// </summary>
        public void デバイスコンテキストを準備する(Graphics grfx)
        {
            デバイスコンテキストを準備するcore(grfx);
            変換行列をリセットする();
            Point pt = new Point(m_i台紙幅, m_i台紙高);
            //ページの原点をDevice座標から論理座標に変換する
            PointF ptf = C座標変換.DPtoLP(grfx, pt);

            // Matrix.Translate prepends by default, so the offset is applied before the Y mirror;
            // multiplying Y by the sign cancels the mirror and leaves the offset pointing the same
            // way on screen in both modes.
            m_o変換行列.Translate(ptf.X, ptf.Y * m_iY方向);

            //スクロールバー変位利用

            {   //スクロール位置をDevice座標から論理座標に変換する
                // The negated pixel scroll offset is converted to layout units at the current
                // zoom, so scrolling 100 pixels moves the view 100 pixels at any zoom rate.
                PointF ptfDivideL = C座標変換.DPtoLP(grfx,
                new PointF(-m_ptスクロール位置.X, -m_ptスクロール位置.Y));
                m_o変換行列.Translate(ptfDivideL.X, ptfDivideL.Y * m_iY方向);
            }

            // Assigning Transform replaces any transform the Graphics already had.
            grfx.Transform = m_o変換行列;
        }
        #endregion

        #region public function

        #region 台紙を再描画
        /// <summary>
        /// Background is filled in raw pixels before the page settings and transform are applied,
        /// so it always covers exactly the drawable area.
        /// </summary>
        private void パネルペイントハンドラ(object sender, PaintEventArgs e)
        {
            Graphics grfx = e.Graphics;

            using (SolidBrush brush = new SolidBrush(m_c台紙色))
            {
                grfx.FillRectangle(brush,
                    0, 0,m_i台紙幅, m_i台紙高);
            }

            // Draws with the prepared Graphics on the double-buffered panel, so partial frames are
            // not shown.
            描画する(grfx);//外部関数で期待する動作条件を満たすデバイスコンテキスト用意
        }

        /// <summary>
        /// Only invalidates; the actual drawing happens later in the paint handler.
        /// </summary>
        public void 再描画する()
        {
            m_pnl台紙.Invalidate();
        }
        #endregion
        /// <summary>
        /// Default accepts every part; derived sheets override it to hide parts from the layout's
        /// drawing.
        /// </summary>
        protected virtual bool 表示対象か確認する(C部品 o部品)
        {
            return true;
        }
        #region 描画処理
        /// <summary>
        /// Used both for painting and for EMF recording, so both get the same zoom, flip and
        /// scroll.
        /// </summary>
        public void 描画する(Graphics grfx)
        {
            デバイスコンテキストを準備する(grfx);

            m_oレイアウト.描画する(grfx);

            // DrawLines needs at least two points, hence the count check. A pen width of 0 draws
            // the thinnest line regardless of zoom.
            if (m_oレイアウト.m_b連続線作成中 && m_oレイアウト.m_a連続線作成中.Count() > 1)
            {
                using (Pen oペン = new Pen(m_c連続線作成中カラー, 0))
                {
                    grfx.DrawLines(oペン, m_oレイアウト.m_a連続線作成中.ToArray());//連続線
                }
            }
        }

        public Color m_c連続線作成中カラー { get; set; }
        /// <summary>
        /// 指定されたグラフィックスに印刷する
        /// </summary>
        /// <param name="grfx"></param>
        public void 印刷する(Graphics grfx)
        {
            //印刷中フラグをオン
            m_b印刷中 = true;

            //一時的に標準表示率に戻して印刷する
            float fRate = m_f表示率;
            // Printing forces rate 1.0 and uses only the core preparation, so output does not
            // depend on the on-screen zoom or scroll; the rate is restored after the layout
            // prints.
            m_f表示率 = 1f;

            //デバイスコンテキストを準備して
            デバイスコンテキストを準備するcore(grfx);

            //レイアウトを印刷する
            m_oレイアウト.印刷する(grfx);

            //表示率を戻す
            m_f表示率 = fRate;

            //印刷中フラグをオフ
            m_b印刷中 = false;
        }

        #endregion

        #region スクロールバー スクロール位置調整

        /// <summary>
        /// Only one axis changes per call, matching the orientation of the scroll bar event.
        /// </summary>
        public void スクロールする(int iスクロール位置, ScrollOrientation E向き)
        {
            if (E向き == ScrollOrientation.HorizontalScroll)
                m_ptスクロール位置.X = iスクロール位置;
            else
                m_ptスクロール位置.Y = iスクロール位置;

            //固定部品はスクロールしても画面上の位置を保つ
            固定部品のみ位置を移動させる();

            // Fixed parts are re-pinned before the repaint so they are drawn at their pinned
            // screen position in the new frame.
            再描画する();
        }
        #endregion

        /// <summary>
        /// Fixed parts keep their pixel points in m_a格点D. After a zoom, each part's layout points
        /// are recomputed from those pixels under the new transform, and its font is adjusted, so
        /// it keeps its on-screen position.
        /// </summary>
        private void 固定部品のみリサイズする()
        {
            var ienum固定部品 = m_oレイアウト.m_a部品.Where(x =>
                                x.m_b固定部品か == true);
            //固定部品ごとにリサイズ
            if (ienum固定部品.Count() > 0)
            {
                using (Graphics grfx = m_pnl台紙.CreateGraphics())
                {
                    デバイスコンテキストを準備する(grfx);
                    foreach (var 固定 in ienum固定部品)
                    {
                        // Copied to an array so that the conversion does not modify the part's own
                        // pixel list.
                        PointF[] apDevice = 固定.m_a格点D.ToArray();
                        C座標変換.DPtoLP(grfx, apDevice);
                        固定.格点を設定する(apDevice.ToList());
                        固定.固定部品のフォント情報を変更する(grfx);
                        スクロールまたは拡縮された(grfx, 固定);
                    }
                }
            }
        }
        /// <summary>
        /// 台紙の倍率変更および台紙をスクロールさせた場合にそれぞれ呼ばれる
        /// </summary>
        /// <param name="grfx"></param>
        /// <param name="o部品"></param>
        protected virtual void スクロールまたは拡縮された(Graphics grfx, C部品 o部品)
        {

        }

        /// <summary>
        /// Same re-pinning as after a zoom but without the font update, used after scrolling and
        /// sheet drags.
        /// </summary>
        private void 固定部品のみ位置を移動させる()
        {
            var ienum固定部品 = m_oレイアウト.m_a部品.Where(x =>
                                x.m_b固定部品か == true);
            //固定部品ごとに位置を移動
            if (ienum固定部品.Count() > 0)
            {
                using (Graphics grfx = m_pnl台紙.CreateGraphics())
                {
                    デバイスコンテキストを準備する(grfx);
                    foreach (var 固定 in ienum固定部品)
                    {
                        PointF[] apDevice = 固定.m_a格点D.ToArray();
                        C座標変換.DPtoLP(grfx, apDevice);
                        固定.格点を設定する(apDevice.ToList());
                        スクロールまたは拡縮された(grfx, 固定);
                    }
                }
            }
        }

        #region スクロールバーのハンドラ
        /// <summary>
        /// Uses NewValue from the bar, so the bar and m_ptスクロール位置 are kept in step.
        /// </summary>
        private void パネルスクロールハンドラ(object sender, ScrollEventArgs e)
        {
            スクロールする(e.NewValue, e.ScrollOrientation);//スクロール
        }

        /// <summary>
        /// Ctrl plus wheel zooms about the panel centre by one step per notch, in either direction.
        /// A plain wheel scrolls vertically.
        /// </summary>
        public virtual void パネルマウスホイールハンドラ(object sender, MouseEventArgs e)
        {
            if ((Control.ModifierKeys & Keys.Control) == Keys.Control)
            {
                // Only the sign of Delta is used, so a fast wheel still zooms by one def拡縮単位 step
                // per event.
                float fDelta = e.Delta > 0 ? def拡縮単位 : (def拡縮単位 * -1);
                現在の台紙中央を中心に拡縮する(fDelta);

            }
            else
            {
                // Delta is negated: a wheel turned away from the user (for example +120) moves the
                // scroll offset up by 120 pixels, clamped to the vertical bar range.
                スクロール位置を調整する(new Size(0, -e.Delta));//自動スクロールは未使用なので台紙のスクロール位置を動かす
                スクロールする(m_ptスクロール位置.Y, ScrollOrientation.VerticalScroll);
            }
        }
        #endregion
        private void パネルリサイズハンドラ(object sender, EventArgs e)
        {
        }
        #endregion

        #region 拡大縮小 
        #region 台紙中央を、指定した倍率で拡大縮小
        /// <summary>
        /// Moves the scroll offset by the distance between the stored zoom centre, mapped to pixels
        /// at the new rate, and the panel centre, so that point ends up in the middle again.
        /// Example: a 600 x 400 panel with the centre mapping to 350,250 shifts the scroll by
        /// 50,50.
        /// </summary>
        private void 拡縮時のスクロール位置を調整する()
        {
            using (Graphics grfx = m_pnl台紙.CreateGraphics())
            {
                デバイスコンテキストを準備する(grfx);

                PointF ptfOffset = new PointF(m_i台紙幅 / 2, m_i台紙高 / 2);
                // offset 台紙サイズ/2 [device]
                PointF ptfThe = C座標変換.LPtoDP(grfx, m_ptf拡幅中心点L);
                // The 拡幅中心点位置 位置 [device]
                Size szDelta = new Size(
                    (int)(ptfThe.X - ptfOffset.X),
                    (int)(ptfThe.Y - ptfOffset.Y));
                スクロール位置を調整する(szDelta);
            }
        }
        #endregion
        #region 台紙スクロールバー位置調整
        /// <summary>
        /// Adds a pixel delta to the offset, clamps each axis to its bar's Minimum and Maximum, and
        /// writes the result back to the bars so their thumbs match.
        /// </summary>
        private void スクロール位置を調整する(Size sz差分)
        {
            // 表示率が変わったらスクロールバーの最大最小が変わるので再調整
            m_ptスクロール位置.X =
                Math.Min(m_scrl横.Maximum, Math.Max(m_scrl横.Minimum,
                  m_ptスクロール位置.X + sz差分.Width));
            //	[Device]
            m_ptスクロール位置.Y =
                Math.Min(m_scrl縦.Maximum, Math.Max(m_scrl縦.Minimum,
                m_ptスクロール位置.Y + sz差分.Height));
            //	[Device]

            if (m_scrl横 != null)
                m_scrl横.Value = m_ptスクロール位置.X;
            if (m_scrl縦 != null)
                m_scrl縦.Value = m_ptスクロール位置.Y;
        }
        #endregion
        #region  拡大縮小オーバーロード
        /// <summary>
        /// The centre is in layout coordinates, so callers can zoom about any point, for example
        /// the point under the mouse.
        /// </summary>
        public virtual void 指定点を中心に拡縮する(PointF ptf拡幅中心点L, float f拡縮単位)
        {
            m_ptf拡幅中心点L = ptf拡幅中心点L;
            // nondevice
            拡縮する(f拡縮単位);
        }
        /// <summary>
        /// Captures the current centre before the rate changes; capturing it afterwards would give
        /// a point already moved by the zoom.
        /// </summary>
        public virtual void 現在の台紙中央を中心に拡縮する(float f拡縮単位)
        {
            現在の台紙中央を取得保存する();
            拡縮する(f拡縮単位);
        }
        #endregion
        #region 現在の台紙中央を取得 PointF m_ptf拡幅中心点L
        /// <summary>
        /// Panel centre in pixels converted to layout coordinates under the current zoom and
        /// scroll.
        /// </summary>
        public PointF 現在の台紙中央を取得する()
        {
            PointF ptf結果 = new PointF();
            using (Graphics grfx = m_pnl台紙.CreateGraphics())
            {
                デバイスコンテキストを準備する(grfx);
                PointF ptfpn台紙中央L = new PointF(m_i台紙幅 / 2, m_i台紙高 / 2);
                ptf結果 = C座標変換.DPtoLP(grfx, ptfpn台紙中央L);
            }
            return ptf結果;
        }
        #endregion

        #region 現在の台紙中央を取得#2
        protected void 現在の台紙中央を取得保存する()
        {
            m_ptf拡幅中心点L = 現在の台紙中央を取得する();
        }
        #endregion

        /// <summary>
        /// Zoom step per button press or wheel notch, and the lowest allowed display rate.
        /// </summary>
        protected float def拡縮単位 = 0.1f;
        protected float def最少表示率 = 0.4f;

        /// <summary>
        /// Changes the rate, then refreshes the scroll ranges, repaints, re-centres on m_ptf拡幅中心点L
        /// and re-pins fixed parts; the ranges must be refreshed before re-centring so the clamping
        /// uses the new limits.
        /// </summary>
        private void 拡縮する(float f拡縮単位)
        {
            // Shrinking is refused only when the rate is already below the minimum; otherwise the
            // rate is clamped. Example: 0.45 minus 0.1 gives 0.35, clamped to 0.4, and a further
            // -0.1 gives 0.3, clamped to 0.4 again.
            if (f拡縮単位 < 0 && m_f表示率 < def最少表示率)
            {
                return;
            }
            else
            { m_f表示率 += f拡縮単位; }
            if (m_f表示率 < def最少表示率)
            {
                m_f表示率 = def最少表示率;
            }
            台紙サイズを設定する(m_oレイアウト.描画用矩形を取得する());
            m_pnl台紙.Invalidate();
            拡縮時のスクロール位置を調整する();
            固定部品のみリサイズする();
        }
        #endregion

        #region ボタン
        /// <summary>
        /// Both buttons zoom about the current panel centre by one step each way.
        /// </summary>
        private void btn拡大_Click(object sender, EventArgs e)
        {
            現在の台紙中央を中心に拡縮する(def拡縮単位);
        }
        private void btn縮小_Click(object sender, EventArgs e)
        {
            現在の台紙中央を中心に拡縮する(-def拡縮単位);
        }
        #endregion

        #region マウスのイベント
        /// <summary>
        /// Default accepts every part; the same check is passed to both click hit tests and
        /// rubber-band selection.
        /// </summary>
        protected virtual bool 選択対象か確認する(C部品 o部品)
        {
            return true;
        }
        #region 座標が部品の上にあるか判定
        /// <summary>
        /// The click flag is true for mouse-down and false for hover and double-click tests; the
        /// layout decides what it changes.
        /// </summary>
        protected C部品 ヒットテストする(Graphics grfx, PointF ptf, bool bクリック)//座標上の部品を取得する
        {
            return m_oレイアウト.ヒットテストする(grfx, ptf, 選択対象か確認する, bクリック);
        }
        #endregion
        #region マウスを押した
        /// <summary>
        /// Order of checks: polyline drawing first, then the selected part's handles, then an
        /// ordinary hit test, so handles win over overlapping parts.
        /// </summary>
        protected virtual void OnMouseDown(object sender, MouseEventArgs e)
        {
            // The second press of a double click is ignored so it does not start a drag;
            // OnMouseDoubleClick handles it.
            if (e.Clicks == 2)
            {//ダブルクリック時はMouseDoubleClickを使用する
                return;
            }

            using (Graphics grfx = m_pnl台紙.CreateGraphics())//キャンバス
            {
                デバイスコンテキストを準備する(grfx);
                // The world point comes from the live cursor position, not from e.X and e.Y.
                PointF ptf = マウス位置のワールド座標を取得する(grfx);
                                                               // nondevice

                if (m_oレイアウト.m_b連続線作成中)
                {
                    //右クリックで連続線作成を終了する
                    if ((Control.MouseButtons & MouseButtons.Right) == MouseButtons.Right)
                    {
                        // A right button press while a polyline is being drawn cancels it and
                        // discards the points. Any other button adds a point.
                        m_oレイアウト.m_b連続線作成中 = false;
                        m_oレイアウト.m_a連続線作成中.Clear();
                    }
                    else
                        m_oレイアウト.m_a連続線作成中.Add(ptf);


                    return;
                }

                //ハンドル上でクリック
                if (m_oレイアウト.m_o選択部品 != null)
                {
                    // Handle index 8 starts rotation; any other non-negative index starts a resize
                    // with that handle; -1 means no handle was hit.
                    int iHitindex = m_oレイアウト.m_o選択部品.トラッカーハンドル上か確認する(ptf);
                    if (iHitindex != -1)
                    {
                        if (iHitindex == 8)
                        {
                            m_oレイアウト.m_b回転中 = true;
                            m_pnl台紙.Cursor = Cursors.VSplit;
                        }
                        else
                        {
                            m_oレイアウト.m_bリサイズ中 = true;
                            m_oレイアウト.m_iリサイズIdx = iHitindex;
                            m_pnl台紙.Cursor = Cursors.PanEast;
                        }
                        // Start point for the movement delta that OnMouseMove and OnMouseUp
                        // compute.
                        m_oレイアウト.m_ptf移動開始点 = ptf;
                        return;
                    }
                }

                // Hit test with the click flag set; the result, possibly null, drives selection or
                // dragging.
                C部品 o部品 = ヒットテストする(grfx, ptf, true);//部品クリック
                ヒットテスト後のマウスDown処理(grfx, o部品, ptf);
            }
        }
        #endregion

        /// <summary>
        /// Empty space starts either rubber-band selection or, when a derived class refuses that, a
        /// drag of the whole sheet.
        /// </summary>
        protected virtual void ヒットテスト後のマウスDown処理(Graphics grfx, C部品 o部品, PointF ptfワールド)
        {
            //部品上でなければラバーバンドで部品を選択する
            if (o部品 == null)
            {
                // Starting a rubber band clears the current selection and sets both band corners
                // to the press point, so the band has zero size until the mouse moves.
                if (ラバーバンドによる部品選択を開始する())
                {
                    m_oレイアウト.選択解除する();
                    m_oレイアウト.m_bラバーバンド中 = true;
                    m_oレイアウト.m_ptfラバーバンド始端 = ptfワールド;
                    m_oレイアウト.m_ptfラバーバンド終端 = ptfワールド;
                }
                else
                {
                    //選択できないエリアなら用紙全体をドラッグ
                    m_oレイアウト.m_b用紙ドラッグ中 = true;
                    m_oレイアウト.m_ptf移動開始点 = ptfワールド;

                    // The sheet drag records pixel positions rather than world points, because
                    // scrolling changes the transform while dragging.
                    m_pt用紙ドラッグ開始位置D =
                        m_pnl台紙.PointToClient(Cursor.Position);

                    m_pt用紙ドラッグ開始時のスクロール位置D = new Point(m_scrl横.Value, m_scrl縦.Value);

                    再描画する();
                    m_pnl台紙.Cursor = m_oSizeAllCursor;
                }
                return;
            }

            //部品を選択する

            if (!o部品.m_b選択 && !(Control.ModifierKeys.HasFlag(Keys.Control)))
            {
                //クリックした部品が選択されていないかつControlキーを押していない場合
                //選択されている部品を解除する
                m_oレイアウト.選択解除する();
            }

            // For polylines, clicking a grid point or deleting one takes priority over ordinary
            // selection and dragging.
            bool b格点を選択した = false;//格点を選択したかどうかを記録
            //クリックした部品が中間格点ありの線であれば格点にヒットしていないか確認する
            if (o部品 is C連続線部品)
            {
                C連続線部品 o連続線部品 = (C連続線部品)o部品;
                // True only when an error message was shown, so a failed midpoint insert ends the
                // press without selecting or dragging.
                b格点を選択した = 連続線の格点をクリックする(grfx, o連続線部品, ptfワールド);
                if (!b格点を選択した)
                {
                    //格点を選択しなかった時に右クリックしていたら格点を削除する
                    b格点を選択した |= 連続線の格点を削除する(o連続線部品);
                }
            }

            // In that case nothing is selected and no drag starts; only a repaint happens.
            if (b格点を選択した)
            {
                再描画する();
                return;
            }

            // Selection happens before the drag starts, so the drag applies to the part just
            // clicked.
            レイアウト上の部品を選択する(o部品);

            if (m_pg選択部品 != null)
            {//プロパティに対象選択
                // For text parts the grid shows the inner m_oテキスト object, not the part itself.
                if (o部品 is Cテキスト部品)
                {
                    var o旧タイプ = (Cテキスト部品)o部品;
                    m_pg選択部品.SelectedObject = o旧タイプ.m_oテキスト;
                }
                else
                {
                    m_pg選択部品.SelectedObject = o部品;
                }
            }

            // A derived class can veto dragging; the part stays selected either way.
            if (選択部品のドラッグを開始する())
            {
                m_oレイアウト.m_b部品ドラッグ中 = true;
                m_oレイアウト.m_ptf移動開始点 = ptfワールド;

                m_pnl台紙.Cursor = Cursors.SizeAll;
            }
        }

        /// <summary>
        /// Default true. It also controls whether hovering hit-tests parts in OnMouseMove.
        /// </summary>
        protected virtual bool 選択部品のドラッグを開始する()
        {
            return true;
        }
        protected virtual bool ラバーバンドによる部品選択を開始する()
        {
            return true;
        }
        protected virtual void ラバーバンドによる部品選択を終了する()
        {

        }

        /// <summary>
        /// クリックした部品を選択する(選択解除含む)
        /// </summary>
        /// <param name="o部品"></param>
        protected virtual void レイアウト上の部品を選択する(C部品 o部品)
        {
            // Overridable so derived sheets can react to selection; the base class delegates to
            // the layout.
            m_oレイアウト.選択する(o部品);
        }

        //Ctrlキーを押しながら隣り合う格点をクリックすると中間に格点を追加する
        private bool 連続線の格点をクリックする(Graphics grfx, C連続線部品 o連続線部品, PointF ptfクリックL)
        {
            // Remembers the previous grid point index before overwriting it, so two successive
            // Ctrl-clicks can form a pair.
            bool bメッセージを表示した = false;

            int iIndex;
            // A miss clears the stored index to -1, so the next Ctrl-click cannot pair with a
            // stale point.
            if (o連続線部品.格点ヒットテストする(grfx, ptfクリックL, out iIndex))
            {
                int i前回インデックス = o連続線部品.m_i選択された格点インデックス;
                o連続線部品.m_i選択された格点インデックス = iIndex;

                //ヒットした格点と前回格点インデックスの同じ場合は処理しない
                int i格点Index = iIndex;


                bool b格点を追加する = false;
                // Ctrl must be held, both indices valid and distinct, and both points accepted by
                // the part's own check before an insert is tried.
                if (Control.ModifierKeys.HasFlag(Keys.Control)
                    && i前回インデックス != -1
                    && i格点Index != -1
                    && i前回インデックス != i格点Index
                    && o連続線部品.対象とする格点か確認する(i前回インデックス)
                    && o連続線部品.対象とする格点か確認する(i格点Index))
                {
                    b格点を追加する = true;
                }

                if (b格点を追加する)
                {
                    //今回と前回の格点インデックスの差が1なら格点を追加する
                    if (Math.Abs(i前回インデックス - i格点Index) == 1)
                    {
                        // Only neighbours qualify: previous 2 and current 3 insert a point between
                        // them, while previous 1 and current 4 show the part's error text instead.
                        o連続線部品.連続した２点の中間に格点を追加する(i前回インデックス, i格点Index);
                        連続した２点の中間に格点を追加した();
                        //再描画はマウスを離したときにOnMouseUpで行われる
                    }
                    else
                    {
                        System.Windows.Forms.MessageBox.Show(o連続線部品.追加時エラーメッセージを取得する());
                        bメッセージを表示した = true;
                    }
                }
            }
            else
            {
                // -1 marks that no grid point is selected.
                o連続線部品.m_i選択された格点インデックス = -1;
            }
            // True only when the error message was shown; a successful insert returns false and
            // the repaint happens on mouse up.
            return bメッセージを表示した;

        }
        /// <summary>
        /// 格点を追加した後の処理
        /// </summary>

        protected virtual void 連続した２点の中間に格点を追加した()
        {
            //派生部品でオーバーライド
        }
        //連続線部品から格点を削除する
        private bool 連続線の格点を削除する(C連続線部品 o連続線部品)
        {
            // Deletes only when a grid point was just selected, the right button is down and the
            // part allows deleting that index; the user confirms in a Yes/No box.
            bool b格点を削除をした = false;
            //クリック時に選択された格点を削除する
            if (o連続線部品.m_i選択された格点インデックス != -1
                && (Control.MouseButtons.HasFlag(MouseButtons.Right))
                && o連続線部品.削除対象とする格点か確認する(o連続線部品.m_i選択された格点インデックス))
            {
                string strメッセージ, strキャプション;
                o連続線部品.削除メッセージを取得する(
                    o連続線部品.m_i選択された格点インデックス, out strキャプション, out strメッセージ);

                DialogResult ansResult =
                    MessageBox.Show(strメッセージ, strキャプション,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation,
                    MessageBoxDefaultButton.Button1);

                if (ansResult == DialogResult.Yes)
                {
                    o連続線部品.格点を削除する(o連続線部品.m_i選択された格点インデックス);
                    再描画する();
                }
                // Returns true even when the user answers No, so the caller still skips selection
                // and dragging for that press.
                b格点を削除をした = true;
            }
            return b格点を削除をした;
        }

        /// <summary>
        /// Each branch returns early, so only one mode is handled per move; the MouseMove event is
        /// raised only when no mode is active.
        /// </summary>
        private void OnMouseMove(object sender, MouseEventArgs e)
        {

            using (Graphics grfx = m_pnl台紙.CreateGraphics())//キャンバス
            {
                デバイスコンテキストを準備する(grfx);
                PointF ptf = マウス位置のワールド座標を取得する(grfx);
                                                               // nondevice

                if (m_oレイアウト.m_b連続線作成中)
                {
                    //作成中の最後の格点をマウス位置に置き換える
                    if (m_oレイアウト.m_a連続線作成中.Count() > 1)
                    {
                        // With more than one point the last one is the rubber end that follows the
                        // pointer; it is replaced, and with a single point a new end is added
                        // instead.
                        m_oレイアウト.m_a連続線作成中.Remove(m_oレイアウト.m_a連続線作成中.Last());
                    }
                    m_oレイアウト.m_a連続線作成中.Add(ptf);
                    m_pnl台紙.Invalidate();

                    return;
                }

                // Only the delta is stored during the gesture; the layout applies it for preview,
                // and the part is changed only on mouse up.
                if (m_oレイアウト.m_b部品ドラッグ中 || m_oレイアウト.m_bリサイズ中 || m_oレイアウト.m_b回転中)
                {
                    m_oレイアウト.m_szf移動量 = new SizeF(
                        ptf.X - m_oレイアウト.m_ptf移動開始点.X,
                        ptf.Y - m_oレイアウト.m_ptf移動開始点.Y);

                    再描画する();
                    return;
                }
                else if (m_oレイアウト.m_b用紙ドラッグ中)
                {
                    // マウス位置からスクロールバー位置を算出する(ドラッグ開始座標-終了時のマウス位置)
                    Point ptf開始位置Ｄ = m_pnl台紙.PointToClient(Cursor.Position);
                    // Pointer travel is reversed into the scroll offset. Start pointer 100,100 and
                    // start scroll 50,20, with the pointer now at 80,130, give a delta of 20,-30
                    // and a new scroll of 70,-10 before clamping.
                    Size sz差分 = new Size(
                        m_pt用紙ドラッグ開始位置D.X - ptf開始位置Ｄ.X,
                        m_pt用紙ドラッグ開始位置D.Y - ptf開始位置Ｄ.Y);
                    Point pt新位置Ｄ = m_pt用紙ドラッグ開始時のスクロール位置D + sz差分;

                    // Clamped to the bars' ranges so the Value assignments below stay within the
                    // bars' limits.
                    m_ptスクロール位置.X =
                        Math.Min(Math.Max(m_scrl横.Minimum, pt新位置Ｄ.X), m_scrl横.Maximum);
                    m_ptスクロール位置.Y =
                        Math.Min(Math.Max(m_scrl縦.Minimum, pt新位置Ｄ.Y), m_scrl縦.Maximum);

                    if (m_scrl横 != null)
                        m_scrl横.Value = m_ptスクロール位置.X;
                    if (m_scrl縦 != null)
                        m_scrl縦.Value = m_ptスクロール位置.Y;

                    // Fixed parts must be re-pinned on every step of a sheet drag, or they would
                    // move with the sheet until the drag ends.
                    固定部品のみ位置を移動させる();//固定部品のみスクロールした結果位置を変える

                    再描画する();
                    return;
                }
                else if (m_oレイアウト.m_bラバーバンド中)
                {
                    m_oレイアウト.m_ptfラバーバンド終端 = ptf;
                    m_pnl台紙.Invalidate();
                    return;
                }

                #region マウスポインター
                // Hovering only hit-tests when dragging is allowed, so vetoed sheets always show
                // the default cursor over parts.
                C部品 o部品 = null;
                if (選択部品のドラッグを開始する())
                {
                    o部品 = ヒットテストする(grfx, ptf, false);
                }

                if (o部品 == null)
                {
                    m_pnl台紙.Cursor = Cursors.Default;
                }
                else if (m_pnl台紙.Cursor != m_oHoverCursor)
                {
                    m_pnl台紙.Cursor = m_oHoverCursor;
                }

                //選択部品のハンドル上ならリサイズまたは回転のカーソル
                if (m_oレイアウト.m_o選択部品 != null)
                {
                    // Handle cursors override the hover cursor: index 8 for rotation, others for
                    // resizing, matching the meaning used in OnMouseDown.
                    int iHitindex = m_oレイアウト.m_o選択部品.トラッカーハンドル上か確認する(ptf);
                    if (iHitindex != -1)
                    {
                        if (iHitindex == 8)
                        {
                            m_pnl台紙.Cursor = Cursors.VSplit;
                        }
                        else
                        {
                            m_pnl台紙.Cursor = Cursors.SizeNS;
                        }
                    }
                }
                #endregion
                // Raised with world coordinates, only when no drag, polyline or rubber-band mode
                // consumed the move.
                台紙上のMouseMove(sender,
                    new 台紙上のMouseEventArgs(e.Button, e.Clicks, ptf.X, ptf.Y, e.Delta));
            }
        }

        /// <summary>
        /// Initialised with an empty handler so raising it needs no null check.
        /// </summary>
        public event EventHandler<台紙上のMouseEventArgs> 台紙上のMouseMove = new EventHandler<台紙上のMouseEventArgs>((o, e) => { });

        /// <summary>
        /// The final delta is computed from the release point, then exactly one active mode is
        /// ended and applied, and afterwards the delta, cursor and display are reset.
        /// </summary>
        private void OnMouseUp(object sender, MouseEventArgs e)
        {
            using (Graphics grfx = m_pnl台紙.CreateGraphics())//キャンバス
            {
                デバイスコンテキストを準備する(grfx);
                PointF ptf = マウス位置のワールド座標を取得する(grfx);
                                                               // nondevice


                if (m_oレイアウト.m_b部品ドラッグ中 || m_oレイアウト.m_bリサイズ中 || m_oレイアウト.m_b回転中)
                {
                    // Recomputed here so the part is applied at the exact release position, not
                    // the last move position.
                    m_oレイアウト.m_szf移動量 = new SizeF(
                        ptf.X - m_oレイアウト.m_ptf移動開始点.X,
                        ptf.Y - m_oレイアウト.m_ptf移動開始点.Y);
                }

                // The flag is cleared before the layout applies the move, then the overridable
                // completion hook runs.
                if (m_oレイアウト.m_b部品ドラッグ中)
                {
                    m_oレイアウト.m_b部品ドラッグ中 = false;
                    m_oレイアウト.移動する(grfx);
                    部品ドラッグが終了した();
                }
                else if (m_oレイアウト.m_b用紙ドラッグ中)
                {
                    m_oレイアウト.m_b用紙ドラッグ中 = false;
                    Cursor.Show();
                }
                else if (m_oレイアウト.m_bリサイズ中)
                {
                    m_oレイアウト.m_bリサイズ中 = false;
                    m_oレイアウト.選択部品をリサイズする(grfx);
                    部品リサイズが終了した();
                }
                else if (m_oレイアウト.m_b回転中)
                {
                    m_oレイアウト.m_b回転中 = false;
                    m_oレイアウト.選択部品を回転する(grfx);
                    部品回転が終了した();
                }
                else if (m_oレイアウト.m_bラバーバンド中)
                {
                    // The band is evaluated with the same selection predicate as clicks, then its
                    // corners are zeroed so an empty band is drawn afterwards.
                    m_oレイアウト.ラバーバンドで部品を選択する(grfx, 選択対象か確認する);
                    m_oレイアウト.m_bラバーバンド中 = false;
                    m_oレイアウト.m_ptfラバーバンド始端 = new PointF();
                    m_oレイアウト.m_ptfラバーバンド終端 = new PointF();

                    ラバーバンドによる部品選択を終了する();
                }

                // The zero delta prevents a stale offset from being used in the next paint.
                m_oレイアウト.m_szf移動量 = new SizeF(0, 0);

                m_pnl台紙.Cursor = Cursors.Default;
                m_pnl台紙.Invalidate();
            }
        }
        protected virtual void 部品ドラッグが終了した()
        { }
        protected virtual void 部品リサイズが終了した()
        { }
        protected virtual void 部品回転が終了した()
        { }
        protected virtual void 連続線部品をダブルクリックで作成する()
        { }

        /// <summary>
        /// While drawing a polyline a double click finishes it. Otherwise a text part toggles
        /// between vertical and horizontal writing, and any other part shows a message.
        /// </summary>
        protected virtual void OnMouseDoubleClick(object sender, MouseEventArgs e)
        {

            using (Graphics grfx = m_pnl台紙.CreateGraphics())//キャンバス
            {
                デバイスコンテキストを準備する(grfx);
                PointF ptf = マウス位置のワールド座標を取得する(grfx);
                                                               // nondevice

                if (m_oレイアウト.m_b連続線作成中)
                {
                    // The double click's own press has already added a point, so the last point is
                    // removed before the derived class builds the part; the buffer is cleared
                    // afterwards.
                    if (m_oレイアウト.m_a連続線作成中.Count > 1)
                    {
                        m_oレイアウト.m_a連続線作成中.RemoveAt(m_oレイアウト.m_a連続線作成中.Count - 1);
                    }
                    連続線部品をダブルクリックで作成する();
                    m_oレイアウト.m_b連続線作成中 = false;
                    m_oレイアウト.m_a連続線作成中.Clear();
                    return;
                }

                // Hit test without the click flag, the same as hovering.
                C部品 oポイント部品 = ヒットテストする(grfx, ptf, false);
                if (oポイント部品 != null)
                {
                    if (oポイント部品 is Cテキスト部品)
                    {
                        Cテキスト部品 oTP = (Cテキスト部品)oポイント部品;
                        if (oTP.m_oテキスト.m_b縦書き)
                        {
                            oTP.横書きにする(grfx);
                        }
                        else
                        {
                            oTP.縦書きにする(grfx);
                        }
                    }
                    else
                    {
                        MessageBox.Show("部品設定ダイアログ未実装");
                    }
                }

            }
        }


        /// <summary>
        /// Reads the live cursor position and converts it with the given Graphics, which the caller
        /// must have prepared first.
        /// </summary>
        protected PointF マウス位置のワールド座標を取得する(Graphics grfx)
        {
            Point pt = m_pnl台紙.PointToClient(Cursor.Position);
            return C座標変換.DPtoLP(grfx, pt);
        }
        #endregion


        #region Emf

        /// <summary>
        /// Records the current view into an EMF with a frame of the assumed layout size, then crops
        /// it to the visible pixel area, or to one part's box scaled by the world to device ratio.
        /// The uncropped file is disposed; the caller owns the returned one.
        /// </summary>
        public virtual Metafile DrawToEMF(C部品 o対象部品 = null)
        {
            Metafile oMetafile = null, oMetafile最終 = null;
            //表示原点のまま座標を作ると 左下原点Y方向のデバイスから変換した座標は大きい負の値となるため以下の処理が必要
            using (Bitmap bmp = new Bitmap(1, 1))
            {
                using (Graphics grfx = Graphics.FromImage(bmp))
                {
                    // A 1 x 1 bitmap's device context only serves as the reference device for the
                    // new metafile, and it is released immediately.
                    IntPtr hdc = grfx.GetHdc();
                    oMetafile = new Metafile(hdc,
                        new RectangleF(0, 0, f想定レイアウトW, f想定レイアウトH),
                        MetafileFrameUnit.Pixel, EmfType.EmfOnly);
                    grfx.ReleaseHdc(hdc);

                    using (Graphics emfGraphics = Graphics.FromImage(oMetafile))
                    {
                        // Recording uses the same preparation as the screen, so zoom, Y direction
                        // and scroll are included in the EMF.
                        描画する(emfGraphics);
                    }
                }
            }

            //切り出し対象部品 あるかどうか
            oMetafile最終 = null;
            if (oMetafile != null)//下のif処理で部品を切り出す
            {
                RectangleF rtf切り出し矩形;
                if (o対象部品 == null)
                {
                    rtf切り出し矩形 = m_rtfデバイス表示領域矩形;
                    oMetafile最終 = EMFをデバイスサイズで切り出す(oMetafile, rtf切り出し矩形);
                }
                else
                {
                    // The part's box starts at its first grid point. The width comes from points 0
                    // and 1, the height from points 1 and 2, both as absolute values, in layout
                    // units.
                    rtf切り出し矩形 = new RectangleF(o対象部品.m_a格点[0],
                        new SizeF(
                        Math.Abs(o対象部品.m_a格点[1].X - o対象部品.m_a格点[0].X),
                        Math.Abs(o対象部品.m_a格点[1].Y - o対象部品.m_a格点[2].Y)));
                    // Converts the layout-unit box to pixels before cropping; at rate 1.0 with the
                    // 0.01 correction, a 5000 unit wide part becomes 50 pixels.
                    float fRatio = m_fワールドデバイス比率;

                    oMetafile最終 = EMFを切り出す(oMetafile, rtf切り出し矩形, fRatio);
                }
                oMetafile.Dispose();
            }
            return oMetafile最終;
        }

        /// <summary>
        /// Builds an EMF of the given size scaled by the ratio, fills it white and copies the
        /// same-sized area from the top left of the source.
        /// </summary>
        private Metafile EMFを切り出す(Metafile oEmf, SizeF szf切り出しサイズ, float fRatio)
        {
            Metafile oMetafile;
            //表示原点のまま座標を作ると 左下原点Y方向のデバイスから変換した座標は大きい負の値となるため以下の処理が必要
            using (Bitmap bmp = new Bitmap(1, 1))
            {
                using (Graphics grfx = Graphics.FromImage(bmp))
                {
                    RectangleF rtfレイアウト矩形 = m_oレイアウト.描画用矩形を取得する();
                    float fxRatio = oEmf.Width / rtfレイアウト矩形.Width;
                    float fyRatio = oEmf.Height / rtfレイアウト矩形.Height;

                    szf切り出しサイズ.Width *= fRatio;
                    szf切り出しサイズ.Height *= fRatio;
                    IntPtr hdc = grfx.GetHdc();
                    oMetafile = new Metafile(hdc,
                        new RectangleF(0, 0, szf切り出しサイズ.Width, szf切り出しサイズ.Height),
                        MetafileFrameUnit.Pixel, EmfType.EmfOnly);
                    grfx.ReleaseHdc(hdc);

                    using (Graphics emfGraphics = Graphics.FromImage(oMetafile))
                    {
                        emfGraphics.FillRectangle(
                            Brushes.White, 0, 0, oEmf.Width, oEmf.Height);

                        emfGraphics.DrawImage(oEmf,
                            new RectangleF(0, 0,
                            szf切り出しサイズ.Width, szf切り出しサイズ.Height),
                            new RectangleF(0, 0,
                            szf切り出しサイズ.Width, szf切り出しサイズ.Height),
                            GraphicsUnit.Pixel);
                    }

                }
            }

            return oMetafile;
        }
        /// <summary>
        /// Scales position and size by the ratio, then crops in pixel space.
        /// </summary>
        private Metafile EMFを切り出す(Metafile oEmf, RectangleF rtf切り出す矩形, float fRatio)
        {
            // Every edge is multiplied, so a box at 2000,1000 sized 5000 x 3000 with ratio 0.01
            // becomes 20,10 sized 50 x 30.
            rtf切り出す矩形.X *= fRatio;
            rtf切り出す矩形.Y *= fRatio;
            rtf切り出す矩形.Width *= fRatio;
            rtf切り出す矩形.Height *= fRatio;

            return EMFをデバイスサイズで切り出す(oEmf, rtf切り出す矩形);
        }
        /// <summary>
        /// Creates an EMF exactly the size of the rectangle and copies that area of the source to
        /// its origin over a white background.
        /// </summary>
        private Metafile EMFをデバイスサイズで切り出す(Metafile oEmf, RectangleF rtf切り出す矩形)
        {
            Metafile oMetafile;
            //表示原点のまま座標を作ると 左下原点Y方向のデバイスから変換した座標は大きい負の値となるため以下の処理が必要
            using (Bitmap bmp = new Bitmap(1, 1))
            {
                using (Graphics grfx = Graphics.FromImage(bmp))
                {
                    RectangleF rtfレイアウト矩形 = m_oレイアウト.描画用矩形を取得する();
                    float fxRatio = oEmf.Width / rtfレイアウト矩形.Width;
                    float fyRatio = oEmf.Height / rtfレイアウト矩形.Height;

                    IntPtr hdc = grfx.GetHdc();
                    oMetafile = new Metafile(hdc,
                        new RectangleF(0, 0, rtf切り出す矩形.Width, rtf切り出す矩形.Height),
                        MetafileFrameUnit.Pixel, EmfType.EmfOnly);
                    grfx.ReleaseHdc(hdc);

                    using (Graphics emfGraphics = Graphics.FromImage(oMetafile))
                    {
                        // The white fill covers the whole source size, which is at least as large
                        // as the new frame, so uncovered areas are not transparent.
                        emfGraphics.FillRectangle(
                            Brushes.White, 0, 0, oEmf.Width, oEmf.Height);

                        // Source and destination have the same size, so the copy shifts the
                        // content without scaling it.
                        emfGraphics.DrawImage(oEmf,
                            new RectangleF(0, 0,
                            rtf切り出す矩形.Width, rtf切り出す矩形.Height),
                            new RectangleF(rtf切り出す矩形.X, rtf切り出す矩形.Y,
                            rtf切り出す矩形.Width, rtf切り出す矩形.Height),
                            GraphicsUnit.Pixel);
                    }

                }
            }

            return oMetafile;
        }

        /// <summary>
        /// Returns true only when the file metafile was created and drawn. Any exception shows a
        /// message naming the file and returns false.
        /// </summary>
        private bool SaveEmf(Metafile oEmf, string strFileName)
        {
            bool bResult = false;
            try
            {
                using (FileStream fs = new FileStream(strFileName, FileMode.Create, FileAccess.Write))
                {
                    using (Bitmap bmp = new Bitmap(1, 1))
                    {
                        using (Graphics grfx = Graphics.FromImage(bmp))
                        {
                            IntPtr hdc = grfx.GetHdc();
                            // A metafile bound to the file stream records the drawing below
                            // straight into the file; disposing it completes the file before the
                            // stream closes.
                            Metafile emfBuff = new Metafile(fs, hdc, EmfType.EmfOnly);
                            grfx.ReleaseHdc(hdc);

                            using (Graphics emfGraphics = Graphics.FromImage(emfBuff))
                            {
                                emfGraphics.DrawImage(oEmf, 0, 0);
                            }
                            if (emfBuff != null)
                            {
                                bResult = true;
                                emfBuff.Dispose();
                            }
                        }
                    }
                }
            }
            catch (Exception)
            {
                MessageBox.Show("ファイルへ保存できませんでした。" + Environment.NewLine +
                    "「" + strFileName + "」");
            }
            return bResult;
        }

        #endregion
    }
}
