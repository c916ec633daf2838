using System.Resources;

namespace lorrevia.com.Bridge.Common.Resource
{
  /// <summary>
  /// リソース基底クラス
  /// </summary>
  /// <remarks>
  /// メッセージは具象クラスと同じアセンブリ・名前空間に埋め込まれた文字列テーブル(.resx)から
  /// リソース名で取得します。
  /// </remarks>
  public abstract class ResourceBase
  {
    #region 変数
    /// <summary>
    /// リソース名
    /// </summary>
    private readonly string m_ResourceName;

    /// <summary>
    /// リソースマネージャ
    /// </summary>
    private readonly ResourceManager m_ResourceManager;
    #endregion

    #region プロパティ
    /// <summary>
    /// リソース名
    /// </summary>
    public string ResourceName { get { return m_ResourceName; } }
    #endregion

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inResourceName">リソース名</param>
    protected ResourceBase(string inResourceName)
    {
      m_ResourceName = inResourceName;
      m_ResourceManager = new ResourceManager(GetType().Namespace + "." + inResourceName, GetType().Assembly);
    }
    #endregion

    #region メッセージ取得
    /// <summary>
    /// メッセージ取得
    /// </summary>
    /// <param name="inMessageCD">メッセージＣＤ</param>
    /// <param name="inMessageValues">キーワード置き換え({0}, {1}, ...)</param>
    /// <returns>メッセージ</returns>
    public string GetMessage(int inMessageCD, params string[] inMessageValues)
    {
      return string.Format(m_ResourceManager.GetString(inMessageCD.ToString()), inMessageValues);
    }
    #endregion
  }
}
