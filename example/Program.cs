using System;

namespace BRGWinFormExample
{
  /// <summary>
  /// サンプルの起動
  /// </summary>
  public static class Program
  {
    /// <summary>
    /// 二重起動を確認して起動し、結果を終了コードで返す
    /// </summary>
    /// <returns>ApplicationResult</returns>
    [STAThread]
    public static int Main()
    {
      return (int)new ExampleForm().ApplicationRun(true);
    }
  }
}
