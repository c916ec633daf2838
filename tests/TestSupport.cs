/*
 * Test helpers that share process-wide state, which is why parallel test runs are turned off for
 * the assembly. TestForm's constructor clears FormBase's static main-form field through reflection
 * before the base constructor runs, so each test can build a fresh main form. ClearRegistry
 * removes the layout key under the system code, and CloseMessageBox captures and closes a message
 * box raised by the given action. Main is the entry for a child process that raises an unhandled
 * exception on a worker thread.
 */
using System;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using lorrevia.com.Bridge.Common.Resource;
using Microsoft.Win32;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace lorrevia.com.Bridge.Common.Tests
{
  /// <summary>
  /// テスト用リソース(TestMessages.resx)
  /// </summary>
  public class TestResource : ResourceBase
  {
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public TestResource()
        : base("TestMessages")
    {
    }
  }

  /// <summary>
  /// テスト用メインフォーム
  /// </summary>
  public class TestForm : FormBase
  {
    /// <summary>
    /// システムＣＤ
    /// </summary>
    public const string c_SystemCD = "BRGTEST";

    /// <summary>
    /// コンストラクタ(前のメインフォームは無かったことにする)
    /// </summary>
    public TestForm()
        : base(Reset(), new TestResource())
    {
      Name = "TestForm";
      Text = "BRGWinForm テスト";
    }

    /// <summary>
    /// プロセスに一つのメインフォームを消す
    /// </summary>
    /// <returns>システムＣＤ</returns>
    public static string Reset()
    {
      // Reset is passed as the base-constructor argument, so this runs before FormBase's
      // constructor sees the field. The null target is used because the field is static.
      typeof(FormBase).GetField("s_MainForm", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
      return c_SystemCD;
    }

    /// <summary>
    /// 保存したレイアウトを消す
    /// </summary>
    public static void ClearRegistry()
    {
      // Passing false means no exception is thrown if the key does not exist yet.
      Registry.CurrentUser.DeleteSubKeyTree(@"Software\" + c_SystemCD, false);
    }

    /// <summary>
    /// 表示されたメッセージボックスの(タイトル, 本文)を取り、閉じる
    /// </summary>
    /// <param name="inAction">メッセージボックスを出す処理</param>
    /// <returns>タイトルと本文(出なければnull)</returns>
    public static string[] CloseMessageBox(Action inAction)
    {
      string[] sResult = null;
      // A Windows Forms timer ticks on the UI thread while the modal box runs its own message
      // loop, so it can find the box every 50 ms.
      using (System.Windows.Forms.Timer sTimer = new System.Windows.Forms.Timer())
      {
        sTimer.Interval = 50;
        sTimer.Tick += (s, e) =>
        {
          foreach (Form sForm in Application.OpenForms)
          {
            if (sForm.GetType().Name == "MessageBoxForm")
            {
              // The box is found by its type name, and its body is read from the non-public field
              // msgbox_text.
              sResult = new string[] { sForm.Text, (string)sForm.GetType().GetField("msgbox_text",
                BindingFlags.NonPublic | BindingFlags.Instance).GetValue(sForm) };
              // The timer is stopped before closing, so no later tick looks for another box.
              sTimer.Stop();
              sForm.Close();
              return;
            }
          }
        };
        sTimer.Start();
        inAction();
      }
      // Stays null when no box appeared while inAction ran.
      return sResult;
    }

    /// <summary>
    /// 子プロセス用: メインフォームを作り、別スレッドで未処理例外を起こす
    /// </summary>
    /// <param name="args">引数</param>
    /// <returns>終了コード</returns>
    public static int Main(string[] args)
    {
      new TestForm();
      Thread sThread = new Thread(() => { throw new InvalidOperationException("worker failed"); });
      sThread.Start();
      sThread.Join();
      // Reached only if the worker's unhandled exception does not end the process.
      return 0;
    }
  }
}
