/*
 * Captures the current foreground window into a Bitmap and saves images as JPEG. The capture asks
 * the Desktop Window Manager for the window's extended frame bounds and reads its full rectangle
 * with GetWindowRect. It then copies only the frame area out of the window device context. The
 * difference between the two rectangles gives the source offset inside that context. The two save
 * helpers write a bitmap to a path in JPEG format.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace lorrevia.com.Bridge.Windows
{
    public class ScreenShot
    {
        /// <summary>
        /// Raster operation code that makes BitBlt copy source pixels unchanged.
        /// </summary>
        private const int SRCCOPY = 0x00CC0020;
        /// <summary>
        /// Attribute index that makes DwmGetWindowAttribute return the extended frame bounds.
        /// </summary>
        private const int DWMWA_EXTENDED_FRAME_BOUNDS = 9;

        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowRect(IntPtr hWnd, out Rect rect);
        [DllImport("user32.dll")]
        private static extern IntPtr GetForegroundWindow();
        [DllImport("dwmapi.dll")]
        private static extern int DwmGetWindowAttribute(IntPtr hWnd, int dwAttribute, out Rect rect, int cbAttribute);
        [DllImport("user32.dll")]
        private static extern IntPtr GetWindowDC(IntPtr hWnd);
        [DllImport("gdi32.dll")]
        private static extern int BitBlt(IntPtr hDestDC, int x, int y, int nWidth, int nHeight, IntPtr hSrcDC, int xSrc, int ySrc, int dwRop);
        [DllImport("user32.dll")]
        private static extern IntPtr ReleaseDC(IntPtr hWnd, IntPtr hdc);

        /// <summary>
        /// The field order left, top, right, bottom matches the Win32 RECT layout, so both native
        /// calls can fill this struct through an out parameter.
        /// </summary>
        private struct Rect
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        public static Bitmap GetActiveWindow()
        {
            IntPtr WindowHandle = GetForegroundWindow();
            Rect rectFrame;
            Rect rectWindow;
            // The window DC spans the whole window, non-client area included, with its origin at
            // the window's top-left corner, the same corner GetWindowRect reports.
            IntPtr hdcWindow = GetWindowDC(WindowHandle);
            try
            {
                DwmGetWindowAttribute(WindowHandle, DWMWA_EXTENDED_FRAME_BOUNDS, out rectFrame,
                    Marshal.SizeOf(typeof(Rect)));
                GetWindowRect(WindowHandle, out rectWindow);
                // For example, a window left of 100 and a frame left of 107 give xOffset 7, so
                // copying starts 7 pixels into the window DC.
                int xOffset = rectFrame.left - rectWindow.left;
                int yOffset = rectFrame.top - rectWindow.top;

                // The size comes from the frame bounds, for example 107 to 907 gives a width of
                // 800. The caller owns the returned bitmap and must dispose it.
                Bitmap bmp = new Bitmap(rectFrame.right - rectFrame.left, rectFrame.bottom - rectFrame.top);
                using (Graphics gfxBmp = Graphics.FromImage(bmp))
                {
                    IntPtr hdcBitmap = gfxBmp.GetHdc();

                    BitBlt(hdcBitmap, 0, 0, bmp.Width, bmp.Height, hdcWindow, xOffset, yOffset, SRCCOPY);

                    // The HDC is released before the Graphics object is disposed at the end of the
                    // using block.
                    gfxBmp.ReleaseHdc(hdcBitmap);
                }
                return bmp;
            }
            finally
            {
                // The window DC is released even if creating or copying the bitmap throws.
                ReleaseDC(WindowHandle, hdcWindow);
            }
        }

        /// <summary>
        /// The bitmap is not disposed here, so the caller still owns it.
        /// </summary>
        public static void SaveBitmap2Jpeg(Bitmap inBitmap, string inSaveJpegFilePath)
        {
            inBitmap.Save(inSaveJpegFilePath,System.Drawing.Imaging.ImageFormat.Jpeg);
        }

        public static void SaveActiveWindow(string inSaveJpegFilePath)
        {
            // The using block disposes the captured bitmap once it has been written.
            using (Bitmap bmp = ScreenShot.GetActiveWindow())
            {
                bmp.Save(inSaveJpegFilePath,System.Drawing.Imaging.ImageFormat.Jpeg);
            }
        }
    }
}
