namespace lorrevia.com.Bridge.Common
{
	/// <summary>
	/// Form Load イベント 全てのコードを処理するメソッドを表します。
	/// </summary>
	/// <param name="sender">
	/// イベントの送信元。
	/// </param>
	public delegate void FormLoadFinalEventHandler(object sender);
}
