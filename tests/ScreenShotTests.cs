/*
 * Shows a borderless red form, brings it to the front by its title, captures the active window to
 * a temporary JPEG and checks the file's format, size and centre colour.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using lorrevia.com.Bridge.Windows;
using Xunit;

namespace lorrevia.com.Bridge.Common.Tests
{
  /// <summary>
  /// アクティブウィンドウのスクリーンショットのテスト
  /// </summary>
  public class ScreenShotTests
  {
    /// <summary>
    /// 前面に出したフォームをそのサイズ・その色で JPEG に保存する
    /// </summary>
    [Fact]
    public void SaveActiveWindow_WritesJpegOfTheForm()
    {
      Form sForm = new Form();
      // Without a border the whole 320x240 bounds is client area, so the captured image can be
      // compared to ClientSize.
      sForm.FormBorderStyle = FormBorderStyle.None;
      sForm.BackColor = Color.FromArgb(200, 40, 40);
      sForm.Bounds = new Rectangle(50, 60, 320, 240);
      sForm.Text = "BRGWinForm screenshot";
      sForm.Show();
      // Pending messages are processed after showing and again after activating, so the form is
      // drawn and in front before the capture.
      ApplicationRunTests.Pump();
      ActiveWindowControl.ActivateWindow(sForm.Text);
      ApplicationRunTests.Pump();
      string sPath = Path.Combine(Path.GetTempPath(), "brg-screenshot.jpg");

      ScreenShot.SaveActiveWindow(sPath);

      using (Bitmap sBitmap = new Bitmap(sPath))
      {
        Assert.Equal(System.Drawing.Imaging.ImageFormat.Jpeg.Guid, sBitmap.RawFormat.Guid);
        Assert.Equal(sForm.ClientSize, sBitmap.Size);
        // (160, 120) is the centre of the 320x240 image.
        Color sCenter = sBitmap.GetPixel(160, 120);
        // JPEG compression shifts colours slightly, so each channel may be up to 20 away from the
        // form's 200, 40, 40.
        Assert.InRange(sCenter.R, 180, 220);
        Assert.InRange(sCenter.G, 20, 60);
        Assert.InRange(sCenter.B, 20, 60);
      }
      File.Delete(sPath);
      sForm.Close();
    }
  }
}
