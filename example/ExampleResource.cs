using lorrevia.com.Bridge.Common.Resource;

namespace BRGWinFormExample
{
  /// <summary>
  /// サンプルのリソース(ExampleMessages.resx)
  /// </summary>
  public class ExampleResource : ResourceBase
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExampleResource()
        : base("ExampleMessages")
    {
    }
  }
}
