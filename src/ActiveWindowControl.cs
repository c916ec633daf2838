/*
 * Brings an already open top-level window to the front. It finds the window by its exact title
 * with the Win32 FindWindow call, then passes the handle it found to SetForegroundWindow.
 */
using System;
using System.Runtime.InteropServices;

namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// ウィンドウのアクティブ化
  /// </summary>
  public static class ActiveWindowControl
  {
    #region Win32
    /// <summary>
    /// タイトルでトップレベルウィンドウを探す
    /// </summary>
    [DllImport("user32.dll", CharSet = CharSet.Auto)]
    private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);
    /// <summary>
    /// ウィンドウを前面に出す
    /// </summary>
    [DllImport("user32.dll")]
    private static extern bool SetForegroundWindow(IntPtr hWnd);
    #endregion

    #region アクティブ化
    /// <summary>
    /// 指定タイトルのトップレベルウィンドウを前面に出す(見つからなければ何もしない)
    /// </summary>
    /// <param name="inTitle">ウィンドウタイトル</param>
    public static void ActivateWindow(string inTitle)
    {
      IntPtr sWindowHandle = FindWindow(null, inTitle);
      // A zero handle means no window has that title. In that case nothing is done and no error is
      // raised.
      if (sWindowHandle != IntPtr.Zero)
      {
        SetForegroundWindow(sWindowHandle);
      }
    }
    #endregion
  }
}
