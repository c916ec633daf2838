namespace lorrevia.com.Bridge.Common
{
	/// <summary>
	/// フォームサイズ保存イベント引数を提供します。
	/// </summary>
	public class FormSizeSaveEventArgs : System.EventArgs
	{
		/// <summary>
		/// Holds the writer for saving size and position along with the monitor data, so a handler
		/// can store extra values next to the form's own.
		/// </summary>
		private RegWriter m_RegWriter = null;
		private ScreenData m_ScreenData = null;

		/// <summary>
		/// レジストリライタを取得する。
		/// </summary>
		public RegWriter RegWriter
		{
			get
			{
				return this.m_RegWriter;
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
		/// プロパティ初期化付クラスコンストラクタ。
		/// </summary>
		/// <param name="inRegWriter">
		/// レジストリライタ。
		/// </param>
		/// <param name="inScreenData">
		/// スクリーンデータ。
		/// </param>
		internal FormSizeSaveEventArgs(RegWriter inRegWriter, ScreenData inScreenData)
		{
			this.m_RegWriter = inRegWriter;
			this.m_ScreenData = inScreenData;
		}
	}
}
