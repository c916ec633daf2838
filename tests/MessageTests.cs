/*
 * Tests the form's message helpers. These read a message by code from a resource, fill its
 * placeholders and show it in a dialog captioned with the form title. The exception path shows a
 * short message and appends the full details to the per-user log file. The test assembly is also
 * run in a child process to check that an unhandled worker-thread exception reaches the event log.
 * Finally, the cursor and lock helpers are checked.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using lorrevia.com.Bridge.Common.Resource;
using Xunit;

namespace lorrevia.com.Bridge.Common.Tests
{
  /// <summary>
  /// メッセージ・例外表示・イベントログ・カーソルのテスト
  /// </summary>
  public class MessageTests
  {
    /// <summary>
    /// アプリのリソースのメッセージに値を入れ、メインフォームのタイトルで表示する(別リソースの版も)
    /// </summary>
    [Fact]
    public void InformationMessage_ShowsResourceMessageWithValues()
    {
      TestForm sForm = new TestForm();

      // The two values fill the placeholders of message 10 in the test resource.
      string[] sOwn = TestForm.CloseMessageBox(() => sForm.InformationMessage(10, "りんご", "みかん"));
      // This overload reads from the library resource given as its argument instead of the form's
      // own resource.
      string[] sOther = TestForm.CloseMessageBox(() => sForm.ErrorMessage(new BRGResource("BRGWinForm"), 1002));

      Assert.Equal(new[] { sForm.Text, "りんご と みかん を登録しました。" }, sOwn);
      Assert.Equal(new[] { sForm.Text, new BRGResource("BRGWinForm").GetMessage(1002) }, sOther);
    }

    /// <summary>
    /// 例外は簡易メッセージ(65000)で表示し、全文をログに書く(静的な版はシステムＣＤがタイトル)
    /// </summary>
    [Fact]
    public void ExceptionMessage_ShowsSimpleMessageAndLogsFullText()
    {
      TestForm sForm = new TestForm();
      string sLog = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
        TestForm.c_SystemCD + ".log");
      // The log is deleted first so the checks see only lines written by this test.
      File.Delete(sLog);
      Exception sException = new InvalidOperationException("outer failed", new ArgumentException("inner failed"));

      string[] sShown = TestForm.CloseMessageBox(() => sForm.ExceptionMessage(sException));
      // The static overload has no form, so the system code serves as the caption.
      string[] sStatic = TestForm.CloseMessageBox(
        () => FormBase.ExceptionMessage(TestForm.c_SystemCD, new TestResource(), sException));

      string sSimple = new BRGResource("BRGWinForm").GetMessage(65000, "outer failed");
      Assert.Equal(new[] { sForm.Text, sSimple }, sShown);
      Assert.Equal(new[] { TestForm.c_SystemCD, sSimple }, sStatic);
      string sText = File.ReadAllText(sLog);
      // This is one tab-separated log line: level Error, record type Internal, module
      // TestMessages, two empty keywords, then code 65000, in the field order
      // BRGLogWriter.WriteLog writes.
      Assert.Contains("\tError\tInternal\tTestMessages\t\t\t65000\t", sText);
      Assert.Contains(UserException.GetExceptionMessage(sException), sText);
      // The full text includes the inner ArgumentException, not just the outer exception.
      Assert.Contains("System.ArgumentException", UserException.GetExceptionMessage(sException));
    }

    /// <summary>
    /// 別スレッドの未処理例外はイベントログ(ID 999)に書かれる
    /// </summary>
    [Fact]
    public void UnhandledException_IsWrittenToEventLog()
    {
      string sFolder = Path.Combine(Path.GetTempPath(), "brg-eventlog-" + Guid.NewGuid().ToString("N"));
      // Starts the current host executable with the test assembly path as its argument. Running in
      // a child process means the unhandled exception ends that process, not the test run.
      ProcessStartInfo sStart = new ProcessStartInfo(Process.GetCurrentProcess().MainModule.FileName,
        "\"" + typeof(TestForm).Assembly.Location + "\"");
      sStart.UseShellExecute = false;
      sStart.RedirectStandardError = true;
      // With MONO_EVENTLOG_TYPE set to local: plus a folder, Mono's event log writes each entry as
      // a file under that folder, so the test can read it back.
      sStart.EnvironmentVariables["MONO_EVENTLOG_TYPE"] = "local:" + sFolder;
      using (Process sProcess = Process.Start(sStart))
      {
        // Standard error is drained before waiting so a full pipe cannot block the child. The wait
        // lasts at most 30 seconds.
        sProcess.StandardError.ReadToEnd();
        Assert.True(sProcess.WaitForExit(30000));
      }

      // Reads the first file found anywhere under the folder, then deletes the folder.
      string sEntry = File.ReadAllText(Directory.GetFiles(sFolder, "*", SearchOption.AllDirectories)[0]);
      Directory.Delete(sFolder, true);
      Assert.Contains("InstanceID: 999", sEntry);
      Assert.Contains("Source: " + BRGEnvironments.AppBridgeEventSource, sEntry);
      Assert.Contains("worker failed", sEntry);
    }

    /// <summary>
    /// 待機カーソル(ロックありはフォームを無効化)と通常カーソル
    /// </summary>
    [Fact]
    public void SetCursor_WaitAndNormal_WithAndWithoutLock()
    {
      TestForm sForm = new TestForm();
      sForm.Show();

      sForm.SetCursorWait();
      Assert.Equal(new object[] { Cursors.WaitCursor, true }, new object[] { sForm.Cursor, sForm.Enabled });
      sForm.SetCursorNormal();
      Assert.Equal(new object[] { Cursors.Default, true }, new object[] { sForm.Cursor, sForm.Enabled });
      // The plain wait cursor leaves the form enabled. The WithLock variant also disables the
      // form, and its normal counterpart enables it again.
      sForm.SetCursorWaitWithLock();
      Assert.Equal(new object[] { Cursors.WaitCursor, false }, new object[] { sForm.Cursor, sForm.Enabled });
      sForm.SetCursorNormalWithLock();
      Assert.Equal(new object[] { Cursors.Default, true }, new object[] { sForm.Cursor, sForm.Enabled });
      sForm.Close();
    }
  }
}
