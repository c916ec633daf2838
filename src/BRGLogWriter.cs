using System;
using System.IO;
using lorrevia.com.Bridge.Common.Resource;

namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// ログライター
  /// </summary>
  /// <remarks>
  /// ユーザごとのフォルダ(LocalApplicationData)にシステムＣＤ名のログファイル(システムＣＤ.log)を追記します。
  /// </remarks>
  public class BRGLogWriter
  {
    #region 変数
    /// <summary>
    /// システムＣＤ
    /// </summary>
    private readonly string m_SystemCD;

    /// <summary>
    /// モジュール名
    /// </summary>
    private string m_ModuleName;
    #endregion

    #region プロパティ
    /// <summary>
    /// システムＣＤ
    /// </summary>
    public string SystemCD { get { return m_SystemCD; } }

    /// <summary>
    /// モジュール名
    /// </summary>
    public string ModuleName { get { return m_ModuleName; } set { m_ModuleName = value; } }
    #endregion

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inSystemCD">システムＣＤ</param>
    /// <param name="inResource">ユーザリソース</param>
    public BRGLogWriter(string inSystemCD, ResourceBase inResource)
    {
      m_SystemCD = inSystemCD;
      m_ModuleName = inResource.ResourceName;
    }
    #endregion

    #region ログ書込み
    /// <summary>
    /// ログ書込み
    /// </summary>
    /// <param name="inKeyword1">キーワード１</param>
    /// <param name="inKeyword2">キーワード２</param>
    /// <param name="inLogLevel">ログレベル</param>
    /// <param name="inLogRecType">ログレコード種別</param>
    /// <param name="inResource">メッセージのリソース</param>
    /// <param name="inMessageCD">メッセージＣＤ</param>
    /// <param name="inMessageValues">キーワード置き換え</param>
    public void WriteLog(string inKeyword1, string inKeyword2, LogLevelCode inLogLevel, LogRecTypeCode inLogRecType,
      ResourceBase inResource, int inMessageCD, params string[] inMessageValues)
    {
      string sFolder = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
      Directory.CreateDirectory(sFolder);
      string sLine = string.Join("\t", DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff"), inLogLevel.ToString(),
        inLogRecType.ToString(), m_ModuleName, inKeyword1, inKeyword2, inMessageCD.ToString(),
        inResource.GetMessage(inMessageCD, inMessageValues));
      File.AppendAllText(Path.Combine(sFolder, m_SystemCD + ".log"), sLine + Environment.NewLine);
    }
    #endregion
  }
}
