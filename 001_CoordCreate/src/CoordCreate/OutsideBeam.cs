using System;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// 外周部の梁を構成するかどうかのフラグ
    /// </summary>
    public class OutsideBeam
    {
        /// <summary>
        /// オリジナルのビットフラグ値の最大値(ユーティリティではビットフラグはこの上限を超えては利用していない)
        /// </summary>
        private const int FLAG_LIMIT = 0xF;

        /// <summary>
        /// 上部の梁のビットフラグ
        /// </summary>
        private const int FLAG_TOP = 0x8;

        /// <summary>
        /// 下部の梁のビットフラグ
        /// </summary>
        private const int FLAG_BTM = 0x4;

        /// <summary>
        /// 左部の梁のビットフラグ
        /// </summary>
        private const int FLAG_LEFT = 0x2;

        /// <summary>
        /// 右部の梁のビットフラグ
        /// </summary>
        private const int FLAG_RIGHT = 0x1;

        /// <summary>
        /// どの梁もない状態のビットフラグ
        /// </summary>
        private const int FLAG_NONE = 0x0;

        /// <summary>
        /// 上部があるかどうか
        /// </summary>
        public bool Top { get; set; }

        /// <summary>
        /// 下部があるかどうか
        /// </summary>
        public bool Btm { get; set; }

        /// <summary>
        /// 左部があるかどうか
        /// </summary>
        public bool Left { get; set; }

        /// <summary>
        /// 右部があるかどうか
        /// </summary>
        public bool Right { get; set; }

        /// <summary>
        /// コンストラクタ 外周部の梁構成をboolで指定
        /// </summary>
        /// <param name="top">上部があるか</param>
        /// <param name="btm">下部があるか</param>
        /// <param name="left">左部があるか</param>
        /// <param name="right">右部があるか</param>
        public OutsideBeam(bool top, bool btm, bool left, bool right)
        {
            setOutsideflag(top, btm, left, right);
        }

        /// <summary>
        /// コンストラクタ オリジナルの外周部梁ビットフラグを適用する
        /// </summary>
        /// <param name="outsideflag">ビットフラグ値</param>
        public OutsideBeam(int outsideflag)
        {
            // Values outside 0..15 only print a message. All four sides stay false, so the object
            // acts as having no outer beams and getOutsideflagDBValue returns 0.
            if (outsideflag < 0 || FLAG_LIMIT < outsideflag)
            {
                Console.WriteLine("外周部梁部材のビットフラグの値(" + outsideflag + ")が不正です");
                return;
            }

            // Bit 8 is Top, 4 is Btm, 2 is Left and 1 is Right: 0xA (10) sets Top and Left.
            Top = (outsideflag & FLAG_TOP) != 0;
            Btm = (outsideflag & FLAG_BTM) != 0;
            Left = (outsideflag & FLAG_LEFT) != 0;
            Right = (outsideflag & FLAG_RIGHT) != 0;
        }

        /// <summary>
        /// 外周部梁のビットフラグを設定
        /// </summary>
        /// <param name="top">上部があるか</param>
        /// <param name="btm">下部があるか</param>
        /// <param name="left">左部があるか</param>
        /// <param name="right">右部があるか</param>
        public void setOutsideflag(bool top, bool btm, bool left, bool right)
        {
            this.Top = top;
            this.Btm = btm;
            this.Left = left;
            this.Right = right;
        }

        /// <summary>
        /// 外周部梁のビットフラグをDB登録用の値にして返却
        /// </summary>
        /// <returns>DB登録用の外周部梁ビットフラグの値</returns>
        public int getOutsideflagDBValue()
        {
            int bit = FLAG_NONE;

            // The flags are distinct bits, so adding them equals OR and the result always lies in
            // 0..15. Top plus Left gives 10, which round-trips through the int constructor.
            bit += this.Top ? FLAG_TOP : FLAG_NONE;
            bit += this.Btm ? FLAG_BTM : FLAG_NONE;
            bit += this.Left ? FLAG_LEFT : FLAG_NONE;
            bit += this.Right ? FLAG_RIGHT : FLAG_NONE;

            return bit;
        }
    }
}
