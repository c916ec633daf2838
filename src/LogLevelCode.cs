namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// ログレベル
  /// </summary>
  public enum LogLevelCode
  {
    /// <summary>
    /// エラー
    /// </summary>
    Error
  }
}
