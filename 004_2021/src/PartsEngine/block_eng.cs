/*
 * Holds point-list shapes (a general figure, a line segment and a four-corner rectangle), a
 * two-point geometry helper that gives direction angles and points offset along or across an edge,
 * static logical/device conversions through a Graphics world transform, and a table part that
 * sizes and draws a grid of cells. Moving and rotating a shape transform a copy of its points with
 * a GDI+ Matrix and store the result through the virtual 格点を設定する, so the rectangle's override
 * rechecks that exactly four corners are present and records the outcome in m_bエラー. Rectangle
 * geometry builds C辺 objects from pairs of corners. The table makes each cell as wide as its
 * column's widest cell and as tall as its row's tallest, consults row and column info for
 * visibility and minimum sizes, and draws cells at running offsets from its first anchor point.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing.Drawing2D;
using System.Drawing;

namespace PartsEngine
{
	/// <summary>
	/// 図形にあたるクラス
	/// </summary>
	public class C図形 : List<PointF>
	{
		/// <summary>
		/// Kind of figure; the base constructor sets e指定なし and C矩形 replaces it with e矩形.
		/// </summary>
		public E図形種類 m_o図形種類 { get; set; }
		/// <summary>
		/// Set by the rectangle's checks when its corner count is wrong; cleared only by the
		/// rectangle's array override of 格点を設定する.
		/// </summary>
		public bool m_bエラー { get; set; }

		public C図形()
		{
			m_o図形種類 = E図形種類.e指定なし;
			m_bエラー = false;
		}

		/// <summary>
		/// 格点を設定する
		/// </summary>
		public void 格点を設定する( List<PointF> a格点 )
		{
			// Goes through the array overload so a subclass override such as C矩形's still runs.
			格点を設定する( a格点.ToArray() );
		}

		/// <summary>
		/// 格点を設定する
		/// </summary>
		public virtual void 格点を設定する( PointF[] ptfs )
		{
			// Replaces the whole point list rather than merging with it.
			Clear();
			foreach ( PointF oPtf in ptfs )
			{
				Add( oPtf );
			}
		}
		public void 移動する( SizeF szf移動量 )
		{
			// Angles and offsets are in the same units as the points; the points are transformed
			// in place on a copy and then stored back.
			Matrix om = new Matrix();
			om.Translate( szf移動量.Width, szf移動量.Height );
			PointF[] ptfs = this.ToArray();
			om.TransformPoints( ptfs );
			om.Dispose();
			// Storing back through the virtual setter lets C矩形 re-validate its corner count after
			// the move.
			格点を設定する( ptfs );
		}
		public void 回転する( PointF ptf中心, float f角度 )
		{
			Matrix om = new Matrix();
			// RotateAt takes degrees and turns about ptf中心, so the centre itself stays fixed.
			om.RotateAt( f角度, ptf中心 );
			PointF[] ptfs = this.ToArray();
			om.TransformPoints( ptfs );
			om.Dispose();
			格点を設定する( ptfs );
		}

		/// <summary>
		/// The base figure has no defined centre and returns (0,0); C矩形 overrides this.
		/// </summary>
		public virtual PointF 中心点を取得する()
		{
			return new PointF();
		}
	}

	public class C線分 : C図形
	{
		public float f長さ
		{
			get {
				// Uses only the first two points, so the list must hold at least two.
				SizeF oサイズ = new SizeF( this[1].X - this[0].X, this[1].Y - this[0].Y );
				return (float)Math.Sqrt( Math.Pow( oサイズ.Width, 2 ) + Math.Pow( oサイズ.Height, 2 ) );
			}
		}
		public C線分( PointF ptf始点, PointF ptf終点 )
		{
      		格点を設定する( new PointF[]{ ptf始点, ptf終点 } );
		}
	}

	/// <summary>
	/// 矩形の図形クラス
	/// </summary>
	public class C矩形 : C図形
	{
		/// <summary>
		/// Corner 0, the point passed as location when the rectangle is built from a location and
		/// size.
		/// </summary>
		public PointF Location
		{
			get { return this[0]; }
		}
		public float Width
		{
			// Measured as the distance from corner 0 to corner 1, so it stays correct after
			// rotation; for example corners (0,0) and (3,4) give 5.
			get { return ( new C辺( this[0], this[1] ) ).f長さ; }
		}
		public float Height
		{
			// Distance from corner 1 to corner 2, the second side.
			get { return ( new C辺( this[1], this[2] ) ).f長さ; }
		}

		/// <summary>
		/// 起点の格点を原点からのオフセットとして返す
		/// </summary>
		public SizeF 起点までのオフセット
		{
			get { return new SizeF( Location.X, Location.Y ); }
		}

		public C矩形()
		{
			this.m_o図形種類 = E図形種類.e矩形;
		}

		/// <summary>
		/// Builds corners clockwise on a y-down screen: top-left, top-right, bottom-right,
		/// bottom-left. It adds them directly rather than through the array override, so m_bエラー is
		/// left unchanged.
		/// </summary>
		public void 格点を設定する( PointF location, SizeF szf )
		{
			Clear();
			Add( location );
			Add( location + new SizeF( szf.Width, 0 ) );	// 上辺の右端へのベクトルを足す
			Add( location + new SizeF( szf.Width, szf.Height ) );			// 右辺の下端へのベクトルを足す
			Add( location + new SizeF( 0f, szf.Height ) );				// 下辺の左端へのベクトルを足す
		}
		public override void 格点を設定する( PointF[] ptfs )
		{
			base.格点を設定する( ptfs );
			// Any count other than four marks the rectangle as an error.
			this.m_bエラー = ( this.Count() != 4 );
		}

		public override PointF 中心点を取得する()
		{
			PointF ptf中心 = new PointF();
			if ( this.Count() == 4 )
			{
				// Midpoint of the diagonal from corner 0 to corner 2; for example (0,0) and (10,6)
				// give (5,3).
				ptf中心 = new PointF( ( this[0].X + this[2].X ) / 2, ( this[0].Y + this[2].Y ) / 2 );	// 左上格点と右下点の平均値を出す
			}
			else
			{
				// With a wrong corner count the result is (0,0) and the error flag is set.
				m_bエラー = true;
			}
			return ptf中心;
		}

		public bool Is回転している( float f指定角度, bool b指定角度にする = false )
		{
			// Called first because it also sets m_bエラー when the corner count is not four, which
			// the next check relies on.
			PointF ptf中心 = this.中心点を取得する();
			if ( m_bエラー )
			{
				return false;
			}
			C辺 o辺 = new C辺( this[0], this[1] );
			// The angle of the side from corner 0 to corner 1, in degrees from the x axis.
			float f角度 = o辺.方位角を計算する();

			// True means the rectangle is rotated away from the target angle by 0.001 degrees or
			// more.
			bool bResult = !C幾何計算.等しいか判定する( f角度, f指定角度 );

			if ( bResult & b指定角度にする )
			{
				PointF[] a格点 = this.ToArray();
				// Rotates every corner about the centre by the remaining difference; for example a
				// side at 30 with a target of 90 turns by 60.
				C幾何計算.回転と移動を適用する( ptf中心, ( f指定角度 - f角度 ), ref a格点 );
				格点を設定する( a格点 );
			}
			return bResult;
		}

		public bool 指定角度へ矩形を変換する( float f指定角度 )
		{
			bool b = true;
			Is回転している( f指定角度, b );
			// Rotation is always requested; the return value is the error flag, so true means the
			// rectangle did not have four corners.
			return m_bエラー;
		}

		/// <summary>
		/// 第２格点 - 第１格点で方位角を求める
		/// </summary>
		public float 方位角を計算する()
		{
			C辺 o辺 = new C辺( this[0], this[1] );
			// Same angle that Is回転している compares against.
			return ( o辺.方位角を計算する() );
		}

		/// <summary>
		/// 矩形の右上格点を返す
		/// </summary>
		/// <returns>格点2</returns>
		public PointF 右上格点を取得する()
		{
			PointF upt格点2 = new PointF();
			if ( this.Count() >= 2 )
			{
				// Corner 1 in the order used by the location-and-size setter.
				upt格点2 = this[1];
			}
			else
			{
				m_bエラー = true;
			}
			return ( upt格点2 );
		}

		/// <summary>
		/// 矩形の右下格点を返す
		/// </summary>
		/// <returns>格点3</returns>
		public PointF 右下格点を取得する()
		{
			PointF upt格点3 = new PointF();
			if ( this.Count() >= 3 )
			{
				upt格点3 = this[2];
			}
			else
			{
				// Too few corners give (0,0) and set the error flag.
				m_bエラー = true;
			}
			return ( upt格点3 );
		}


		/// <summary>
		/// 縦辺方向に伸び縮みさせる
		/// </summary>
		public void 縦辺方向に移動する( float f移動量 )
		{
			// 右辺を伸ばす
			C辺 o右辺 = new C辺( this[1], this[2] );
			// Both right-side corners are computed from o右辺, which was built from the original
			// coordinates before either corner is replaced. Corner 1 moves f移動量 in the
			// corner-1-to-corner-2 direction, and corner 2 moves f移動量 the same way.
			this[1] = o右辺.格点1を伸ばした点を取得する( -f移動量 );
			this[2] = o右辺.格点2を伸ばした点を取得する( f移動量 );

			// 左辺を伸ばす
			C辺 o左辺 = new C辺( this[0], this[3] );
			// The left side works the same way using corners 0 and 3; the rectangle needs all four
			// corners.
			this[0] = o左辺.格点1を伸ばした点を取得する( -f移動量 );
			this[3] = o左辺.格点2を伸ばした点を取得する( f移動量 );
		}

		public bool ヒットテストする( PointF ptf, Graphics grfx )
		{
			using ( GraphicsPath oPath = new GraphicsPath() )
			{
				// The corners form a closed polygon; IsVisible tests the point against it using
				// the given Graphics.
				oPath.AddPolygon( this.ToArray() );
				return oPath.IsVisible( ptf, grfx );
			}
		}

	}

	public class C辺: C幾何計算
	{
		/// <summary>
		/// Caches the vector and length between the two points once, at construction.
		/// </summary>
		public C辺( PointF ptf1, PointF ptf2 ):base( ptf1, ptf2 ){}
	}


	public class C幾何計算
	{
		/// <summary>
		/// Tolerance value; 等しいか判定する uses its own literal 0.001.
		/// </summary>
		private float fEps = 0.001f;
		/// <summary>
		/// Vector from point 1 to point 2; the angle calculations read this field, not the points.
		/// </summary>
		public SizeF oサイズ;
		public float f長さ;
		public PointF ptf格点1 = new PointF( 0f, 0f );
		public PointF ptf格点2 = new PointF( 0f, 0f );

		public C幾何計算( PointF ptf1, PointF ptf2 )
		{
			ptf格点1 = ptf1;
			ptf格点2 = ptf2;
			oサイズ = new SizeF( ptf格点2.X - ptf格点1.X, ptf格点2.Y - ptf格点1.Y );
			f長さ = (float)Math.Sqrt( Math.Pow( oサイズ.Width, 2 ) + Math.Pow( oサイズ.Height, 2 ) );
		}

		/// <summary>
		/// fEpsの誤差で等しいかどうか
		/// </summary>
		public static bool 等しいか判定する( float f値1, float f値2 )
		{
			// Absolute tolerance; for example 45.0005 and 45 count as equal, while 45.002 and 45
			// do not.
			return ( Math.Abs( f値1 - f値2 ) < 0.001f );
		}

		public float 方位角を計算する()
		{
			// Atan2 of the cached vector in degrees, from -180 to 180; a zero-length edge gives 0.
			return (float)( Math.Atan2( oサイズ.Height , oサイズ.Width ) *180.0 / Math.PI );
		}
		/// <summary>
		/// 格点１を伸ばした点を求める
		/// </summary>
		public PointF 格点1を伸ばした点を取得する( float f距離 )
		{
			float f回転角 = this.方位角を計算する();
			// The distance is negated, so a positive argument moves point 1 back against the
			// direction from point 1 to point 2.
			return ( 回転と移動を適用する( ptf格点1, f回転角, -f距離 ) );
		}

		/// <summary>
		/// 格点２を伸ばした点を求める
		/// </summary>
		public PointF 格点2を伸ばした点を取得する( float f距離 )
		{
			float f回転角 = this.方位角を計算する();
			return ( 回転と移動を適用する( ptf格点2, f回転角, f距離 ) );
		}
		/// <summary>
		/// 中心へ向かって回転した点を求める
		/// </summary>
		public PointF 回転と移動を適用する( PointF ptf中心, float f角度, float f距離 )
		{
			Matrix om = new Matrix();
			om.RotateAt( f角度, ptf中心 );
			om.Translate( f距離, 0 );
			PointF[] pts = new PointF[] { ptf中心 };
			om.TransformPoints( pts );
			om.Dispose();
			return pts[0];
		}
		/// <summary>
		/// Rotates the array's points in place about ptf中心 by f角度 degrees.
		/// </summary>
		public static void 回転と移動を適用する( PointF ptf中心, float f角度, ref PointF[] pts )
		{
			Matrix om = new Matrix();
			om.RotateAt( f角度, ptf中心 );
			om.TransformPoints( pts );
			om.Dispose();
		}

		/// <summary>
		/// 中心の垂線上を求める
		/// </summary>
		public PointF 垂線上の座標を求める( PointF ptf中心, float f距離 )
		{
			// Adding 90 degrees gives the direction perpendicular to the edge, and the point lies
			// f距離 along it from ptf中心.
			float f回転角 = this.方位角を計算する() + 90;
			return ( 回転と移動を適用する( ptf中心, f回転角, f距離 ) );
		}
		/// <summary>
		/// 線分の長さを求める
		/// </summary>
		public float 長さを求める()
		{
			return (float)Math.Sqrt( ( oサイズ.Width * ( oサイズ.Width ) + oサイズ.Height * oサイズ.Height ) );
		}

		/// <summary>
		/// 格点2を指定角度に吸着させる
		/// </summary>
		public void 指定角度に終点を吸着させる( float f指定角度 )
		{
			float f距離 = (float)Math.Sqrt( ( oサイズ.Width * ( oサイズ.Width ) + oサイズ.Height * oサイズ.Height ) );
			float f辺角度 = 方位角を計算する();
			// The angle step is truncated to a whole number of degrees, and so is the edge angle
			// on the next line.
			int i単位 = (int)f指定角度;
			// Adding half the step before flooring rounds to the nearest multiple; for example
			// step 45 and edge 100 give 122, floor(122/45)=2, so 90.
			int i角度 = (int)f辺角度 + ( i単位 / 2 );
			i角度 = (int)Math.Floor( (double)i角度 / i単位 );
			i角度 *= i単位;
			// The end point is put back at the original length from point 1, so f長さ still matches.
			ptf格点2 = 回転と移動を適用する( ptf格点1, i角度, f距離 );
			// Refreshed so later angle calls see the snapped direction.
			oサイズ = new SizeF( ptf格点2.X - ptf格点1.X, ptf格点2.Y - ptf格点1.Y );
		}
	}

	public class C座標変換
	{
		// X座標
		public static float LPtoDP( Graphics grfx, float fValue )
		{
			// Zero counts as negative here.
			float f符号 = fValue > 0 ? 1.0f : -1.0f;

			PointF[] pts = new PointF[] { new PointF( 0, 0 ), new PointF( fValue, 0 ) };
			// 空間は論理座標を指定するが、左端(0)、右端(fValue)の水平オフセットは垂直オフセットの影響を受けないと思われる
			LPtoDP( grfx, pts );
			// Takes the length of the transformed horizontal span, so a rotated world transform
			// still yields the span's size, with the input's sign reapplied.
			return ( new C辺( pts[0], pts[1] ) ).f長さ * f符号;
		}
		/// <summary>
		/// 座標変換論理->デバイス
		/// </summary>
		public static PointF LPtoDP( Graphics grfx, Point pt )
		{
			PointF ptf = new PointF( pt.X, pt.Y );
			return LPtoDP( grfx, ptf );
		}
		/// <summary>
		/// 座標変換論理->デバイス
		/// </summary>
		public static PointF LPtoDP( Graphics grfx, PointF ptf )
		{
			PointF[] pts = new PointF[]{ptf};
			// Device is the destination space and World the source, so world coordinates become
			// device pixels using the Graphics transform.
			grfx.TransformPoints( CoordinateSpace.Device, CoordinateSpace.World, pts );
			return pts[0];
		}
		/// <summary>
		/// 座標変換論理->デバイス
		/// </summary>
		public static void LPtoDP( Graphics grfx, PointF [] ptfs )
		{
			grfx.TransformPoints( CoordinateSpace.Device, CoordinateSpace.World, ptfs );
		}
		/// <summary>
		/// 座標変換論理->デバイス
		/// </summary>
		public static RectangleF LPtoDP( Graphics grfx, RectangleF rtf )
		{
			// 矩形を座標変換する
			PointF ptf = LPtoDP( grfx, rtf.Location );
			// The size goes through the SizeF overload, so it is transformed as a vector and not
			// moved by the translation part.
			SizeF szf = LPtoDP( grfx, rtf.Size );
			return new RectangleF( ptf, szf );
		}
		/// <summary>
		/// 座標変換論理->デバイス
		/// </summary>
		public static SizeF LPtoDP( Graphics grfx, SizeF szf )
		{
			PointF[] pts = new PointF[] { new PointF( 0, 0 ), new PointF( szf.Width, szf.Height ) };
			// 空間は論理座標を指定するが、
			// 左上(0,0)、右下(szf.Width,szf.Height)の論理座標のオフセットを計算する
			LPtoDP( grfx, pts );
			// Returns the difference of the two transformed points, so the components may be
			// negative under rotation or mirroring.
			return ( new C辺( pts[0], pts[1] ) ).oサイズ;
		}


		/// <summary>
		/// 座標変換デバイス->論理
		/// </summary>
		public static float DPtoLP( Graphics grfx, float fValue )
		{
			float f符号 = fValue > 0 ? 1.0f : -1.0f;

			PointF[] pts = new PointF[] { new PointF( 0, 0 ), new PointF( fValue, 0 ) };
			// 空間はデバイス座標を指定するが、左端(0)、右端(fValue)の水平オフセットは垂直オフセットの影響を受けないと思われる
			DPtoLP( grfx, pts );
			// Inverse of the float LPtoDP: the length of the span converted back to world units,
			// with the sign reapplied.
			return ( new C辺( pts[0], pts[1] ) ).f長さ * f符号;

		}

		/// <summary>
		/// 座標変換デバイス->論理
		/// </summary>
		/// <returns>論理座標</returns>
		public static PointF DPtoLP( Graphics grfx, Point pt )
		{
			PointF ptf = new PointF( pt.X, pt.Y );
			return DPtoLP( grfx, ptf );
		}

		/// <summary>
		/// 座標変換デバイス->論理
		/// </summary>
		/// <returns>論理座標</returns>
		public static PointF DPtoLP( Graphics grfx, PointF ptf )
		{
			PointF[] pts = new PointF[] { ptf };
			// World is the destination and Device the source, the reverse of LPtoDP.
			grfx.TransformPoints( CoordinateSpace.World, CoordinateSpace.Device, pts );
			return pts[0];
		}
		/// <summary>
		/// 座標変換デバイス->論理
		/// </summary>
		public static void DPtoLP( Graphics grfx, PointF[] ptfs )
		{
			grfx.TransformPoints( CoordinateSpace.World, CoordinateSpace.Device, ptfs );
		}

		/// <summary>
		/// 座標変換デバイス->論理
		/// </summary>
		/// <returns>論理座標</returns>
		public static RectangleF DPtoLP( Graphics grfx, RectangleF rtf )
		{
			// 矩形を座標変換する
			PointF ptf = DPtoLP( grfx, rtf.Location );
			SizeF szf = DPtoLP( grfx, rtf.Size );
			return new RectangleF( ptf, szf );
		}
		/// <summary>
		/// 座標変換デバイス->論理
		/// </summary>
		/// <returns>論理座標</returns>
		public static SizeF DPtoLP( Graphics grfx, SizeF szf )
		{
			PointF[] pts = new PointF[] { new PointF( 0, 0 ), new PointF( szf.Width, szf.Height ) };
			// 空間はデバイス座標を指定するが、
			// 左上(0,0)、右下(szf.Width,szf.Height)の論理座標のオフセットを計算する
			DPtoLP( grfx, pts );
			return ( new C辺( pts[0], pts[1] ) ).oサイズ;
		}
	}

	public class C表部品: C部品
	{
		/// <summary>
		/// Both flags stay false until 行情報を確認する or 列情報を確認する is called; only then do the minimum
		/// sizes honour hidden rows or columns.
		/// </summary>
		private bool m_b行情報確認済み;
		private bool m_b列情報確認済み;
		public List<Cセル> m_aセル { get; set; }
		public List<C行情報> m_a行情報 { get; set; }
		public List<C列情報> m_a列情報 { get; set; }
		public Color m_oFillColor { get; set; }
		/// <summary>
		/// 最小描画する時の駆動になる表の幅を返す
		/// </summary>
		public float m_f最小描画幅
		{
			get
			{
				float f幅 = 0;
				if ( m_b列情報確認済み )
				{
					// 1行目のセルの内、表示する列の幅を合計する
					f幅 = ( from セル in m_aセル join 列情報 in m_a列情報 on セル.m_i列 equals 列情報.m_i列 where セル.m_i行 == 0 && 列情報.m_b表示 select セル ).Sum( セル => セル.m_f幅 );
				}
				else
				{
					// Without checked column info every row-0 cell counts.
					f幅 = ( from セル in m_aセル where セル.m_i行 == 0 select セル.m_f幅 ).Sum();
				}
				return f幅;
			}
		}

		/// <summary>
		/// 最小描画する時の駆動になる表の高さを返す
		/// </summary>
		public float m_f最小描画高
		{
			get
			{
				float f高 = 0;
				if ( m_b行情報確認済み )
				{
					// 1列！！！目のセルの内、表示する行の高さを合計する
					f高 = ( from セル in m_aセル join 行情報 in m_a行情報 on セル.m_i行 equals 行情報.m_i行 where セル.m_i列 == 0 && 行情報.m_b表示 select セル ).Sum( セル => セル.m_f高 );
				}
				else
				{
					f高 = ( from セル in m_aセル where セル.m_i列 == 0 select セル.m_f高 ).Sum();
				}
				return f高;
			}
		}

		public C表部品(): base()
		{
			m_aセル = new List<Cセル>();
			m_a行情報 = new List<C行情報>();
			m_a列情報 = new List<C列情報>();
			m_oFillColor = Color.White;
		}
		/// <summary>
		/// 行情報が設定されているかどうかを調べる
		/// </summary>
		public void 行情報を確認する()
		{
			// True only when the number of distinct row indexes in the cells equals the number of
			// row info entries.
			m_b行情報確認済み = ( m_aセル.GroupBy( セル => セル.m_i行 ).Count() == m_a行情報.Count() );
		}
		public void 列情報を確認する()
		{
			m_b列情報確認済み = ( m_aセル.GroupBy( セル => セル.m_i列 ).Count() == m_a列情報.Count() );
		}

		/// <summary>
		/// 設計上の外枠を返す
		/// </summary>
		public override RectangleF 最小描画矩形を取得する( Graphics grfx )
		{
			// Anchored at the first base point; the size comes from the two minimum-size
			// properties.
			return new RectangleF( m_a格点[0], new SizeF( m_f最小描画幅, m_f最小描画高 ) );
		}

		/// <summary>
		/// 列ごとに最大の幅、行ごとの最大高さを求める
		/// </summary>
		public void 各セルのサイズを調整する( Graphics grfx )
		{
			var a列最大セルサイズ =
				from セル in m_aセル
				group セル by セル.m_i列 into o列グループ
				select new {
					i列 = o列グループ.Key,
					f最大セル幅 = Math.Max( o列グループ.Max( セル => セル.m_f幅 ), C座標変換.DPtoLP( grfx, ( from 列 in m_a列情報 where 列.m_i列 == o列グループ.Key select 列.m_f最小セル幅 ).FirstOrDefault() ) )
				};

			var a行最大セルサイズ =
				from セル in m_aセル
				group セル by セル.m_i行 into o行グループ
				select new {
					i行 = o行グループ.Key,
					f最大セル高さ = Math.Max( o行グループ.Max( セル => セル.m_f高 ), C座標変換.DPtoLP( grfx, ( from 行 in m_a行情報 where 行.m_i行 == o行グループ.Key select 行.m_f最小セル高さ ).FirstOrDefault() ) )
				};

			// These queries are deferred, so they are evaluated again for each cell against the
			// current cell sizes.
			foreach ( Cセル oセル in m_aセル )
			{
				var elm行 = from elm in a行最大セルサイズ where elm.i行 == oセル.m_i行 select elm;
				var elm列 = from elm in a列最大セルサイズ where elm.i列 == oセル.m_i列 select elm;
				// Every cell in a column gets the same width and every cell in a row the same
				// height.
				oセル.セルのテキスト矩形を指定セルサイズから設定する( grfx, new SizeF( elm列.First().f最大セル幅, elm行.First().f最大セル高さ ) );
			}

		}

		/// <summary>
		/// 行ごとの最大高さを求める
		/// </summary>
		public void 各行高さを調整する( Graphics grfx )
		{
			var a行最大セルサイズ =
				from セル in m_aセル
				group セル by セル.m_i行 into o行グループ
				select new {
					i行 = o行グループ.Key,
					f最大セル高さ = o行グループ.Max( セル => セル.m_f高 )
				};

			foreach ( Cセル oセル in m_aセル )
			{
				var elm = from e in a行最大セルサイズ where e.i行 == oセル.m_i行 select e;
				// Each cell keeps its own width; only the height is evened out across the row.
				oセル.セルのテキスト矩形を指定セルサイズから設定する( grfx, new SizeF( oセル.m_f幅, elm.First().f最大セル高さ ) );
			}

		}
		public override void 固定部品のフォント情報を変更する( Graphics grfx )
		{
			// フォントサイズを再設定する。
			foreach ( Cセル セル in m_aセル )
			{
				foreach ( Cテキストブロック oテキストブロック in セル.m_oテキスト.m_aテキストブロック )
				{
					// Font sizes are reset before resizing because the cell sizes depend on the
					// text.
					セル.フォントサイズを再設定する( grfx, oテキストブロック );
				}
			}
			// 列ごとに最大の幅、行ごとに最大の高さを求める
			各セルのサイズを調整する( grfx );

			// Runs after the cells are resized so the part fits the new minimum rectangle.
			最小描画矩形に部品を合わせる( grfx );
		}

		/// <summary>
		/// 表を描画する
		/// </summary>
		protected virtual void 表を描画する( Graphics grfx, PointF[] ptfs )
		{
			var szf = 最小描画矩形を取得する( grfx );
			// The fill covers the minimum size placed at the given anchor rather than at the
			// stored base point.
			RectangleF rtf = new System.Drawing.RectangleF( ptfs[0].X, ptfs[0].Y, szf.Width, szf.Height );
			using ( SolidBrush ob = new SolidBrush( m_oFillColor ) )
			{
				grfx.FillRectangle( ob, rtf );
			}
			// 外枠線を描く
			using ( Pen op = new Pen( Color.Black, 0 ) )
			{
				float y = 0;
				// Rows are visited in the order their first cell appears in m_aセル.
				var i行 = from セル in m_aセル group セル by セル.m_i行;
				foreach ( var セル in i行 )
				{
					// 行に含まれるセルが０以上なら
					if ( セル.Count() > 0 )
					{
						Cセル oセル = セル.First();
						// 行情報にセルと同じ行インデックスが存在する
						var 行情報 = from 行 in m_a行情報 where 行.m_i行 == oセル.m_i行 select 行;
						// 行情報があり非表示に設定されているならこの行をスキップする
						if ( 行情報.Count() > 0 && 行情報.First().m_b表示 == false )
						{
							// A hidden row is skipped without advancing y, so later rows move up.
							continue;
						}
					}
					// 行ごとにx=0から始める
					float x = 0;
					foreach ( var oセル in セル )
					{
						// ヘッダ列を非表示設定したなら見えないようにする
						var 列情報 = from 列 in m_a列情報 where 列.m_i列 == oセル.m_i列 select 列;
						// 列情報が１つ以上無いか、列情報が１つ以上あり最初の列情報が表示するに設定されているか
						if ( 列情報.Count() <= 0 || 列情報.First().m_b表示 == true )
						{
							// 絶対回転するのではなく開始点を絶対移動させてから、相対移動（平行移動）&相対回転
							PointF[] pts;
							pts = oセル.m_o矩形の格点.ToArray();
							using ( Matrix o = new Matrix() )
							{
								o.Translate( ptfs[0].X, ptfs[0].Y );
								// Places the cell at the anchor plus the running offset of the
								// cells already drawn.
								o.Translate( x, y );
								o.TransformPoints( pts );
							}
							// Draws only three sides from corner 1 through 3; the rectangle drawn
							// at the end closes the outer top and left edges.
							grfx.DrawLines( op, new PointF[]{ pts[1], pts[2], pts[3] });
							// 文字列描画
							using ( Matrix o = new Matrix() )
							{
								// Shifts the corners by the cell's paddings so the text starts
								// inside the cell.
								o.Translate( oセル.m_fパディング左L + oセル.m_fパディングL, oセル.m_fパディング上L + oセル.m_fパディングL );
								o.TransformPoints( pts );
							}

							oセル.m_oテキスト.描画する( grfx, pts.ToList() );
							x += oセル.m_f幅;
						}
					}
					// The row advances by the height of its first cell.
					y += セル.First().m_f高;
				}
			grfx.DrawRectangle( op, ptfs[0].X, ptfs[0].Y, szf.Width, szf.Height );
			}
		}

		/// <summary>
		/// 描画する
		/// </summary>
		public override void 描画する( Graphics grfx, List<PointF> a格点 = null )
		{
			PointF[] pts = null;
			if ( a格点 == null )
			{
				// With no points passed in, the table is drawn at its stored base points; the base
				// drawing still receives the original argument.
				pts = this.m_a格点.ToArray();
			}
			else
			{
				pts = a格点.ToArray();
			}

			表を描画する( grfx, pts );

			base.描画する( grfx, a格点 );
		}
	}

	/// <summary>
	/// 行情報クラス
	/// </summary>
	public class C行情報
	{
		public int m_i行 { get; set; }
		public bool m_b表示 { get; set; }
		public bool m_bヘッダ行 { get; set; }
		public E文字揃え縦 m_o文字揃え縦 { get; set; }
		public float m_fパディング上D { get; set; }
		public float m_fパディング下D { get; set; }
		public float m_f最小セル高さ { get; set; }
		public C行情報( int i行, bool b表示, bool bヘッダ行 )
		{
			m_i行 = i行; m_b表示 = b表示;
			// New rows default to vertically centred text with no padding or minimum height.
			m_bヘッダ行 = bヘッダ行; m_o文字揃え縦 = E文字揃え縦.e中央;
			m_fパディング上D = 0; m_fパディング下D = 0;
			m_f最小セル高さ = 0;
		}
	}

	/// <summary>
	/// 列情報クラス
	/// </summary>
	public class C列情報
	{
		public int m_i列 { get; set; }
		public bool m_b表示 { get; set; }
		public bool m_bヘッダ列 { get; set; }
		public E文字揃え横 m_o文字揃え横 { get; set; }
		public float m_fパディングD { get; set; }
		public float m_fパディング左D { get; set; }
		public float m_fパディング右D { get; set; }
		public float m_f最小セル幅 { get; set; }

		public C列情報( int i列, bool b表示, bool bヘッダ列, E文字揃え横 o文字揃え横 = E文字揃え横.e中央 )
		{
			m_i列 = i列; m_b表示 = b表示;
			m_bヘッダ列 = bヘッダ列; m_o文字揃え横 = o文字揃え横;
			m_fパディングD = 0; m_fパディング左D = 0; m_fパディング右D = 0;
			// New columns default to no padding and no minimum width; alignment defaults to
			// centred unless given.
			m_f最小セル幅 = 0;
		}
	}
}
