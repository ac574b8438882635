/*
 * Tests for the parts engine: creating and deleting parts in a layout, hit testing and selection,
 * moving, resizing and rotating, zooming and scrolling a sheet, editing polyline points, laying
 * out text and tables, printing, drawing Bezier curves, and telling a resize from a rotation or a
 * move. Most tests build a fresh Cレイアウト or C試験台紙, draw into an in-memory Bitmap through a Graphics
 * from the helper below, then check point coordinates or read pixel colors back. The sheet
 * subclass lets a test choose which parts count as shown and read the zoom ratio. All tests run in
 * one non-parallel collection.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using PartsEngine;
using Xunit;

namespace Tests
{
    // Windows Forms を使うので xvfb-run の下で動かす。GDI+ の状態を共有しないよう並列にしない
    [CollectionDefinition("PartsEngine", DisableParallelization = true)]
    public class PartsEngineCollection { }

    /// <summary>表示対象・選択対象の確認と拡大率を外から決められる台紙</summary>
    public class C試験台紙 : C台紙
    {
        /// <summary>
        /// Consulted by the override below for every part; it starts by letting every part through,
        /// and tests swap it to hide one part.
        /// </summary>
        public System.Func<C部品, bool> 表示対象 = x => true;
        /// <summary>
        /// Only the panel is supplied; the other base arguments are passed as null, apart from the
        /// boolean.
        /// </summary>
        public C試験台紙(CPanelダブルバッファ oPnl) : base(oPnl, null, null, true, null, null) { }
        protected override bool 表示対象か確認する(C部品 o部品) { return 表示対象(o部品); }
        /// <summary>
        /// Exposes the protected zoom ratio so the zoom test can assert on it.
        /// </summary>
        public float 表示率 { get { return m_f表示率; } }
    }

    /// <summary>
    /// Joins the collection defined above, so these tests never run alongside each other.
    /// </summary>
    [Collection("PartsEngine")]
    public class PartsEngineTests
    {
        /// <summary>
        /// Pixel page units keep one unit of the tests' coordinates equal to one bitmap pixel,
        /// which the pixel-reading and tolerance checks rely on.
        /// </summary>
        private static Graphics 画像のGraphics(Bitmap bmp)
        {
            Graphics grfx = Graphics.FromImage(bmp);
            grfx.PageUnit = GraphicsUnit.Pixel;
            return grfx;
        }

        /// <summary>
        /// Builds a new panel and sheet on each call, so no test inherits another's parts, zoom or
        /// scroll position.
        /// </summary>
        private static C試験台紙 台紙を作成する()
        {
            var pnl = new CPanelダブルバッファ { Size = new Size(400, 300) };
            return new C試験台紙(pnl);
        }

        /// <summary>
        /// Compares each axis to one decimal place, because rotation and scaling give float
        /// results.
        /// </summary>
        private static void 点が近い(PointF expected, PointF actual)
        {
            Assert.Equal(expected.X, actual.X, 1);
            Assert.Equal(expected.Y, actual.Y, 1);
        }

        [Fact]
        public void 種類ごとの部品を作成順の番号で作成し番号か部品で削除する()
        {
            var oレイアウト = new Cレイアウト();
            var a種類 = new[] { e部品種類.e矩形, e部品種類.e円, e部品種類.e楕円, e部品種類.eテキスト, e部品種類.e線分, e部品種類.e連続線 };
            // Every kind is created from the same rectangle, x 10, y 20, width 30, height 40, so
            // the outline points can be checked against it.
            var a部品 = a種類.Select(x => oレイアウト.部品を作成する(x, new RectangleF(10, 20, 30, 40))).ToList();

            Assert.Equal(new[] { typeof(C矩形部品), typeof(C円部品), typeof(C楕円部品), typeof(Cテキスト部品), typeof(C線分部品), typeof(C連続線部品) }, a部品.Select(x => x.GetType()));
            Assert.True(a種類.SequenceEqual(a部品.Select(x => x.m_o部品種類)));
            // Numbers start at 1 and follow creation order across kinds.
            Assert.Equal(new[] { 1, 2, 3, 4, 5, 6 }, a部品.Select(x => x.m_i部品番号));
            // A rectangle gets four corners clockwise from the top-left: (10,20), (10+30,20),
            // (40,20+40), (10,60).
            Assert.Equal(new[] { new PointF(10, 20), new PointF(40, 20), new PointF(40, 60), new PointF(10, 60) }, a部品[0].m_a格点);
            // A line segment keeps only two points, the top-left and bottom-right corners of the
            // rectangle.
            Assert.Equal(new[] { new PointF(10, 20), new PointF(40, 60) }, a部品[4].m_a格点);

            var o表 = new C表部品();
            oレイアウト.カスタム部品を作成する(o表, new RectangleF(0, 0, 5, 5));
            var o固定 = new C矩形部品();
            oレイアウト.固定部品を作成する(o固定, new RectangleF(1, 2, 3, 4), new RectangleF(0, 0, 50, 50));
            var o連続線 = oレイアウト.連続線部品を作成する(new List<PointF> { new PointF(0, 0), new PointF(5, 5), new PointF(10, 0) });
            // Custom, fixed and polyline parts use the same counter, continuing after the six
            // parts above.
            Assert.Equal(new[] { 7, 8, 9 }, new[] { o表.m_i部品番号, o固定.m_i部品番号, o連続線.m_i部品番号 });
            Assert.True(o固定.m_b固定部品か);
            // (4,6) is the bottom-right of the first rectangle (1+3, 2+4), so m_a格点D holds that
            // rectangle's corners and not the second one's.
            Assert.Equal(new PointF(4, 6), o固定.m_a格点D[2]);
            Assert.False(o表.m_b固定部品か);
            Assert.Equal(3, o連続線.m_a格点.Count);

            // Deletion by part and by number both work.
            oレイアウト.部品を削除する(a部品[1]);
            oレイアウト.部品を削除する(8);
            // An unknown number is ignored: the list still holds every other part, and no
            // exception is raised.
            oレイアウト.部品を削除する(99);
            Assert.Equal(new[] { 1, 3, 4, 5, 6, 7, 9 }, oレイアウト.m_a部品.Select(x => x.m_i部品番号));
            // Gets 10, not a freed number, so numbers are never reused after deletion.
            Assert.Equal(10, oレイアウト.部品を作成する(e部品種類.e矩形, new RectangleF(0, 0, 1, 1)).m_i部品番号);
        }

        [Fact]
        public void ヒットテストは一番上の選択できる部品を返し選択は単独と複数とラバーバンドで行う()
        {
            var oレイアウト = new Cレイアウト();
            // The rectangle covers 0..100 and the circle 50..150, so both contain (90,90); the
            // segment runs along y 0 from x 200 to 300.
            var o下 = oレイアウト.部品を作成する(e部品種類.e矩形, new RectangleF(0, 0, 100, 100));
            var o上 = oレイアウト.部品を作成する(e部品種類.e円, new RectangleF(50, 50, 100, 100));
            var o線 = oレイアウト.部品を作成する(e部品種類.e線分, new RectangleF(200, 0, 100, 0));
            using (var bmp = new Bitmap(10, 10))
            using (Graphics grfx = 画像のGraphics(bmp))
            {
                System.Func<C部品, bool> 全部 = x => true;
                // Where parts overlap, the one created later is returned.
                Assert.Same(o上, oレイアウト.ヒットテストする(grfx, new PointF(90, 90), 全部, false));
                Assert.Same(o下, oレイアウト.ヒットテストする(grfx, new PointF(10, 10), 全部, false));
                // The filter is applied before the top-most test, so excluding the circle exposes
                // the rectangle beneath.
                Assert.Same(o下, oレイアウト.ヒットテストする(grfx, new PointF(90, 90), x => x != o上, false));
                Assert.Null(oレイアウト.ヒットテストする(grfx, new PointF(180, 180), 全部, false));
                // The segment is hit 1 pixel off its line but missed 10 pixels off.
                Assert.Same(o線, oレイアウト.ヒットテストする(grfx, new PointF(250, 1), 全部, false));
                Assert.Null(oレイアウト.ヒットテストする(grfx, new PointF(250, 10), 全部, false));

                // With layer -1, the circle no longer takes the hit at (90,90).
                o上.m_iレイヤー = -1;
                Assert.Same(o下, oレイアウト.ヒットテストする(grfx, new PointF(90, 90), 全部, false));
                o上.m_iレイヤー = 0;
                oレイアウト.選択する(o下);
                // With the last argument true, the selected rectangle wins over the circle on top
                // of it.
                Assert.Same(o下, oレイアウト.ヒットテストする(grfx, new PointF(90, 90), 全部, true));

                Assert.Same(o下, oレイアウト.m_o選択部品);
                oレイアウト.選択する(o上);
                Assert.Equal(2, oレイアウト.m_a部品.選択数を取得する());
                // Selecting another part adds to the selection; the first selected part stays in
                // m_o選択部品.
                Assert.Same(o下, oレイアウト.m_o選択部品);
                oレイアウト.選択解除する();
                Assert.Equal(0, oレイアウト.m_a部品.選択数を取得する());
                Assert.Null(oレイアウト.m_o選択部品);

                // The corners are given reversed; the band spans x 40..310 and y -5..160.
                oレイアウト.m_ptfラバーバンド始端 = new PointF(310, -5);
                oレイアウト.m_ptfラバーバンド終端 = new PointF(40, 160);
                oレイアウト.ラバーバンドで部品を選択する(grfx, x => x != o線);
                // Only the circle (50..150) lies wholly inside the band; the rectangle starts at x
                // 0, outside it, and the segment would fit but the filter excludes it.
                Assert.Equal(new[] { false, true, false }, oレイアウト.m_a部品.Select(x => x.m_b選択));
            }
        }

        [Fact]
        public void 表示対象でない部品は描画もヒットもしない()
        {
            C試験台紙 o台紙 = 台紙を作成する();
            var o部品 = (C矩形部品)o台紙.m_oレイアウト.部品を作成する(e部品種類.e矩形, new RectangleF(0, 0, 100, 100));
            o部品.m_o背景色 = Color.Red;
            // Hides just this part through the sheet's override.
            o台紙.表示対象 = x => x != o部品;
            using (var bmp = new Bitmap(200, 200))
            using (Graphics grfx = 画像のGraphics(bmp))
            {
                grfx.Clear(Color.White);
                // Turns off the underlay so that only parts can change the pixel checked below.
                o台紙.m_oレイアウト.m_b下地を描画する = false;
                o台紙.m_oレイアウト.描画する(grfx);
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(50, 50).ToArgb());
                // A hidden part is not hit either, even with the selected-first flag set.
                Assert.Null(o台紙.m_oレイアウト.ヒットテストする(grfx, new PointF(50, 50), x => true, true));

                o台紙.表示対象 = x => true;
                o台紙.m_oレイアウト.描画する(grfx);
                Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(50, 50).ToArgb());
            }
        }

        [Fact]
        public void 選択中の部品だけを移動する()
        {
            var oレイアウト = new Cレイアウト();
            var o移動 = oレイアウト.部品を作成する(e部品種類.e矩形, new RectangleF(0, 0, 10, 10));
            var o残る = oレイアウト.部品を作成する(e部品種類.e矩形, new RectangleF(20, 0, 10, 10));
            oレイアウト.選択する(o移動);
            // The move amount is stored on the layout before 移動する applies it.
            oレイアウト.m_szf移動量 = new SizeF(5, 7);
            using (var bmp = new Bitmap(10, 10))
            using (Graphics grfx = 画像のGraphics(bmp))
            {
                oレイアウト.移動する(grfx);
            }
            Assert.Equal(new PointF(5, 7), o移動.m_a格点[0]);
            // The unselected part keeps its position.
            Assert.Equal(new PointF(20, 0), o残る.m_a格点[0]);
        }

        [Fact]
        public void トラッカーの角ハンドルで選択部品をリサイズする()
        {
            var oレイアウト = new Cレイアウト();
            var o部品 = oレイアウト.部品を作成する(e部品種類.e矩形, new RectangleF(0, 0, 100, 50));
            oレイアウト.選択する(o部品);
            using (var bmp = new Bitmap(200, 200))
            using (Graphics grfx = 画像のGraphics(bmp))
            {
                oレイアウト.描画する(grfx);   // トラッカーのハンドルは描画時に置かれる
                // (100,50) is the bottom-right corner of the 100x50 rectangle, which is handle 2.
                int iハンドル = o部品.トラッカーハンドル上か確認する(new PointF(100, 50));
                Assert.Equal(2, iハンドル);
                // A point 15 above the middle of the top edge gives handle 8, and the interior
                // gives -1.
                Assert.Equal(8, o部品.トラッカーハンドル上か確認する(new PointF(50, -15)));
                Assert.Equal(-1, o部品.トラッカーハンドル上か確認する(new PointF(50, 25)));

                // The handle index and the drag amount are stored on the layout, and the resize
                // then reads them.
                oレイアウト.m_iリサイズIdx = iハンドル;
                oレイアウト.m_szf移動量 = new SizeF(20, 10);
                oレイアウト.選択部品をリサイズする(grfx);
            }
            // Dragging corner 2 by (20,10) moves the right edge to 120 and the bottom to 60, while
            // corner 0 stays at the origin.
            点が近い(new PointF(120, 0), o部品.m_a格点[1]);
            点が近い(new PointF(120, 60), o部品.m_a格点[2]);
            点が近い(new PointF(0, 60), o部品.m_a格点[3]);

            // 高さ0の連続線は高さを変えずに横だけ伸びる
            var o連続線 = oレイアウト.連続線部品を作成する(new List<PointF> { new PointF(0, 0), new PointF(10, 0), new PointF(20, 0) });
            // The width goes from 20 to 25, a factor of 1.25, so x 10 becomes 12.5 and x 20
            // becomes 25.
            o連続線.リサイズする(new SizeF(5, 5), 2);
            点が近い(new PointF(12.5f, 0), o連続線.m_a格点[1]);
            点が近い(new PointF(25, 0), o連続線.m_a格点[2]);
        }

        [Fact]
        public void 終点は負の方位角でも一番近い単位角度に吸着しトラッカーの最少矩形は原点を含まない()
        {
            // The vector (10,-12) points at about -50 degrees; the nearest multiple of 45 is -45.
            var o辺 = new C幾何計算(new PointF(0, 0), new PointF(10, -12));
            o辺.指定角度に終点を吸着させる(45);
            Assert.Equal(-45, o辺.方位角を計算する(), 1);

            var oトラッカー = new Cトラッカー();
            using (var bmp = new Bitmap(10, 10))
            using (Graphics grfx = 画像のGraphics(bmp))
            {
                // The box points span (100,200) to (150,220).
                oトラッカー.リサイズボックスの設定(grfx, new[] { new PointF(100, 200), new PointF(150, 220) });
            }
            // Each side gets a 3-pixel margin: width 50+6=56 and height 20+6=26, starting at
            // (97,197) rather than the origin.
            Assert.Equal(new Rectangle(97, 197, 56, 26), oトラッカー.最少矩形を求める());
        }

        [Fact]
        public void 部品とレイアウトを回転する()
        {
            var oレイアウト = new Cレイアウト();
            var o部品 = oレイアウト.部品を作成する(e部品種類.e矩形, new RectangleF(0, 0, 20, 10));
            // Rotation is about the centre (10,5): corner (0,0), offset (-10,-5), becomes offset
            // (5,-10), which is (15,-5).
            o部品.回転する(90f);
            点が近い(new PointF(15, -5), o部品.m_a格点[0]);
            点が近い(new PointF(5, 15), o部品.m_a格点[2]);

            var o連続線 = oレイアウト.連続線部品を作成する(new List<PointF> { new PointF(0, 0), new PointF(10, 0) });
            // The polyline turns about its midpoint (5,0), so the points end up 5 above and 5
            // below it.
            o連続線.回転する(90f);
            点が近い(new PointF(5, -5), o連続線.m_a格点[0]);
            点が近い(new PointF(5, 5), o連続線.m_a格点[1]);

            oレイアウト.回転する(90f);
            点が近い(new PointF(70000, -10000), oレイアウト.m_a格点[0]);
            // The part's corner ends at an offset of (5,15) from the layout's new first point, so
            // rotating the layout carries its parts with it.
            点が近い(new PointF(70005, -9985), o部品.m_a格点[0]);
        }

        [Fact]
        public void 台紙を拡大縮小しスクロールする()
        {
            C試験台紙 o台紙 = 台紙を作成する();
            o台紙.現在の台紙中央を中心に拡縮する(0.5f);
            Assert.Equal(1.5f, o台紙.表示率, 3);
            for (int i = 0; i < 20; i++)
            {
                // These steps ask for far more shrinking than is left, yet the ratio settles at
                // 0.4, the lower limit it keeps.
                o台紙.現在の台紙中央を中心に拡縮する(-0.1f);
            }
            Assert.Equal(0.4f, o台紙.表示率, 3);

            // スクロール量[ピクセル]だけ描画の原点がずれる（変換行列は論理座標なのでデバイス比率を掛ける）
            using (var bmp = new Bitmap(1, 1))
            using (Graphics grfx = Graphics.FromImage(bmp))
            {
                // The transform is only built here, so it is read once before the scroll and
                // rebuilt after it.
                o台紙.デバイスコンテキストを準備する(grfx);
                Matrix o前 = grfx.Transform;
                o台紙.スクロールする(o台紙.m_scrl横.Value + 40, ScrollOrientation.HorizontalScroll);
                o台紙.デバイスコンテキストを準備する(grfx);
                Matrix o後 = grfx.Transform;
                Assert.Equal(-40, (o後.OffsetX - o前.OffsetX) * o台紙.m_fワールドデバイス比率, 1);
                Assert.Equal(o前.OffsetY, o後.OffsetY, 1);
            }
        }

        [Fact]
        public void 連続線の格点を隣り合う２点の間に追加し２点まで削除する()
        {
            var oレイアウト = new Cレイアウト();
            var o連続線 = oレイアウト.連続線部品を作成する(new List<PointF> { new PointF(0, 0), new PointF(100, 0), new PointF(100, 100) });
            using (var bmp = new Bitmap(10, 10))
            using (Graphics grfx = 画像のGraphics(bmp))
            {
                int iIndex;
                // (102,98) is 2 pixels from point 2 at (100,100) on each axis, which is within the
                // hit tolerance.
                Assert.True(o連続線.格点ヒットテストする(grfx, new PointF(102, 98), out iIndex));
                Assert.Equal(2, iIndex);
                // A point on the line but away from any vertex misses, and the index comes back as
                // -1.
                Assert.False(o連続線.格点ヒットテストする(grfx, new PointF(50, 0), out iIndex));
                Assert.Equal(-1, iIndex);
            }
            Assert.True(o連続線.対象とする格点か確認する(2));
            // Only indexes 0..2 are valid for three points.
            Assert.False(o連続線.対象とする格点か確認する(3));

            // Inserts the midpoint of points 1 and 2, (100,50), between them.
            o連続線.連続した２点の中間に格点を追加する(2, 1);
            Assert.Equal(new[] { new PointF(0, 0), new PointF(100, 0), new PointF(100, 50), new PointF(100, 100) }, o連続線.m_a格点);

            o連続線.m_i選択された格点インデックス = 1;
            o連続線.m_b選択 = false;
            // Clearing the part's selection also resets its selected-point index.
            Assert.Equal(-1, o連続線.m_i選択された格点インデックス);

            string strキャプション, strメッセージ;
            o連続線.削除メッセージを取得する(1, out strキャプション, out strメッセージ);
            // Only checks that the message built for this deletion contains a 2.
            Assert.Contains("2", strメッセージ);
            o連続線.格点を削除する(1);
            o連続線.格点を削除する(0);
            Assert.Equal(new[] { new PointF(100, 50), new PointF(100, 100) }, o連続線.m_a格点);
            // After two deletions only two points remain, and the first is no longer offered for
            // deletion.
            Assert.False(o連続線.削除対象とする格点か確認する(0));
        }

        [Fact]
        public void テキスト部品に文字列を設定し縦書きと横書きを切り替える()
        {
            C試験台紙 o台紙 = 台紙を作成する();
            var oテキスト = new Cテキスト部品();
            // An 8000x2000 frame in sheet units, centred at (4000,1000).
            o台紙.m_oレイアウト.カスタム部品を作成する(oテキスト, new RectangleF(0, 0, 8000, 2000));
            var pnl = new CPanelダブルバッファ { Size = new Size(400, 300) };
            using (Graphics grfx = pnl.CreateGraphics())
            {
                // Prepares the sheet's transform on this Graphics before text is measured with it.
                o台紙.デバイスコンテキストを準備する(grfx);
                oテキスト.文字列を設定する(grfx, "港湾 ab");
                // The string is stored one C文字 per character, including the space.
                Assert.Equal("港湾 ab", string.Concat(oテキスト.m_oテキスト.Select(x => x.m_str文字)));
                Assert.False(oテキスト.最小描画矩形を取得する(grfx).IsEmpty);

                oテキスト.縦書きにする(grfx);
                Assert.True(oテキスト.m_oテキスト.m_b縦書き);
                // Going vertical turns the frame 90 degrees about its centre: corner (0,0), offset
                // (-4000,-1000), moves to offset (1000,-4000), which is (5000,-3000).
                点が近い(new PointF(5000, -3000), oテキスト.m_a格点[0]);

                oテキスト.横書きにする(grfx);
                Assert.False(oテキスト.m_oテキスト.m_b縦書き);
                // Going back to horizontal returns the corner to the origin.
                点が近い(new PointF(0, 0), oテキスト.m_a格点[0]);
            }
        }

        [Fact]
        public void テキストは空行の後の最終行もベースラインを揃え均等配置は長体率があっても枠に合う()
        {
            using (var bmp = new Bitmap(10, 10))
            using (Graphics grfx = 画像のGraphics(bmp))
            {
                var a枠 = new List<PointF> { new PointF(0, 0), new PointF(300, 0), new PointF(300, 200), new PointF(0, 200) };
                var oテキスト = new Cテキスト();
                oテキスト.m_aテキストブロック.Add(new Cテキストブロック { m_oMyフォント = new CMyフォント { m_fフォントサイズ = 20 }, m_strブロック = "ab\n\ncd" });
                oテキスト.m_aテキストブロック.Add(new Cテキストブロック { m_oMyフォント = new CMyフォント { m_fフォントサイズ = 8 }, m_strブロック = "e" });
                oテキスト.初期設定する(a枠);
                oテキスト.テキストを設定する(grfx);
                C文字 d = oテキスト[3], e = oテキスト[4];
                // Adding a character's top and its baseline height gives its baseline; the
                // 20-point d and the 8-point e share one baseline on the last line after the blank
                // line.
                Assert.Equal(d.m_o矩形[0].Y + d.m_fベースライン高さ, e.m_o矩形[0].Y + e.m_fベースライン高さ, 1);

                // 長体率0.5の均等配置は、倍率を掛ける前の幅と高さ(枠の2倍)いっぱいに並ぶ
                var o均等 = new Cテキスト { m_o文字配置 = E文字配置.e均等, m_f長体率 = 0.5f, m_f平体率 = 0.5f };
                o均等.m_aテキストブロック.Add(new Cテキストブロック { m_oMyフォント = new CMyフォント(), m_strブロック = "abc\nd\nef" });
                o均等.初期設定する(a枠);
                o均等.テキストを設定する(grfx);
                RectangleF rc = o均等.最小描画矩形を取得する(grfx);
                // The frame is 300x200, so the unscaled extent is 600x400, within 2 either way.
                Assert.InRange(rc.Width, 598, 602);
                Assert.InRange(rc.Height, 398, 402);
            }
        }

        [Fact]
        public void 表部品は列ごとの最大幅と行ごとの最大高さに揃う()
        {
            var o表 = new C表部品();
            using (var bmp = new Bitmap(10, 10))
            using (Graphics grfx = 画像のGraphics(bmp))
            {
                // Column 0 holds "a" and "cccccccccc" and column 1 holds "bbbbbb" and "d", so
                // column 0 needs the wider width.
                string[,] a文字列 = { { "a", "bbbbbb" }, { "cccccccccc", "d" } };
                for (int i = 0; i < 2; i++)
                {
                    o表.m_a行情報.Add(new C行情報(i, true, false));
                    // Column 0 gets true as its second argument and column 1 gets false.
                    o表.m_a列情報.Add(new C列情報(i, i == 0, false));
                }
                for (int i行 = 0; i行 < 2; i行++)
                {
                    for (int i列 = 0; i列 < 2; i列++)
                    {
                        var oセル = new Cセル { m_i行 = i行, m_i列 = i列 };
                        oセル.m_oテキスト.m_aテキストブロック.Add(new Cテキストブロック { m_oMyフォント = new CMyフォント(), m_strブロック = "" });
                        // The text rectangle starts at 1x1, and setting the string then grows the
                        // cell's outline to fit.
                        oセル.セルのテキスト矩形を指定テキストサイズに設定する(grfx, new SizeF(1, 1));
                        oセル.セルへ文字列を設定し外形を合わせる(grfx, a文字列[i行, i列]);
                        o表.m_aセル.Add(oセル);
                    }
                }
                o表.各セルのサイズを調整する(grfx);
                var a幅 = o表.m_aセル.Select(x => x.m_f幅).ToList();
                // After adjusting, the cells in each column share that column's widest width.
                Assert.Equal(a幅[0], a幅[2], 2);
                Assert.Equal(a幅[1], a幅[3], 2);
                Assert.True(a幅[0] > a幅[1]);
                // Before the column info is checked, the minimum width still counts both columns.
                Assert.Equal(a幅[0] + a幅[1], o表.m_f最小描画幅, 2);

                o表.列情報を確認する();
                Assert.Equal(a幅[0], o表.m_f最小描画幅, 2);   // 非表示の列は幅に入れない

                o表.格点を設定する(new List<PointF> { new PointF(0, 0), new PointF(1, 0), new PointF(1, 1), new PointF(0, 1) });
                o表.最小描画矩形に部品を合わせる(grfx);
                // Fitting moves the right edge to the minimum width and the bottom edge to the
                // minimum height.
                Assert.Equal(a幅[0], o表.m_a格点[1].X, 2);
                Assert.Equal(o表.m_f最小描画高, o表.m_a格点[2].Y, 2);

                // 列情報と行情報がなくてもセルの大きさで揃う
                o表.m_a列情報.Clear();
                o表.m_a行情報.Clear();
                o表.各セルのサイズを調整する(grfx);
                // Without row or column info, cell 2 still takes the width of its column.
                Assert.Equal(a幅[0], o表.m_aセル[2].m_f幅, 2);
            }
        }

        [Fact]
        public void 印刷すると部品の画素が出る()
        {
            C試験台紙 o台紙 = 台紙を作成する();
            // The rectangle covers 1000..3000 in sheet units, so 2000 is inside it and 500 is
            // outside.
            var o部品 = o台紙.m_oレイアウト.部品を作成する(e部品種類.e矩形, new RectangleF(1000, 1000, 2000, 2000));
            o部品.m_o背景色 = Color.Blue;
            using (var bmp = new Bitmap(3100, 3100))
            using (Graphics grfx = Graphics.FromImage(bmp))
            {
                o台紙.印刷する(grfx);
                // 印刷時の論理座標→デバイス座標の対応で、部品の中と外の画素を見る
                PointF ptf中 = C座標変換.LPtoDP(grfx, new PointF(2000, 2000));
                PointF ptf外 = C座標変換.LPtoDP(grfx, new PointF(500, 500));
                Assert.Equal(Color.Blue.ToArgb(), bmp.GetPixel((int)ptf中.X, (int)ptf中.Y).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel((int)ptf外.X, (int)ptf外.Y).ToArgb());
                // The printing flag is cleared again once printing returns.
                Assert.False(o台紙.m_b印刷中);
            }
        }

        [Fact]
        public void ベジエ曲線は格点を通って描く()
        {
            var a格点 = new List<PointF> { new PointF(10, 50), new PointF(50, 10), new PointF(90, 50) };
            var oベジエ = new Cベジエ曲線 { m_o線色 = Color.Black };
            // Init receives a copy, so the list used for the checks below is separate from the
            // curve's own.
            oベジエ.Init(a格点.ToList());
            using (var bmp = new Bitmap(100, 100))
            using (Graphics grfx = Graphics.FromImage(bmp))
            {
                grfx.Clear(Color.White);
                oベジエ.描画する(grfx);
                foreach (PointF ptf in a格点)
                {
                    // The curve passes through every point it was given, not just near them.
                    Assert.NotEqual(Color.White.ToArgb(), bmp.GetPixel((int)ptf.X, (int)ptf.Y).ToArgb());
                }
                // The midpoint of the chord between the two end points stays white, so the curve
                // is not closed or filled.
                Assert.Equal(Color.White.ToArgb(), bmp.GetPixel(50, 50).ToArgb());
            }
        }

        [Fact]
        public void 動作確認はリサイズと回転と移動を見分ける()
        {
            var a前 = new List<PointF> { new PointF(0, 0), new PointF(20, 0), new PointF(20, 10), new PointF(0, 10) };
            PointF[] a回転 = a前.ToArray();
            // Turns the same outline 30 degrees about its centre (10,5).
            C幾何計算.回転と移動を適用する(new PointF(10, 5), 30, ref a回転);

            // Widening from 20 to 30 with the left edge kept is a resize.
            Assert.Equal(E部品動作.eリサイズ, C動作確認.動作を確認する(a前, new List<PointF> { new PointF(0, 0), new PointF(30, 0), new PointF(30, 10), new PointF(0, 10) }));
            Assert.Equal(E部品動作.e回転, C動作確認.動作を確認する(a前, a回転.ToList()));
            // Shifting every point by the same (5,5) is a move.
            Assert.Equal(E部品動作.e移動, C動作確認.動作を確認する(a前, a前.Select(x => x + new SizeF(5, 5)).ToList()));
        }
    }
}
