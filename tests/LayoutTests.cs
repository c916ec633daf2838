/*
 * Checks that a form saves its bounds, its screen and its list-view column widths to the current
 * user's registry when closed, and restores them on the next load. When saved data cannot be used,
 * the form is expected to fall back to designer values. SaveLayout produces a known saved state:
 * position 120,90 and size 500x400. Some tests then overwrite single registry values to simulate
 * broken data. The constructor clears saved layout so each test starts empty.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Xunit;

namespace lorrevia.com.Bridge.Common.Tests
{
  /// <summary>
  /// フォームレイアウトとリストビュー列幅の保存・復元のテスト
  /// </summary>
  public class LayoutTests
  {
    /// <summary>
    /// コンストラクタ(保存したレイアウトを消す)
    /// </summary>
    public LayoutTests()
    {
      // xUnit creates a fresh instance of the class for every test, so the saved layout is cleared
      // before each one.
      TestForm.ClearRegistry();
    }

    /// <summary>
    /// 閉じたときのサイズと位置が次のロードで戻り、保存・チェックのフックが呼ばれる
    /// </summary>
    [Fact]
    public void Close_ThenLoad_RestoresSizeAndLocation()
    {
      TestForm sFirst = new TestForm();
      bool sSaved = false;
      // The save hook is expected to receive a registry writer and the screen the form is on.
      sFirst.FormSizeSaveEvent += (s, e) => sSaved = e.RegWriter != null && e.ScreenData.Screen != null;
      sFirst.Show();
      // Bounds are set after Show, so the restore that happens during loading cannot overwrite
      // them before the form closes.
      sFirst.Bounds = new Rectangle(120, 90, 500, 400);
      sFirst.Close();
      Assert.True(sSaved);

      TestForm sSecond = new TestForm();
      FormSizeCheckEventArgs sCheck = null;
      sSecond.FormSizeCheckEvent += (s, e) => sCheck = e;
      sSecond.Show();
      // The second form must get the exact rectangle back, and its size check must report no
      // error.
      Assert.Equal(new Rectangle(120, 90, 500, 400), sSecond.Bounds);
      Assert.False(sCheck.IsError);
      sSecond.Close();
    }

    /// <summary>
    /// 保存した画面がもうない、または画面情報が壊れていれば、デザイン時のサイズで中央に開き IsError が立つ
    /// </summary>
    [Theory]
    [InlineData("NoSuchDisplay")]
    [InlineData(null)]
    public void Load_SavedScreenNotFound_ResetsFormAndReportsError(string inDeviceName)
    {
      // A valid layout is saved first and then only the screen entry is replaced, so any failure
      // comes from the screen data alone.
      SaveLayout(null);
      // Writes under the TestMessages module key, which is where the form is expected to read its
      // layout.
      using (RegWriter sRegWriter = new RegWriter(RegBase.RegTypeCode.User, TestForm.c_SystemCD, "TestMessages"))
      {
        // Only slot 0, which carries the device name, is filled; the remaining slots are left
        // unset.
        BSTRX sScreen = new BSTRX(8);
        sScreen[0] = inDeviceName;
        // A null device name stores text that is not in the encoded format at all. Otherwise a
        // correctly encoded entry names a display that does not exist.
        string sValue = inDeviceName == null ? "not an encoded screen" : sScreen.Base64Extension;
        sRegWriter.SaveString("TestForm_CurrentScreen", sValue);
      }

      TestForm sForm = new TestForm();
      Size sDesignerSize = sForm.Size;
      FormSizeCheckEventArgs sCheck = null;
      sForm.FormSizeCheckEvent += (s, e) => sCheck = e;
      sForm.Show();
      Assert.True(sCheck.IsError);
      Assert.Null(sCheck.ScreenData.Screen);
      Assert.Equal(sDesignerSize, sForm.Size);
      Rectangle sArea = SystemInformation.WorkingArea;
      // The form must be centered horizontally. For example, a working area 1920 wide at left 0
      // and a form 300 wide give a Left of 810.
      Assert.Equal((sArea.Width - sForm.Width) / 2 + sArea.Left, sForm.Left);
      sForm.Close();
    }

    /// <summary>
    /// サイズ変更できないフォームはデザイン時のサイズのまま
    /// </summary>
    [Fact]
    public void Load_FormNotSizable_KeepsDesignerSize()
    {
      SaveLayout(null);
      TestForm sForm = new TestForm();
      // The fixed border is set before Show, so the restore sees a form that cannot be resized and
      // applies only the saved location.
      sForm.FormBorderStyle = FormBorderStyle.FixedSingle;
      Size sDesignerSize = sForm.Size;
      sForm.Show();
      Assert.Equal(sDesignerSize, sForm.Size);
      // The location 120,90 saved by SaveLayout is still restored.
      Assert.Equal(new Point(120, 90), sForm.Location);
      sForm.Close();
    }

    /// <summary>
    /// リストビューの列幅が次のロードで戻る
    /// </summary>
    [Fact]
    public void Close_ThenLoad_RestoresListViewColumnWidths()
    {
      // The first column is widened from 60 to 150 before closing; the second keeps its designer
      // width of 80.
      SaveLayout(inListView => inListView.Columns[0].Width = 150);

      TestForm sForm = new TestForm();
      ListView sListView = AddListView(sForm);
      sForm.Show();
      // ListViews must find the list even though it sits inside a panel rather than directly on
      // the form.
      Assert.Equal(new[] { sListView }, sForm.ListViews);
      Assert.Equal(150, sListView.Columns[0].Width);
      Assert.Equal(80, sListView.Columns[1].Width);
      sForm.Close();
    }

    /// <summary>
    /// 保存した列数が違う、または幅が負なら、デザイン時の列幅のまま
    /// </summary>
    [Theory]
    [InlineData("150", "90", "70")]
    [InlineData("150", "-1")]
    public void Load_SavedColumnWidthsUnusable_KeepsDesignerWidths(params string[] inWidths)
    {
      SaveLayout(null);
      using (RegWriter sRegWriter = new RegWriter(RegBase.RegTypeCode.User, TestForm.c_SystemCD, "TestMessages"))
      {
        // Both cases must leave the designer widths of 60 and 80: three saved widths for a
        // two-column list, or a saved width of -1.
        BSTRX sWidths = new BSTRX(inWidths.Length);
        inWidths.CopyTo(sWidths.Items, 0);
        sRegWriter.SaveString("TestForm_List", sWidths.Base64Extension);
      }

      TestForm sForm = new TestForm();
      ListView sListView = AddListView(sForm);
      sForm.Show();
      Assert.Equal(60, sListView.Columns[0].Width);
      Assert.Equal(80, sListView.Columns[1].Width);
      sForm.Close();
    }

    /// <summary>
    /// BSTRX は各項目をそのまま戻し、形式に合わない文字列は例外にする
    /// </summary>
    [Fact]
    public void BSTRX_Base64Extension_RoundTripsEachItemExactly()
    {
      BSTRX sSource = new BSTRX(4);
      sSource[1] = @"\\.\DISPLAY1";
      // The items include backslashes, a comma, an equals sign, a NUL, a tab and a surrogate pair,
      // and every one must come back unchanged.
      sSource[2] = "表示,=\0\t";
      sSource[3] = "\uD83D\uDE00";

      BSTRX sCopy = new BSTRX(sSource.Base64Extension, BSTRX.StringStyle.Base64Extension);

      Assert.Equal(sSource.Items, sCopy.Items);
      // ThrowsAny accepts FormatException or any subclass of it for text that is not in the
      // expected form.
      Assert.ThrowsAny<FormatException>(() => new BSTRX("not base64", BSTRX.StringStyle.Base64Extension));
    }

    /// <summary>
    /// 位置 (120, 90)・サイズ 500x400 でレイアウトを保存する
    /// </summary>
    /// <param name="inChangeListView">閉じる前にリストビューを変える処理</param>
    private static void SaveLayout(Action<ListView> inChangeListView)
    {
      TestForm sForm = new TestForm();
      ListView sListView = AddListView(sForm);
      sForm.Show();
      // Bounds are set after Show, so they are the values written when the form closes.
      sForm.Bounds = new Rectangle(120, 90, 500, 400);
      if (inChangeListView != null)
      {
        inChangeListView(sListView);
      }
      sForm.Close();
    }

    /// <summary>
    /// パネルの中に列幅 60, 80 の詳細表示リストビューを置く
    /// </summary>
    /// <param name="inForm">フォーム</param>
    /// <returns>リストビュー</returns>
    private static ListView AddListView(Form inForm)
    {
      // The panel places the list one level below the form, so a search that looks only at the
      // form's direct controls would miss it.
      Panel sPanel = new Panel();
      ListView sListView = new ListView();
      sListView.Name = "List";
      sListView.View = View.Details;
      sListView.Columns.Add("A", 60);
      sListView.Columns.Add("B", 80);
      sPanel.Controls.Add(sListView);
      inForm.Controls.Add(sPanel);
      return sListView;
    }
  }
}
