/*
 * Builds the sample main window: a list with two fixed rows fills the form, and a button docked at
 * the bottom shows how many rows the list holds, using message code 1 of the sample resource.
 */
using System;
using System.Windows.Forms;
using lorrevia.com.Bridge.Common;

namespace BRGWinFormExample
{
  /// <summary>
  /// サンプルのメインフォーム
  /// </summary>
  public class ExampleForm : FormBase
  {
    /// <summary>
    /// 一覧
    /// </summary>
    private ListView m_ListView;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public ExampleForm()
        : base("EXAMPLE", new ExampleResource())
    {
      InitializeComponent();
    }

    /// <summary>
    /// 件数ボタン
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void CountButton_Click(object sender, EventArgs e)
    {
      // The count is the only replacement value and fills {0} of message 1. With the two rows
      // added in InitializeComponent, it shows 2.
      InformationMessage(1, m_ListView.Items.Count.ToString());
    }

    /// <summary>
    /// コントロールの作成
    /// </summary>
    private void InitializeComponent()
    {
      Panel sPanel = new Panel();
      Button sCountButton = new Button();
      m_ListView = new ListView();
      SuspendLayout();
      m_ListView.Name = "ExampleListView";
      m_ListView.View = View.Details;
      m_ListView.Dock = DockStyle.Fill;
      m_ListView.Columns.Add("名前", 120);
      m_ListView.Columns.Add("値", 200);
      m_ListView.Items.Add(new ListViewItem(new string[] { "りんご", "100" }));
      m_ListView.Items.Add(new ListViewItem(new string[] { "みかん", "80" }));
      sPanel.Dock = DockStyle.Fill;
      sPanel.Controls.Add(m_ListView);
      sCountButton.Text = "件数";
      sCountButton.Dock = DockStyle.Bottom;
      sCountButton.Click += new EventHandler(CountButton_Click);
      ClientSize = new System.Drawing.Size(400, 300);
      Controls.Add(sPanel);
      Controls.Add(sCountButton);
      FormBorderStyle = FormBorderStyle.Sizable;
      StartPosition = FormStartPosition.Manual;
      Name = "ExampleForm";
      Text = "BRGWinForm サンプル";
      ResumeLayout(false);
    }
  }
}
