/*
 * Wraps a named mutex and tries to own it as soon as it is built, either waiting without limit or
 * trying once without waiting. Callers check HasOwnership to learn the result. Dispose releases
 * the mutex only when it is owned, then closes it.
 */
using System;
using System.Threading;

namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// 名前付きミューテックス
  /// </summary>
  public class WaitMutex : IDisposable
  {
    #region 列挙
    /// <summary>
    /// ミューテックスの範囲
    /// </summary>
    public enum MutexRangeCode
    {
      /// <summary>
      /// システム共通(Global\)
      /// </summary>
      SystemCommon
    }
    #endregion

    #region 変数
    /// <summary>
    /// ミューテックス
    /// </summary>
    private readonly Mutex m_Mutex;

    /// <summary>
    /// 所有権があるか
    /// </summary>
    private bool m_HasOwnership;
    #endregion

    #region プロパティ
    /// <summary>
    /// 所有権があるか
    /// </summary>
    public bool HasOwnership { get { return m_HasOwnership; } }
    #endregion

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inName">ミューテックス名</param>
    /// <param name="inWaitForOwnership">true=所有権を得るまで待つ , false=待たずに試す</param>
    /// <param name="inMutexRange">ミューテックスの範囲</param>
    /// <param name="inThrowIfAbandoned">true=前の所有者が解放せずに終了していたら例外 , false=そのまま所有する</param>
    public WaitMutex(string inName, bool inWaitForOwnership, MutexRangeCode inMutexRange, bool inThrowIfAbandoned)
    {
      m_Mutex = new Mutex(false, (inMutexRange == MutexRangeCode.SystemCommon ? @"Global\" : string.Empty) + inName);
      try
      {
        // With a timeout of 0 the call returns false at once if another owner holds the mutex.
        m_HasOwnership = m_Mutex.WaitOne(inWaitForOwnership ? Timeout.Infinite : 0);
      }
      catch (AbandonedMutexException)
      {
        // An abandoned mutex still passes ownership to this thread, so the flag is set first and
        // Dispose can release it.
        m_HasOwnership = true;
        if (inThrowIfAbandoned)
        {
          // The caller never receives this instance, so it is released and closed here before the
          // exception is rethrown.
          Dispose();
          throw;
        }
      }
    }
    #endregion

    #region 破棄
    /// <summary>
    /// 破棄(所有していれば解放してから閉じる)
    /// </summary>
    public void Dispose()
    {
      if (m_HasOwnership)
      {
        m_Mutex.ReleaseMutex();
        // Clearing the flag makes a second Dispose skip ReleaseMutex.
        m_HasOwnership = false;
      }
      m_Mutex.Close();
    }
    #endregion
  }
}
