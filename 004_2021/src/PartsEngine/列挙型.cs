namespace PartsEngine
{
	/// <summary>図形の種類</summary>
	public enum E図形種類 { e指定なし, e矩形 }

	/// <summary>文字の縦方向の揃え</summary>
	public enum E文字揃え縦 { e上, e中央, e下 }

	/// <summary>文字の横方向の揃え</summary>
	public enum E文字揃え横 { e左, e中央, e右 }

	/// <summary>文字の配置方法</summary>
	public enum E文字配置 { e標準, e均等, eフィット, e入力配置 }

	/// <summary>部品の種類</summary>
	public enum e部品種類 { e矩形, e円, e楕円, eテキスト, e線分, e連続線 }

	/// <summary>部品の動作</summary>
	public enum E部品動作 { e動作なし, eリサイズ, e回転, e移動 }
}
