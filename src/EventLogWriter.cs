using System;
using System.Diagnostics;

namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// イベントログライター
  /// </summary>
  public class EventLogWriter : IDisposable
  {
    #region 変数
    /// <summary>
    /// イベントログ
    /// </summary>
    private readonly EventLog m_EventLog;
    #endregion

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inSource">イベントソース</param>
    public EventLogWriter(string inSource)
    {
      m_EventLog = new EventLog();
      m_EventLog.Source = inSource;
    }
    #endregion

    #region 書込み
    /// <summary>
    /// エラーメッセージ書込み
    /// </summary>
    /// <param name="inEventID">イベントＩＤ</param>
    /// <param name="inMessage">メッセージ</param>
    public void WriteErrorMessage(int inEventID, string inMessage)
    {
      m_EventLog.WriteEntry(inMessage, EventLogEntryType.Error, inEventID);
    }
    #endregion

    #region 破棄
    /// <summary>
    /// 破棄
    /// </summary>
    public void Dispose()
    {
      m_EventLog.Dispose();
    }
    #endregion
  }
}
