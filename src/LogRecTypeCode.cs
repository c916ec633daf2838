namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// ログレコード種別
  /// </summary>
  public enum LogRecTypeCode
  {
    /// <summary>
    /// 内部処理
    /// </summary>
    Internal
  }
}
