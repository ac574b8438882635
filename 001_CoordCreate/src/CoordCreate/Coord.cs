using System.Drawing;

namespace Fennorio.CoordCreate
{
    /// <summary>
    /// 形状情報の図上に表示する座標情報を保持するクラス
    /// </summary>
    public class Coord
    {
        /// <summary>
        /// 要素名
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 座標
        /// </summary>
        public Point Pt { get; set; }

        /// <summary>
        /// 部材マーク
        /// </summary>
        public string Mark { get; set; }

        /// <summary>
        /// 部位区分コード
        /// </summary>
        public int BuiKubunCD { get; set; }

        /// <summary>
        /// 初期化
        /// </summary>
        public Coord()
        : this("", new Point(0, 0))
        { }

        /// <summary>
        /// 初期化
        /// </summary>
        public Coord(string name, Point pt, string mark = "", int buiKubunCD = 0)
        {
            // Mark defaults to an empty string and BuiKubunCD to 0. MakeUpperL passes its part
            // code (1 or 2); the other Make classes omit it, leaving 0.
            this.Name = name;
            this.Pt = pt;
            this.Mark = mark;
            this.BuiKubunCD = buiKubunCD;
        }
    }
}
