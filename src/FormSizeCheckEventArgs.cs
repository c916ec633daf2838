namespace lorrevia.com.Bridge.Common
{
	/// <summary>
	/// フォームサイズチェックイベント引数を提供します。
	/// </summary>
	public class FormSizeCheckEventArgs : System.EventArgs
	{
		/// <summary>
		/// Holds the reader for restoring size and position along with the monitor data, so a
		/// handler can check a saved layout against the current screen.
		/// </summary>
		private RegReader m_RegReader = null;
		private ScreenData m_ScreenData = null;
		/// <summary>
		/// Always starts false; a handler sets it to true to report that the saved layout failed
		/// the check.
		/// </summary>
		private bool m_IsError = false;

		/// <summary>
		/// レジストリリーダを取得する。
		/// </summary>
		public RegReader RegReader
		{
			get
			{
				return this.m_RegReader;
			}
		}
		/// <summary>
		/// スクリーンデータを取得する。
		/// </summary>
		public ScreenData ScreenData
		{
			get
			{
				return this.m_ScreenData;
			}
		}
		/// <summary>
		/// エラーフラグを取得・設定する。
		/// </summary>
		public bool IsError
		{
			get
			{
				return this.m_IsError;
			}
			set
			{
				this.m_IsError = value;
			}
		}

		/// <summary>
		/// プロパティ初期化付クラスコンストラクタ。
		/// </summary>
		/// <param name="inRegReader">
		/// レジストリリーダ。
		/// </param>
		/// <param name="inScreenData">
		/// スクリーンデータ。
		/// </param>
		internal FormSizeCheckEventArgs(RegReader inRegReader, ScreenData inScreenData)
		{
			this.m_RegReader = inRegReader;
			this.m_ScreenData = inScreenData;
			this.m_IsError = false;
		}
	}
}
