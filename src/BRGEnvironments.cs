namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// 環境情報
  /// </summary>
  public class BRGEnvironments
  {
    #region 定数
    /// <summary>
    /// イベントログのソース名
    /// </summary>
    public const string AppBridgeEventSource = "AppBridge";
    #endregion

    #region 変数
    /// <summary>
    /// システムＣＤ
    /// </summary>
    private readonly string m_SystemCD;
    #endregion

    #region プロパティ
    /// <summary>
    /// システムＣＤ
    /// </summary>
    public string SystemCD { get { return m_SystemCD; } }
    #endregion

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inSystemCD">システムＣＤ</param>
    public BRGEnvironments(string inSystemCD)
    {
      m_SystemCD = inSystemCD;
    }
    #endregion
  }
}
