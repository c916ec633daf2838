using System;
using Microsoft.Win32;

namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// レジストリ基底クラス
  /// </summary>
  /// <remarks>
  /// キーは「Software\システムＣＤ\モジュール名」です。
  /// </remarks>
  public abstract class RegBase : IDisposable
  {
    #region 列挙
    /// <summary>
    /// レジストリ種別
    /// </summary>
    public enum RegTypeCode
    {
      /// <summary>
      /// ユーザ(HKEY_CURRENT_USER)
      /// </summary>
      User
    }
    #endregion

    #region 変数
    /// <summary>
    /// レジストリキー(読込みでキーがないときはnull)
    /// </summary>
    protected readonly RegistryKey m_RegistryKey;
    #endregion

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inRegType">レジストリ種別</param>
    /// <param name="inSystemCD">システムＣＤ</param>
    /// <param name="inModuleName">モジュール名</param>
    /// <param name="inWritable">書込みするか</param>
    protected RegBase(RegTypeCode inRegType, string inSystemCD, string inModuleName, bool inWritable)
    {
      string sKeyName = @"Software\" + inSystemCD + @"\" + inModuleName;
      if (inWritable)
      {
        m_RegistryKey = Registry.CurrentUser.CreateSubKey(sKeyName);
      }
      else
      {
        m_RegistryKey = Registry.CurrentUser.OpenSubKey(sKeyName);
      }
    }
    #endregion

    #region 破棄
    /// <summary>
    /// 破棄
    /// </summary>
    public void Dispose()
    {
      if (m_RegistryKey != null)
      {
        m_RegistryKey.Close();
      }
    }
    #endregion
  }
}
