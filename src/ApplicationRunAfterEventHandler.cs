namespace lorrevia.com.Bridge.Common
{
	/// <summary>
	/// アプリケーション Run メソッド呼び出し後イベントを処理するメソッドを表します。
	/// </summary>
	/// <param name="sender">
	/// イベントの送信元。
	/// </param>
	/// <param name="e">
	/// イベント データを格納している EventArgs。
	/// </param>
	public delegate void ApplicationRunAfterEventHandler(object sender, System.EventArgs e);
}
