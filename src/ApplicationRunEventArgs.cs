/*
 * Three argument types carry state for the stages of running an application: before it runs, when
 * an exception occurs, and when it finishes. The before-run arguments hold a writable error flag
 * that starts false. The exception and finish arguments hold values fixed at construction. All
 * three constructors are internal, so only code in this assembly creates these instances.
 */
using System;
using System.Windows.Forms;

namespace lorrevia.com.Bridge.Common
{
    /// <summary>
    /// アプリケーションを実行する事前イベント引数クラス
    /// </summary>
    public class ApplicationRunBeforeEventArgs : EventArgs
    {
        #region データメンバー
        /// <summary>
        /// 例外があるかのフラグ
        /// </summary>
        private bool m_IsError;
        #endregion

        #region プロパティ

        /// <summary>
        /// 例外があるかのフラグ
        /// </summary>
        public bool IsError
        {
            get
            {
                return m_IsError;
            }
            // The public setter lets any subscriber that receives this instance mark an error, and
            // the value stays until it is set again.
            set
            {
                m_IsError = value;
            }
        }

        #endregion

        /// <summary>
        /// Each new instance starts with no error flagged.
        /// </summary>
        internal ApplicationRunBeforeEventArgs()
        {
            m_IsError = false;
        }
    }

    /// <summary>
    /// アプリケーションを実行する例外イベント引数クラス
    /// </summary>
    public class ApplicationRunExceptionEventArgs
    {
        #region データメンバー
        private Exception m_Exception;
        private ApplicationResult m_ApplicationResult;
        #endregion

        #region プロパティ

        /// <summary>
        /// This is read-only, so the exception passed to the constructor cannot be replaced later.
        /// </summary>
        public Exception Exception
        {
            get
            {
                return m_Exception;
            }
        }

        public ApplicationResult ApplicationResult
        {
            get
            {
                return m_ApplicationResult;
            }
        }

        /// <summary>
        /// Both values are stored as given without null checks, so either property returns null if
        /// null was passed.
        /// </summary>
        internal ApplicationRunExceptionEventArgs(Exception inException, ApplicationResult inApplicationResult)
        {
            m_Exception = inException;
            m_ApplicationResult = inApplicationResult;
        }

        #endregion

    }

    /// <summary>
    /// アプリケーションを実行する終了イベント引数クラス
    /// </summary>
    public class ApplicationRunFinallyEventArgs
    {
        #region データメンバー
        private ApplicationResult m_ApplicationResult;
        #endregion

        #region プロパティ


        public ApplicationResult ApplicationResult
        {
            get
            {
                return m_ApplicationResult;
            }
        }

        /// <summary>
        /// The result is stored as given without a null check.
        /// </summary>
        internal ApplicationRunFinallyEventArgs(ApplicationResult inApplicationResult)
        {
            m_ApplicationResult = inApplicationResult;
        }

        #endregion

    }

}
