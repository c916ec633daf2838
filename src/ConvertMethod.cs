using System.Text;

namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// 変換メソッド
  /// </summary>
  public static class ConvertMethod
  {
    #region 文字列変換
    /// <summary>
    /// 文字列をUnicode(UTF-16)のバイト配列に変換する(１文字２バイト)
    /// </summary>
    /// <param name="inString">文字列</param>
    /// <returns>バイト配列</returns>
    public static byte[] String2UnicodeByte(string inString)
    {
      return Encoding.Unicode.GetBytes(inString);
    }
    #endregion
  }
}
