using System;
using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// スラブ座標値とかお絵描きに使用する各種値を算出
    /// </summary>
    public class IntervalData
    {
        /// <summary>
        /// 図の範囲の始端
        /// </summary>
        public static readonly Point COORD_S = new Point(100, 50);

        /// <summary>
        /// 図の範囲の終端
        /// </summary>
        public static readonly Point COORD_E = new Point(700, 550);

        // 外周部梁面積比
        private const float OUTBEAM_RATE = 0.15f;

        // スラブ比
        private const float SLABSIZE_RATIO = 0.56f;

        // 杭径比
        private const float PILEDIAMETER_RATIO = 0.75f;

        // 全体高さ
        public float AllH { get; set; }

        // 全体幅
        public float AllW { get; set; }

        /// <summary>
        /// 外周梁高さ
        /// </summary>
        public float OutbeamH { get; set; }
        /// <summary>
        /// 外周梁幅
        /// </summary>
        public float OutbeamW { get; set; }
        /// <summary>
        /// 上部外周梁高さ
        /// </summary>
        public float OutbeamHTop { get; set; }
        /// <summary>
        /// 下部外周梁高さ
        /// </summary>
        public float OutbeamHBtm { get; set; }
        /// <summary>
        /// 左部外周梁幅
        /// </summary>
        public float OutbeamWLeft { get; set; }
        /// <summary>
        /// 右部外周梁幅
        /// </summary>
        public float OutbeamWRight { get; set; }

        /// <summary>
        /// スラブ 横間隔
        /// </summary>
        public float SlabIntervalW { get; set; }
        /// <summary>
        /// スラブ 縦間隔
        /// </summary>
        public float SlabIntervalH { get; set; }
        /// <summary>
        /// 梁 縦間隔
        /// </summary>
        public float BeamIntervalH { get; set; }
        /// <summary>
        /// 梁 横間隔
        /// </summary>
        public float BeamIntervalW { get; set; }
        /// <summary>
        /// 杭 縦間隔
        /// </summary>
        public float PileIntervalH { get; set; }
        /// <summary>
        /// 杭 横間隔
        /// </summary>
        public float PileIntervalW { get; set; }

        /// <summary>
        /// スラブのサイズ
        /// </summary>
        public SizeF SlabSize { get; set; }
        /// <summary>
        /// 杭径
        /// </summary>
        public float PileDiameter { get; set; }

        /// <summary>
        /// 座標の座標値を基に必要な値をすべて算出しセットする
        /// </summary>
        /// <param name="divX">横分割数</param>
        /// <param name="divY">縦分割数</param>
        /// <param name="outsideBeam">外周部梁の有無</param>
        public IntervalData(int divX, int divY, OutsideBeam outsideBeam)
        {
            // 図の範囲のサイズ
            Size size = new Size(COORD_E.X - COORD_S.X, COORD_E.Y - COORD_S.Y);

            // 全体高さ
            this.AllH = size.Height;

            // 全体幅
            this.AllW = size.Width;

            // 外周部梁の高さと幅
            this.OutbeamH = (this.AllH / divY) * OUTBEAM_RATE;
            // Each outer beam is 15% of one undivided cell. With the 600 x 500 area, divX 4 and
            // divY 5 give OutbeamW 22.5 and OutbeamH 15. Division counts must be positive; a zero
            // count makes these float values Infinity instead of throwing.
            this.OutbeamW = (this.AllW / divX) * OUTBEAM_RATE;

            // 各辺にかかる外周部梁の高さと幅
            this.OutbeamHTop = outsideBeam.Top ? this.OutbeamH : 0;
            // A side without a beam contributes 0, so the slab grid reaches that edge of the area.
            this.OutbeamHBtm = outsideBeam.Btm ? this.OutbeamH : 0;
            this.OutbeamWLeft = outsideBeam.Left ? this.OutbeamW : 0;
            this.OutbeamWRight = outsideBeam.Right ? this.OutbeamW : 0;

            // 各座標の間隔
            this.SlabIntervalH = (this.AllH - (this.OutbeamHTop + this.OutbeamHBtm)) / divY;
            // Slab cells share what the present beams leave. With all four beams the cell is (600
            // - 45) / 4 = 138.75 wide and (500 - 30) / 5 = 94 high. SlabSize is 56% of that (77.7
            // x 52.64). PileDiameter is 75% of the smaller leftover gap: min(41.36, 61.05) * 0.75
            // = 31.02.
            this.SlabIntervalW = (this.AllW - (this.OutbeamWLeft + this.OutbeamWRight)) / divX;

            // Beam steps are half a slab interval, so alternate steps land on slab edges and slab
            // centres.
            this.BeamIntervalH = this.SlabIntervalH / 2;
            this.BeamIntervalW = this.SlabIntervalW / 2;

            this.PileIntervalH = this.SlabIntervalH;
            this.PileIntervalW = this.SlabIntervalW;

            // スラブのサイズ
            this.SlabSize = new SizeF(
                this.SlabIntervalW * SLABSIZE_RATIO,
                this.SlabIntervalH * SLABSIZE_RATIO);

            // 杭径
            this.PileDiameter = Math.Min(
                this.SlabIntervalH - this.SlabSize.Height,
                this.SlabIntervalW - this.SlabSize.Width) * PILEDIAMETER_RATIO;

        }

    }
}
