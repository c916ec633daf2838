namespace lorrevia.com.Bridge.Common
{
	/// <summary>
	/// アプリケーション処理結果を提供します。
	/// </summary>
	public enum ApplicationResult : int
	{
		/// <summary>
		/// 正常終了。
		/// </summary>
		Normal = 0,
		/// <summary>
		/// ミューテックスオープンエラー。
		/// </summary>
		MutexError = 11,
		/// <summary>
		/// アプリケーション Run メソッド呼び出し前エラー。
		/// </summary>
		BeforeError = 12,
		/// <summary>
		/// アプリケーション Run メソッド呼び出し前コード内の例外。
		/// </summary>
		BeforeException = 21,
		/// <summary>
		/// アプリケーション Run メソッド呼び出しコード内の例外。
		/// </summary>
		ApplicationException = 22,
		/// <summary>
		/// アプリケーション Run メソッド呼び出し後コード内の例外。
		/// </summary>
		AfterException = 23,
		/// <summary>
		/// アプリケーション Run メソッド呼び出しファイナリ内の例外。
		/// </summary>
		FinallyException = 24,
		/// <summary>
		/// その他の原因による例外。
		/// </summary>
		OtherException = 99
	}
}
