//------------------------------------
namespace PartsEngine
//------------------------------------
{
	/// <summary>
	/// テキストブロッククラス
	/// </summary>
	public class Cテキストブロック
	{
		/// <summary>
		/// Font settings applied to the whole block string.
		/// </summary>
		public CMyフォント	m_oMyフォント	{ get; set; }
		/// <summary>
		/// Text stored as one block by 文字列を設定する.
		/// </summary>
		public string		m_strブロック	{ get; set; }
	}
}
