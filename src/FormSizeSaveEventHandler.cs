namespace lorrevia.com.Bridge.Common
{
	/// <summary>
	/// フォームサイズ保存イベントを処理するメソッドを表します。
	/// </summary>
	public delegate void FormSizeSaveEventHandler(object sender, FormSizeSaveEventArgs e);
}
