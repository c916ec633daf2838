namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// 通信制御基底クラス
  /// </summary>
  public class HttpControlBase
  {
    #region 列挙
    /// <summary>
    /// 処理モード
    /// </summary>
    public enum ProcessModeCode
    {
      /// <summary>
      /// クライアントのみ
      /// </summary>
      ClientOnly
    }
    #endregion

    #region 変数
    /// <summary>
    /// 処理モード
    /// </summary>
    private static ProcessModeCode s_ProcessMode;
    #endregion

    #region プロパティ
    /// <summary>
    /// 処理モード
    /// </summary>
    public static ProcessModeCode ProcessMode { get { return s_ProcessMode; } set { s_ProcessMode = value; } }
    #endregion
  }
}
