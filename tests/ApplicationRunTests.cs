/*
 * Tests the form startup routine through a test form. The tests check the result code it returns
 * and the order in which its before, after, finally and exception hooks fire. Where the form is
 * expected to appear, a Shown handler closes it so the run can return. The single-instance case
 * holds the named mutex on a second thread while a window with the same title waits to be brought
 * forward. Pump lets queued window messages run between steps.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using lorrevia.com.Bridge.Common.Resource;
using Xunit;

namespace lorrevia.com.Bridge.Common.Tests
{
  /// <summary>
  /// 起動処理とメインフォームのテスト
  /// </summary>
  public class ApplicationRunTests
  {
    /// <summary>
    /// メインフォームになり、表示して閉じると Normal で各フックが順に呼ばれる
    /// </summary>
    [Fact]
    public void ApplicationRun_ShowsMainForm_ReturnsNormalWithHooks()
    {
      TestForm sForm = new TestForm();
      List<string> sCalls = new List<string>();
      // Closing from Shown ends the run right after the form is displayed, so "shown" falls
      // between the before and after entries.
      sForm.Shown += (s, e) => { sCalls.Add("shown"); sForm.Close(); };
      sForm.ApplicationRunBeforeEvent += (s, e) => sCalls.Add("before");
      sForm.ApplicationRunAfterEvent += (s, e) => sCalls.Add("after");
      sForm.ApplicationRunFinallyEvent += (s, e) => sCalls.Add("finally");

      // Only the constructor has run at this point, yet the form is already expected to be the
      // registered main form.
      Assert.Same(sForm, FormBase.MainForm);
      Assert.True(sForm.IsMainForm);
      Assert.Equal(ApplicationResult.Normal, sForm.ApplicationRun());
      // The expected order is: before hook, display, after hook once the form closes, then finally
      // hook.
      Assert.Equal(new[] { "before", "shown", "after", "finally" }, sCalls);
    }

    /// <summary>
    /// 事前フックの IsError で BeforeError になり、表示されず終了フックは呼ばれる
    /// </summary>
    [Fact]
    public void ApplicationRun_BeforeHookSetsIsError_ReturnsBeforeError()
    {
      TestForm sForm = new TestForm();
      ApplicationResult? sFinally = null;
      sForm.Shown += (s, e) => sForm.Close();
      // Setting IsError in the before hook is expected to stop the run before the form is shown.
      // The finally hook still runs and sees BeforeError.
      sForm.ApplicationRunBeforeEvent += (s, e) => e.IsError = true;
      sForm.ApplicationRunFinallyEvent += (s, e) => sFinally = e.ApplicationResult;

      Assert.Equal(ApplicationResult.BeforeError, sForm.ApplicationRun());
      Assert.False(sForm.Visible);
      Assert.Equal(ApplicationResult.BeforeError, sFinally);
    }

    /// <summary>
    /// 各段階の例外は、その段階のコードで例外フックに渡る
    /// </summary>
    [Theory]
    [InlineData(ApplicationResult.BeforeException)]
    [InlineData(ApplicationResult.AfterException)]
    [InlineData(ApplicationResult.FinallyException)]
    public void ApplicationRun_HookThrows_ExceptionHookGetsPhaseCode(ApplicationResult inPhase)
    {
      TestForm sForm = new TestForm();
      Exception sThrown = new InvalidOperationException(inPhase.ToString());
      ApplicationRunExceptionEventArgs sArgs = null;
      sForm.Shown += (s, e) => sForm.Close();
      // Only the hook that matches the tested phase throws, so the returned code names the stage
      // that failed. For example, with AfterException the throw happens after the form has closed.
      sForm.ApplicationRunBeforeEvent += (s, e) => { if (inPhase == ApplicationResult.BeforeException) throw sThrown; };
      sForm.ApplicationRunAfterEvent += (s, e) => { if (inPhase == ApplicationResult.AfterException) throw sThrown; };
      sForm.ApplicationRunFinallyEvent += (s, e) => { if (inPhase == ApplicationResult.FinallyException) throw sThrown; };
      sForm.ApplicationRunExceptionEvent += (s, e) => sArgs = e;

      Assert.Equal(inPhase, sForm.ApplicationRun());
      // The exception hook must receive the very instance that was thrown, not a wrapper, together
      // with the code of that phase.
      Assert.Same(sThrown, sArgs.Exception);
      Assert.Equal(inPhase, sArgs.ApplicationResult);
    }

    /// <summary>
    /// 例外フックがなければ組込みの例外メッセージ(65000)を表示する
    /// </summary>
    [Fact]
    public void ApplicationRun_NoExceptionHook_ShowsBuiltInMessage()
    {
      TestForm sForm = new TestForm();
      sForm.ApplicationRunBeforeEvent += (s, e) => { throw new InvalidOperationException("before failed"); };
      ApplicationResult sResult = ApplicationResult.Normal;

      // No exception hook is attached, so the built-in dialog appears. CloseMessageBox dismisses
      // it and returns its texts: the caption at index 0 and the message body at index 1.
      string[] sMessage = TestForm.CloseMessageBox(() => sResult = sForm.ApplicationRun());

      Assert.Equal(ApplicationResult.BeforeException, sResult);
      // The expected body is message 65000 of the library resource, with the exception's message
      // filled into {0}.
      Assert.Equal(new BRGResource("BRGWinForm").GetMessage(65000, "before failed"), sMessage[1]);
    }

    /// <summary>
    /// 他がミューテックスを持つと MutexError で、同じタイトルのウィンドウを前面に出し、終了フックは呼ばれる
    /// </summary>
    [Fact]
    public void ApplicationRun_MutexHeldElsewhere_ReturnsMutexErrorAndActivatesWindow()
    {
      TestForm sForm = new TestForm();
      bool sFinally = false;
      sForm.ApplicationRunFinallyEvent += (s, e) => sFinally = true;
      // sRunning stands for the instance that is already running because it shares the test form's
      // title. sOther is activated so that the window to be brought forward is not already in the
      // foreground.
      Form sRunning = new Form();
      sRunning.Text = sForm.Text;
      sRunning.Show();
      Form sOther = new Form();
      sOther.Text = "other";
      sOther.Show();
      sOther.Activate();
      Pump();
      ManualResetEvent sHeld = new ManualResetEvent(false);
      ManualResetEvent sDone = new ManualResetEvent(false);
      // The holder thread takes a system-wide mutex whose name is the namespace prefix plus the
      // form title, the name the startup check is expected to use. It keeps the mutex until sDone
      // is set.
      Thread sHolder = new Thread(() =>
      {
        using (new WaitMutex("lorrevia.com.Bridge.Common." + sForm.Text, false,
          WaitMutex.MutexRangeCode.SystemCommon, false))
        {
          sHeld.Set();
          sDone.WaitOne();
        }
      });
      sHolder.Start();
      // Waits until the mutex is really held; otherwise ApplicationRun could acquire it first and
      // show the form.
      sHeld.WaitOne();
      try
      {
        // Passing true turns on the duplicate-run check, which must fail because another thread
        // holds the mutex.
        Assert.Equal(ApplicationResult.MutexError, sForm.ApplicationRun(true));
        // Pumping lets the activation be processed before Form.ActiveForm is read.
        Pump();
        Assert.True(sFinally);
        Assert.Same(sRunning, Form.ActiveForm);
      }
      finally
      {
        // This runs in finally so the holder thread releases the mutex and exits, and both windows
        // close, even when an assertion fails.
        sDone.Set();
        sHolder.Join();
        sRunning.Close();
        sOther.Close();
      }
    }

    /// <summary>
    /// メインフォームは一つだけ(1001)、メインフォームなしのロードは例外(1002)
    /// </summary>
    [Fact]
    public void MainForm_SecondOrMissing_ThrowsUserException()
    {
      BRGResource sResource = new BRGResource("BRGWinForm");
      TestForm sForm = new TestForm();
      // Building a second FormBase while the first test form exists must throw a UserException
      // carrying message 1001.
      UserException sSecond = Assert.Throws<UserException>(
        () => new FormBase(TestForm.c_SystemCD, new TestResource()));
      Assert.Equal(sResource.GetMessage(1001), sSecond.Message);

      // After Reset, no main form is expected to be registered, so the load that follows has none.
      TestForm.Reset();
      Exception sLoad = null;
      // The load error is caught through Application.ThreadException rather than as an exception
      // out of Show. The handler is detached in finally so later tests do not see it.
      ThreadExceptionEventHandler sHandler = (s, e) => sLoad = e.Exception;
      Application.ThreadException += sHandler;
      try
      {
        using (FormBase sPlain = new FormBase())
        {
          sPlain.Show();
        }
      }
      finally
      {
        Application.ThreadException -= sHandler;
      }
      Assert.IsType<UserException>(sLoad);
      Assert.Equal(sResource.GetMessage(1002), sLoad.Message);
    }

    /// <summary>
    /// 溜まったメッセージを処理する
    /// </summary>
    internal static void Pump()
    {
      // Ten rounds of DoEvents with 20 ms pauses, about 200 ms in total, give posted messages such
      // as activation time to be handled.
      for (int i = 0; i < 10; i++)
      {
        Application.DoEvents();
        Thread.Sleep(20);
      }
    }
  }
}
