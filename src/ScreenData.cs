/*
 * Captures one display's device name, primary flag and working-area bounds, so a screen can be
 * stored as one encoded string and found again later. One constructor reads a live Screen. The
 * other decodes a string and then searches Screen.AllScreens for a display whose eight values all
 * match, leaving Screen null when none does. EncodeString packs the values in a fixed order with
 * BSTRX Base64Extension. Its setter falls back to Clear on empty or unparsable input.
 */
using System.Windows.Forms;

namespace lorrevia.com.Bridge.Common
{
	/// <summary>
	/// スクリーンデータを提供します。
	/// </summary>
	public class ScreenData
	{
		/// <summary>
		/// The display this data was read from or matched to; it stays null when the string
		/// constructor finds no matching display.
		/// </summary>
		private Screen m_Screen = null;
		private string m_DeviceName = string.Empty;
		private bool m_Primary = false;
		private int m_Top = 0;
		private int m_Left = 0;
		private int m_Height = 0;
		private int m_Width = 0;
		private int m_Bottom = 0;
		private int m_Right = 0;

		/// <summary>
		/// スクリーンを取得する。
		/// </summary>
		public Screen Screen
		{
			get
			{
				return this.m_Screen;
			}
		}
		/// <summary>
		/// デバイス名を取得する。
		/// </summary>
		public string DeviceName
		{
			get
			{
				return this.m_DeviceName;
			}
		}
		/// <summary>
		/// プライマリを取得する。
		/// </summary>
		public bool Primary
		{
			get
			{
				return this.m_Primary;
			}
		}
		/// <summary>
		/// 上を取得する。
		/// </summary>
		public int Top
		{
			get
			{
				return this.m_Top;
			}
		}
		/// <summary>
		/// 左を取得する。
		/// </summary>
		public int Left
		{
			get
			{
				return this.m_Left;
			}
		}
		/// <summary>
		/// 高さを取得する。
		/// </summary>
		public int Height
		{
			get
			{
				return this.m_Height;
			}
		}
		/// <summary>
		/// 幅を取得する。
		/// </summary>
		public int Width
		{
			get
			{
				return this.m_Width;
			}
		}
		/// <summary>
		/// 下を取得する。
		/// </summary>
		public int Bottom
		{
			get
			{
				return this.m_Bottom;
			}
		}
		/// <summary>
		/// 右を取得する。
		/// </summary>
		public int Right
		{
			get
			{
				return this.m_Right;
			}
		}

		#region インスタンス化
		/// <summary>
		/// プロパティ初期化付クラスコンストラクタ。
		/// </summary>
		/// <param name="inScreen">
		/// スクリーン。
		/// </param>
		public ScreenData(Screen inScreen)
		{
			//	プロパティの設定。
			this.m_Screen = inScreen;
			this.m_DeviceName = GetDeviceName(this.m_Screen.DeviceName);
			this.m_Primary = this.m_Screen.Primary;
			// Bounds come from WorkingArea rather than Bounds, and FindScreen compares these same
			// working-area values.
			this.m_Top = inScreen.WorkingArea.Top;
			this.m_Left = inScreen.WorkingArea.Left;
			this.m_Height = inScreen.WorkingArea.Height;
			this.m_Width = inScreen.WorkingArea.Width;
			this.m_Bottom = inScreen.WorkingArea.Bottom;
			this.m_Right = inScreen.WorkingArea.Right;
		}

		/// <summary>
		/// デバイス名を取得する。
		/// </summary>
		/// <param name="inDeviceName">
		/// デバイス名。
		/// </param>
		public string GetDeviceName(string inDeviceName)
		{
			//	Unicode化。
			byte[] iwByte = ConvertMethod.String2UnicodeByte(inDeviceName);
			// Treats the bytes as two per character and cuts the name at the first character whose
			// two bytes are both zero. For example, "DISPLAY1" followed by NUL characters becomes
			// "DISPLAY1", so padded and unpadded names compare equal.
			for (int i = 0; i < inDeviceName.Length; i++)
			{
				// ２バイトテーブルなので2倍して２バイト分進める。
				int iIndex = i * 2;

				//	NULLコード発見。
				if (iwByte[iIndex] == 0 && iwByte[iIndex + 1] == 0)
				{
					return inDeviceName.Substring(0, i);
				}
			}

			//	ヒットしない。
			return inDeviceName;
		}

		/// <summary>
		/// プロパティ初期化付クラスコンストラクタ。
		/// </summary>
		/// <param name="inEncodeString">
		/// エンコード文字列。
		/// </param>
		public ScreenData(string inEncodeString)
		{
			// Decoding must run first because FindScreen compares live screens against the fields
			// it sets.
			this.EncodeString = inEncodeString;
			this.m_Screen = FindScreen();
		}

		private Screen FindScreen()
		{
			foreach (Screen wkScreen in Screen.AllScreens)
			{
				ScreenData wkScreenData = new ScreenData(wkScreen);
				// All eight values must match exactly, so a changed resolution, working area or
				// display arrangement yields no match and null.
				if (	(wkScreenData.DeviceName == m_DeviceName) &&
						(wkScreenData.Primary == m_Primary) &&
						(wkScreenData.Top == m_Top) &&
						(wkScreenData.Left == m_Left) &&
						(wkScreenData.Height == m_Height) &&
						(wkScreenData.Width == m_Width) &&
						(wkScreenData.Bottom == m_Bottom) &&
						(wkScreenData.Right == m_Right))
				{
					return wkScreen;
				}
			}

			return null;
		}
		#endregion

		#region エンコード
		/// <summary>
		/// エンコードされた文字列を取得・設定する。
		/// </summary>
		public string EncodeString
		{
			get
			{
				//	8項目を格納する。
				BSTRX bstrTemp = new BSTRX(8);
				// The item order here is the order the setter reads back by index, so a change to
				// one needs the same change in the other.
				bstrTemp[0] = this.m_DeviceName;
				bstrTemp[1] = this.m_Primary.ToString();
				bstrTemp[2] = this.m_Top.ToString();
				bstrTemp[3] = this.m_Left.ToString();
				bstrTemp[4] = this.m_Height.ToString();
				bstrTemp[5] = this.m_Width.ToString();
				bstrTemp[6] = this.m_Bottom.ToString();
				bstrTemp[7] = this.m_Right.ToString();

				return bstrTemp.Base64Extension;
			}
			private set
			{
				//	空扱いの場合。
				if (value.Length == 0)
				{
					this.Clear();
					return;
				}

				//	BSTRXへデコード変換
				try
				{
					// A parse failure, such as a non-boolean item 1 or a non-numeric coordinate,
					// lands in the catch. Clear then overwrites any fields already assigned before
					// the failure.
					BSTRX bstrTemp = new BSTRX(value, BSTRX.StringStyle.Base64Extension);
					this.m_DeviceName = bstrTemp[0];
					this.m_Primary = bool.Parse(bstrTemp[1]);
					this.m_Top = int.Parse(bstrTemp[2]);
					this.m_Left = int.Parse(bstrTemp[3]);
					this.m_Height = int.Parse(bstrTemp[4]);
					this.m_Width = int.Parse(bstrTemp[5]);
					this.m_Bottom = int.Parse(bstrTemp[6]);
					this.m_Right = int.Parse(bstrTemp[7]);
				}
				catch
				{
					this.Clear();
				}
			}
		}

		private void Clear()
		{
			this.m_DeviceName = string.Empty;
			this.m_Primary = false;
			// Coordinates become -1 rather than 0, so cleared data differs from a display whose
			// working area starts at the origin.
			this.m_Top = -1;
			this.m_Left = -1;
			this.m_Height = -1;
			this.m_Width = -1;
			this.m_Bottom = -1;
			this.m_Right = -1;
		}
		#endregion
	}
}
