/*
 * Defines the library's exception type, which carries only a message. It also provides two helpers
 * that turn any exception into text: a full form that walks the inner-exception chain, and a short
 * form that gives the outer message only.
 */
using System;
using System.Text;

namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// ユーザ例外
  /// </summary>
  public class UserException : Exception
  {
    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inMessage">メッセージ</param>
    public UserException(string inMessage)
        : base(inMessage)
    {
    }
    #endregion

    #region 例外メッセージ
    /// <summary>
    /// 例外メッセージ(型・メッセージ・スタックトレースを内部例外まで)
    /// </summary>
    /// <param name="inException">例外オブジェクト</param>
    /// <returns>例外メッセージ</returns>
    public static string GetExceptionMessage(Exception inException)
    {
      StringBuilder sMessage = new StringBuilder();
      // Walks from the outer exception inward until InnerException is null. For example, an
      // InvalidOperationException wrapping an ArgumentException yields two three-line blocks, with
      // the outer one first.
      for (Exception sException = inException; sException != null; sException = sException.InnerException)
      {
        sMessage.AppendLine(sException.GetType().FullName);
        sMessage.AppendLine(sException.Message);
        // An exception that was never thrown has a null StackTrace, which AppendLine writes as an
        // empty line.
        sMessage.AppendLine(sException.StackTrace);
      }
      return sMessage.ToString();
    }

    /// <summary>
    /// 例外メッセージ(メッセージのみ)
    /// </summary>
    /// <param name="inException">例外オブジェクト</param>
    /// <returns>例外メッセージ</returns>
    public static string GetExceptionSimpleMessage(Exception inException)
    {
      return inException.Message;
    }
    #endregion
  }
}
