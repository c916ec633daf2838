/*
 * Saves and restores the column widths of a ListView through the registry reader and writer. The
 * constructor copies the control's current widths into an array, and GetRegistry may replace that
 * array with stored widths. Attach then pushes the array onto the columns, and SaveRegistry writes
 * it out in BSTRX Base64Extension form. The array is not re-read from the control after
 * construction, so SaveRegistry stores the widths as built or as last loaded.
 */
using System.Windows.Forms;

namespace lorrevia.com.Bridge.Common
{
	/// <summary>
	/// リストビューデータを提供します。
	/// </summary>
	public class ListViewData
	{
		private ListView m_ListView = null;
		private string m_SaveKey = string.Empty;
		private string m_ListViewName = string.Empty;
		/// <summary>
		/// Width per column, aligned by index with the list view's Columns. It is sized once in the
		/// constructor and only replaced as a whole by GetRegistry.
		/// </summary>
		private int[] m_ColumnWidths = null;

		/// <summary>
		/// リストビューを保存できるかを確認する。
		/// </summary>
		/// <param name="inListView">
		/// リストビュー。
		/// </param>
		public static bool IsSaveListView(ListView inListView)
		{
			//	リストビューのビューがDetailsではない。
			//	※LargeIcon、SmallIcon、List、Tileの場合は行ヘッダはない。
			if (inListView.View != View.Details)
			{
				return false;
			}

			//	表示しない場合。
			if (inListView.HeaderStyle == ColumnHeaderStyle.None)
			{
				return false;
			}

			//	カラムが設定されていない場合。
			if (inListView.Columns.Count == 0)
			{
				return false;
			}

			// Reached only for a Details view with a visible header and at least one column.
			return true;
		}

		#region インスタンス化
		/// <summary>
		/// プロパティ初期化付クラスコンストラクタ。
		/// </summary>
		/// <param name="inFormName">
		/// フォーム名。
		/// </param>
		/// <param name="inListView">
		/// リストビュー。
		/// </param>
		public ListViewData(string inFormName, ListView inListView)
		{
			// プロパティの設定。
			this.m_ListView = inListView;
			this.m_ListViewName = this.m_ListView.Name;
			// Registry value name: form "MainForm" with list view "lvFiles" gives
			// "MainForm_lvFiles", so list views with the same Name on one form share a value.
			this.m_SaveKey = inFormName + "_" + this.m_ListViewName;
			this.m_ColumnWidths = new int[inListView.Columns.Count];
			for (int i = 0; i < inListView.Columns.Count; i++)
			{
				this.m_ColumnWidths[i] = inListView.Columns[i].Width;
			}
		}
		#endregion

		#region レジストリ
		/// <summary>
		/// レジストリから行を取得する。
		/// </summary>
		/// <param name="inRegReader">
		/// レジストリリーダ。
		/// </param>
		public void GetRegistry(RegReader inRegReader)
		{
			string szGetValue = inRegReader.GetString(m_SaveKey, string.Empty);
			if (szGetValue.Length == 0)
			{
				return;
			}

			BSTRX bstrGetValue = new BSTRX(szGetValue, BSTRX.StringStyle.Base64Extension);

			//	リストビューとレジストリ情報で項目数が違う。
			if (m_ColumnWidths.Length != bstrGetValue.Items.Length)
			{
				return;
			}

			// Values are collected in a temporary array so that a negative width at any position
			// returns with m_ColumnWidths unchanged. A non-numeric item makes int.Parse throw out
			// of this method.
			int[] iwTemp = new int[bstrGetValue.Items.Length];
			for (int i = 0; i < bstrGetValue.Items.Length; i++)
			{
				int iTemp = int.Parse(bstrGetValue[i]);

				//	行の値が正しくない。
				if (iTemp < 0)
				{
					return;
				}

				iwTemp[i] = iTemp;
			}

			m_ColumnWidths = iwTemp;
		}

		/// <summary>
		/// リストビューに情報を設定する。
		/// </summary>
		public void Attach()
		{
			// Indexes m_ColumnWidths by the control's current column count, so columns must not be
			// added after construction.
			for (int i = 0; i < m_ListView.Columns.Count; i++)
			{
				m_ListView.Columns[i].Width = m_ColumnWidths[i];
			}
		}

		/// <summary>
		/// レジストリに行を保存する。
		/// </summary>
		/// <param name="inRegWriter">
		/// レジストリライタ。
		/// </param>
		public void SaveRegistry(RegWriter inRegWriter)
		{
			BSTRX bstrSaveValue = new BSTRX(m_ColumnWidths.Length);
			for (int i = 0; i < bstrSaveValue.Items.Length; i++)
			{
				bstrSaveValue[i] = m_ColumnWidths[i].ToString();
			}
			inRegWriter.SaveString(m_SaveKey, bstrSaveValue.Base64Extension);
		}

		/// <summary>
		/// レジストリから行を削除する。
		/// </summary>
		/// <param name="inRegWriter">
		/// レジストリライタ。
		/// </param>
		public void DeleteRegistry(RegWriter inRegWriter)
		{
			inRegWriter.Delete(m_SaveKey);
		}
		#endregion
	}
}
