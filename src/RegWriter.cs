using Microsoft.Win32;

namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// レジストリライタ
  /// </summary>
  public class RegWriter : RegBase
  {
    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inRegType">レジストリ種別</param>
    /// <param name="inSystemCD">システムＣＤ</param>
    /// <param name="inModuleName">モジュール名</param>
    public RegWriter(RegTypeCode inRegType, string inSystemCD, string inModuleName)
        : base(inRegType, inSystemCD, inModuleName, true)
    {
    }
    #endregion

    #region 書込み
    /// <summary>
    /// 文字列保存
    /// </summary>
    /// <param name="inKey">キー</param>
    /// <param name="inValue">値</param>
    public void SaveString(string inKey, string inValue)
    {
      m_RegistryKey.SetValue(inKey, inValue, RegistryValueKind.String);
    }

    /// <summary>
    /// 数値保存
    /// </summary>
    /// <param name="inKey">キー</param>
    /// <param name="inValue">値</param>
    public void SaveInt(string inKey, int inValue)
    {
      m_RegistryKey.SetValue(inKey, inValue, RegistryValueKind.DWord);
    }

    /// <summary>
    /// 削除(値がなくてもエラーにしない)
    /// </summary>
    /// <param name="inKey">キー</param>
    public void Delete(string inKey)
    {
      m_RegistryKey.DeleteValue(inKey, false);
    }
    #endregion
  }
}
