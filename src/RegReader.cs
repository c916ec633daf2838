namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// レジストリリーダ
  /// </summary>
  public class RegReader : RegBase
  {
    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inRegType">レジストリ種別</param>
    /// <param name="inSystemCD">システムＣＤ</param>
    /// <param name="inModuleName">モジュール名</param>
    public RegReader(RegTypeCode inRegType, string inSystemCD, string inModuleName)
        : base(inRegType, inSystemCD, inModuleName, false)
    {
    }
    #endregion

    #region 読込み
    /// <summary>
    /// 文字列読込み
    /// </summary>
    /// <param name="inKey">キー</param>
    /// <param name="inDefault">値がないときの値</param>
    /// <returns>値</returns>
    public string GetString(string inKey, string inDefault)
    {
      if (m_RegistryKey == null)
      {
        return inDefault;
      }
      return (string)m_RegistryKey.GetValue(inKey, inDefault);
    }

    /// <summary>
    /// 数値読込み
    /// </summary>
    /// <param name="inKey">キー</param>
    /// <param name="inDefault">値がないときの値</param>
    /// <returns>値</returns>
    public int GetInt(string inKey, int inDefault)
    {
      if (m_RegistryKey == null)
      {
        return inDefault;
      }
      return (int)m_RegistryKey.GetValue(inKey, inDefault);
    }
    #endregion
  }
}
