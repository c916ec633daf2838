namespace lorrevia.com.Bridge.Common
{
	/// <summary>
	/// フォームサイズチェックイベントを処理するメソッドを表します。
	/// </summary>
	/// <param name="sender">
	/// イベントの送信元。
	/// </param>
	public delegate void FormSizeCheckEventHandler(object sender, FormSizeCheckEventArgs e);
}
