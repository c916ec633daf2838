/*
 * Holds a fixed-length array of strings and converts it to and from a text form in which each
 * item's UTF-16 little-endian bytes are Base64-encoded and the results are joined with commas. The
 * count constructor fills every slot with an empty string. The parsing constructor splits on
 * commas and decodes each part. Items hands out the same array the indexer writes to, so edits
 * through either one show up in the next Base64Extension read.
 */
using System;
using System.Text;

namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// 文字列リスト
  /// </summary>
  /// <remarks>
  /// Base64Extension形式は、各項目のUnicode(UTF-16)バイトをBase64にしてカンマで区切った文字列です。
  /// </remarks>
  public class BSTRX
  {
    #region 列挙
    /// <summary>
    /// 文字列形式
    /// </summary>
    public enum StringStyle
    {
      /// <summary>
      /// Base64拡張形式
      /// </summary>
      Base64Extension
    }
    #endregion

    #region 定数
    /// <summary>
    /// 項目区切り(Base64に現れない文字)
    /// </summary>
    private const char c_Separator = ',';
    #endregion

    #region 変数
    /// <summary>
    /// 項目
    /// </summary>
    private readonly string[] m_Items;
    #endregion

    #region プロパティ
    /// <summary>
    /// 項目の配列
    /// </summary>
    public string[] Items { get { return m_Items; } }

    /// <summary>
    /// 項目
    /// </summary>
    /// <param name="inIndex">位置</param>
    public string this[int inIndex] { get { return m_Items[inIndex]; } set { m_Items[inIndex] = value; } }

    /// <summary>
    /// Base64拡張形式の文字列
    /// </summary>
    public string Base64Extension
    {
      get
      {
        string[] sEncoded = new string[m_Items.Length];
        for (int i = 0; i < m_Items.Length; i++)
        {
          // Each item is encoded on its own, for example "A" gives the bytes 41 00 and then
          // "QQA=".
          sEncoded[i] = Convert.ToBase64String(ConvertMethod.String2UnicodeByte(m_Items[i]));
        }
        // Items "A" and "" join to "QQA=,", so an empty item still takes a slot.
        return string.Join(c_Separator.ToString(), sEncoded);
      }
    }
    #endregion

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inCount">項目数</param>
    public BSTRX(int inCount)
    {
      m_Items = new string[inCount];
      for (int i = 0; i < inCount; i++)
      {
        // Slots start empty rather than null, so encoding never meets a null item.
        m_Items[i] = string.Empty;
      }
    }

    /// <summary>
    /// コンストラクタ(形式に合わない文字列は例外)
    /// </summary>
    /// <param name="inString">文字列</param>
    /// <param name="inStringStyle">文字列形式</param>
    public BSTRX(string inString, StringStyle inStringStyle)
    {
      // The encoding is little-endian with no byte order mark and throws on invalid byte
      // sequences, so malformed UTF-16 raises an exception instead of being replaced.
      Encoding sUnicode = new UnicodeEncoding(false, false, true);
      // The item count is the comma count plus one, and an empty input gives one empty item.
      string[] sEncoded = inString.Split(c_Separator);
      m_Items = new string[sEncoded.Length];
      for (int i = 0; i < sEncoded.Length; i++)
      {
        // FromBase64String throws FormatException when a part is not valid Base64.
        m_Items[i] = sUnicode.GetString(Convert.FromBase64String(sEncoded[i]));
      }
    }
    #endregion
  }
}
