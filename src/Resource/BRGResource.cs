namespace lorrevia.com.Bridge.Common.Resource
{
  /// <summary>
  /// ライブラリ共通リソース
  /// </summary>
  public class BRGResource : ResourceBase
  {
    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inResourceName">リソース名</param>
    public BRGResource(string inResourceName)
        : base(inResourceName)
    {
    }
    #endregion
  }
}
