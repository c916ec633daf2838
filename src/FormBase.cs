/*
 * A Windows Forms base form whose first instance built with a system code and resource becomes the
 * process-wide main form, filling the static environment, resource and log writer that every
 * FormBase then reads. At Load each form restores its size, position, window state and list view
 * layout from per-user registry keys built from its Name, and at FormClosed it writes them back or
 * deletes them. ReSizeDemand and ReLocateDemand decide which of these values are read, saved or
 * removed. ApplicationRun wraps Application.Run with before, after, finally and exception events,
 * and records which phase failed. The main-form constructor has to run before any FormBase loads,
 * because Load throws when no main form exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using lorrevia.com.Bridge.Common.Resource;

namespace lorrevia.com.Bridge.Common
{
  /// <summary>
  /// フォーム基底クラス
  /// </summary>
  public class FormBase : Form
  {
    #region プロパティ
    /// <summary>
    /// メインフォーム
    /// </summary>
    public static Form MainForm { get { return s_MainForm; } }

    /// <summary>
    /// 環境ファイル
    /// </summary>
    public BRGEnvironments BRGEnvironments { get { return s_BRGEnvironments; } }

    /// <summary>
    /// メインフォームか？
    /// </summary>
    public bool IsMainForm { get { if (s_MainForm == this) return true; return false; } }

    /// <summary>
    /// フォームサイズチェックイベント
    /// </summary>
    public event FormSizeCheckEventHandler FormSizeCheckEvent;

    /// <summary>
    /// フォームサイズ情報保管イベント
    /// </summary>
    public event FormSizeSaveEventHandler FormSizeSaveEvent;

    /// <summary>
    /// アプリ実行前イベント
    /// </summary>
    public event ApplicationRunBeforeEventHandler ApplicationRunBeforeEvent;

    /// <summary>
    /// アプリ実行後イベント
    /// </summary>
    public event ApplicationRunAfterEventHandler ApplicationRunAfterEvent;

    /// <summary>
    /// アプリ実行後イベント(例外発生未処理分)
    /// </summary>
    public event ApplicationRunFinallyEventHandler ApplicationRunFinallyEvent;

    /// <summary>
    /// アプリ実行時例外発生イベント
    /// </summary>
    public event ApplicationRunExceptionEventHandler ApplicationRunExceptionEvent;

    /// <summary>
    /// フォームロードファイナルイベント
    /// </summary>
    public event FormLoadFinalEventHandler FormLoadFinalEvent;

    /// <summary>
    /// ローカルのリソース
    /// </summary>
    public ResourceBase MyResource { get { return s_MyResource; } }

    /// <summary>
    /// ログライター
    /// </summary>
    public BRGLogWriter BRGLogWriter { get { return s_BRGLogWriter; } }

    /// <summary>
    /// システムＣＤ
    /// </summary>
    public string SystemCD { get { return s_BRGEnvironments.SystemCD; } }

    /// <summary>
    /// リソース名(ユーザモジュール名としても使用しています)
    /// </summary>
    public string ResourceName { get { return s_MyResource.ResourceName; } }
    #endregion
    #region 未処理例外
    /// <summary>
    /// Receives exceptions that nothing in the AppDomain caught and sends them only to the event
    /// log, without showing a dialog.
    /// </summary>
    private static void OnUnhandledException(object sender, UnhandledExceptionEventArgs args)
    {
      WriteEventLogException((Exception)args.ExceptionObject);
    }

    /// <summary>
    /// イベントログ登録
    /// </summary>
    /// <param name="inException"></param>
    private static void WriteEventLogException(Exception inException)
    {
      // The event source is read from the BRGEnvironments type, not from s_BRGEnvironments, so
      // this works before any main form has been built; the writer is disposed after each message
      // and every entry uses id 999.
      using (EventLogWriter sEventLogWriter = new EventLogWriter(BRGEnvironments.AppBridgeEventSource))
      {
        // GetExceptionMessage is the detailed form of the text, the same one ExceptionMessage
        // writes to the log file.
        sEventLogWriter.WriteErrorMessage(999, UserException.GetExceptionMessage(inException));
      }
    }
    #endregion

    /// <summary>
    /// The static constructor runs once, before the first FormBase is created or a static member is
    /// used, so the handler is added once no matter how many forms are opened.
    /// </summary>
    static FormBase()
    {
      // Registering on CurrentDomain covers exceptions on every thread of the process, not only
      // those on the UI thread.
      AppDomain.CurrentDomain.UnhandledException += OnUnhandledException;
    }

    #region 変数
    /// <summary>
    /// メインフォーム
    /// </summary>
    private static Form s_MainForm;

    /// <summary>
    /// 環境ファイル
    /// </summary>
    private static BRGEnvironments s_BRGEnvironments;

    /// <summary>
    /// 開始時に最小化するフラグ
    /// </summary>
    private bool m_MinimumStart;

    /// <summary>
    /// 共通画面情報キー
    /// </summary>
    private string m_CurrentScreenKey;

    /// <summary>
    /// ウィンドウ状態キー
    /// </summary>
    private string m_WindowStateKey;

    /// <summary>
    /// 位置情報(上)キー
    /// </summary>
    private string m_TopKey;

    /// <summary>
    /// 位置情報(左)キー
    /// </summary>
    private string m_LeftKey;

    /// <summary>
    /// 位置情報(縦)キー
    /// </summary>
    private string m_HeightKey;

    /// <summary>
    /// 位置情報(横)キー
    /// </summary>
    private string m_WidthKey;

    /// <summary>
    /// このフォーム名
    /// </summary>
    private string m_FormName;

    /// <summary>
    /// フォームの初期高さ
    /// </summary>
    private int m_InitialHeight;

    /// <summary>
    /// フォームの初期幅
    /// </summary>
    private int m_InitialWidth;

    /// <summary>
    /// 位置情報保管予約
    /// </summary>
    private bool m_LocateReservation;

    /// <summary>
    /// サイズ情報保管予約
    /// </summary>
    private bool m_SizeReservation;

    /// <summary>
    /// 記録済み最終ウインドウ状態（最小化は通常扱い）
    /// </summary>
    private FormWindowState m_LastWindowState;

    /// <summary>
    /// ローカルのリソース
    /// </summary>
    private static ResourceBase s_MyResource;

    /// <summary>
    /// ログライター
    /// </summary>
    private static BRGLogWriter s_BRGLogWriter;

    /// <summary>
    /// リソースファイル名(ユーザモジュール名)
    /// </summary>
    private const string c_ResourceName = "BRGWinForm";

    /// <summary>
    /// ユーザ情報利用フラグ
    /// </summary>
    private bool m_UseUserRegistry;

    /// <summary>
    /// アプリ現在処理
    /// </summary>
    private ApplicationResult m_CurrentApplicationResult;

    /// <summary>
    /// コンポーネント
    /// </summary>
    private IContainer components;
    #endregion

    #region コンストラクタ
    /// <summary>
    /// コンストラクタ
    /// </summary>
    public FormBase()
        : this(false)
    {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inUseUserRegistry">ユーザ情報利用フラグ</param>
    public FormBase(bool inUseUserRegistry)
    {
      // This constructor is the one secondary forms use: it leaves all static state alone, and
      // through the parameterless overload it turns registry use off.
      InitializeComponent();

      // When this is false, Load always calls FormClear and FormClosed writes nothing to the
      // registry.
      m_UseUserRegistry = inUseUserRegistry;
      // Both reservations begin false, so stored or default placement applies unless
      // SetFormLocation or SetFormSize runs before Load.
      m_LocateReservation = false;
      m_SizeReservation = false;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inSystemCD">システムＣＤ</param>
    /// <param name="inMyResource">ユーザリソース</param>
    public FormBase(string inSystemCD, ResourceBase inMyResource)
        : this(inSystemCD, inMyResource, false, true)
    {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inSystemCD">システムＣＤ</param>
    /// <param name="inMyResource">ユーザリソース</param>
    /// <param name="inMinimumStart">開始時に最小化するフラグ</param>
    public FormBase(string inSystemCD, ResourceBase inMyResource, bool inMinimumStart)
        : this(inSystemCD, inMyResource, inMinimumStart, true)
    {
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="inSystemCD">システムＣＤ</param>
    /// <param name="inMyResource">ユーザリソース</param>
    /// <param name="inMinimumStart">開始時に最小化するフラグ</param>
    /// <param name="inUseUserRegistry">ユーザ情報利用フラグ</param>
    public FormBase(string inSystemCD, ResourceBase inMyResource, bool inMinimumStart, bool inUseUserRegistry)
    {
      // The layout and event wiring from InitializeComponent are applied before the singleton
      // check, so the form object exists even when the check below throws.
      InitializeComponent();

      m_MinimumStart = inMinimumStart;
      m_UseUserRegistry = inUseUserRegistry;

      // Only one main form per process is allowed; a second attempt throws message 1001 from the
      // BRGWinForm resource and leaves the existing statics as they were.
      if (s_MainForm != null)
      {
        throw new UserException(new BRGResource(c_ResourceName).GetMessage(1001));
      }
      // This is a process-wide setting on HttpControlBase and is made once, together with the main
      // form.
      HttpControlBase.ProcessMode = HttpControlBase.ProcessModeCode.ClientOnly;
      s_MainForm = this;
      s_BRGEnvironments = new BRGEnvironments(inSystemCD);
      s_MyResource = inMyResource;
      // The log writer's SystemCD and ModuleName later pick the registry location that every form
      // uses for its size and position keys.
      s_BRGLogWriter = new BRGLogWriter(SystemCD, s_MyResource);
      m_LocateReservation = false;
      m_SizeReservation = false;
    }
    #endregion

    #region フォームロケーションセット
    /// <summary>
    /// フォーム位置セット
    /// </summary>
    /// <param name="inTop">上</param>
    /// <param name="inLeft">左</param>
    public void SetFormLocation(int inTop, int inLeft)
    {
      // The reservation makes ReLocateDemand return false, so Load keeps this position instead of
      // the stored or default one, and on close the stored Top and Left keys are deleted.
      Top = inTop;
      Left = inLeft;
      m_LocateReservation = true;
    }
    #endregion
    #region フォームサイズセット
    /// <summary>
    /// フォームサイズセット
    /// </summary>
    /// <param name="inWindowState">ウィンドウ状態</param>
    /// <param name="inHeight">縦高</param>
    /// <param name="inWidth">横幅</param>
    public void SetFormSize(FormWindowState inWindowState, int inHeight, int inWidth)
    {
      // Height and Width are set before WindowState; the reservation makes ReSizeDemand false,
      // which also stops list view restore and, for CenterParent forms, position restore.
      Height = inHeight;
      Width = inWidth;
      WindowState = inWindowState;
      // Once this is set, the size keys and list view data are deleted at close rather than saved.
      m_SizeReservation = true;
    }
    #endregion

    #region フォームロード

    #region フォームロード(FormBase_Load)
    /// <summary>
    /// Wired to Load in InitializeComponent. In the designer no main form exists, so returning
    /// early keeps the check below from throwing there.
    /// </summary>
    private void FormBase_Load(object sender, EventArgs e)
    {
      if (DesignMode)
        return;

      // Any FormBase that is shown before the main-form constructor has run fails here with
      // message 1002.
      if (s_MainForm == null)
      {
        throw new UserException(new BRGResource(c_ResourceName).GetMessage(1002));
      }
      // Name is captured at Load, and the initial size is captured before any restore, so
      // FormClear can bring back the design-time size (or a size set earlier by SetFormSize).
      m_FormName = Name;
      m_InitialHeight = Height;
      m_InitialWidth = Width;

      // Keys take the form name plus a suffix; for a form named OrderForm they are OrderForm_Top,
      // OrderForm_Width and so on, so two forms with the same Name share their stored values.
      m_CurrentScreenKey = m_FormName + "_CurrentScreen";
      m_WindowStateKey = m_FormName + "_WindowState";
      m_TopKey = m_FormName + "_Top";
      m_LeftKey = m_FormName + "_Left";
      m_HeightKey = m_FormName + "_Height";
      m_WidthKey = m_FormName + "_Width";

      // A failed or rejected restore falls back to FormClear, the same path that is used when
      // registry use is off.
      if (m_UseUserRegistry)
      {
        if (!doFormSizeCheck())
        {
          FormClear();
        }
      }
      else
      {
        FormClear();
      }
      // m_LastWindowState is what FormClosed saves; a minimized start is recorded as Normal so
      // that Minimized is never written.
      if (WindowState == FormWindowState.Minimized)
      {//最小化で開始するときはNormalからスタートとする
        m_LastWindowState = FormWindowState.Normal;
      }
      else
      {
        m_LastWindowState = WindowState;
      }

      // Raised last, after size, position, state and list views are settled, so handlers see the
      // final layout.
      if (FormLoadFinalEvent != null)
      {
        FormLoadFinalEvent(this);
      }
    }
    #endregion

    #region フォームサイズチェック
    /// <summary>
    /// フォームサイズチェック
    /// </summary>
    /// <returns>False=保管情報エラー ,True=OK</returns>
    private bool doFormSizeCheck()
    {
      // Any exception while reading is shown and logged through ExceptionMessage and counts as a
      // failed check, which makes Load call FormClear.
      try
      {
        // The reader is opened on the user hive under the log writer's system code and module
        // name, the same location FormBase_FormClosed writes to.
        using (RegReader RegReader = new RegReader(RegBase.RegTypeCode.User, s_BRGLogWriter.SystemCD,
            s_BRGLogWriter.ModuleName))
        {
          // A missing key gives an empty string; a ScreenData whose Screen is null is treated as
          // no usable stored screen, and handlers get IsError already set to true.
          ScreenData CurrentScreenData = new ScreenData(RegReader.GetString(m_CurrentScreenKey, string.Empty));
          if (CurrentScreenData.Screen == null)
          {
            if (FormSizeCheckEvent != null)
            {
              FormSizeCheckEventArgs sEventArgs = new FormSizeCheckEventArgs(RegReader, CurrentScreenData);
              sEventArgs.IsError = true;
              FormSizeCheckEvent(this, sEventArgs);
            }
            return false;
          }
          // Height and Width come before Top and Left because GetDefaultTop and GetDefaultLeft
          // centre the form using its current size; list views come last.
          GetHeight(RegReader, CurrentScreenData);
          GetWidth(RegReader, CurrentScreenData);
          GetTop(RegReader, CurrentScreenData);
          GetLeft(RegReader, CurrentScreenData);
          GetWindowState(RegReader, CurrentScreenData);
          GetListView(RegReader);

          // A handler can reject the restore by setting IsError; Load then calls FormClear, which
          // overwrites whatever size and position the Get methods above had already applied.
          if (FormSizeCheckEvent != null)
          {
            FormSizeCheckEventArgs sEventArgs = new FormSizeCheckEventArgs(RegReader, CurrentScreenData);
            FormSizeCheckEvent(this, sEventArgs);
            if (sEventArgs.IsError)
            {
              return false;
            }
          }
        }
      }
      catch (Exception Exception)
      {
        ExceptionMessage(Exception);
        return false;
      }
      return true;
    }
    #endregion

    #region サイズがえ要求
    /// <summary>
    /// サイズがえ要求
    /// </summary>
    /// <returns>False=サイズがえ不要 , True=サイズがえ必要</returns>
    private bool ReSizeDemand()
    {
      // Only Sizable and SizableToolWindow borders qualify; for example, a FixedDialog form never
      // reads or saves size, window state or list view layout.
      if (FormBorderStyle != FormBorderStyle.Sizable &&
          FormBorderStyle != FormBorderStyle.SizableToolWindow)
      {
        return false;
      }
      if (m_SizeReservation)
      {
        return false;
      }
      return true;
    }
    #endregion
    #region 位置がえ要求
    /// <summary>
    /// 位置がえ要求
    /// </summary>
    /// <returns>False=位置がえ不要 , True=位置がえ必要</returns>
    private bool ReLocateDemand()
    {
      // Manual start position always qualifies. CenterScreen, and any other mode except
      // CenterParent, never does. CenterParent qualifies only with an owner and a resizable form.
      if (StartPosition != FormStartPosition.Manual)
      {
        if (StartPosition == FormStartPosition.CenterScreen)
        {
          return false;
        }
        else if (StartPosition == FormStartPosition.CenterParent)
        {
          if (Owner == null)
          {
            return false;
          }
          else if (!ReSizeDemand())
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
      // An explicit SetFormLocation call overrides every mode.
      if (m_LocateReservation)
      {
        return false;
      }
      return true;
    }
    #endregion

    #region フォームサイズ(成功ならリピートしない)
    #region 高さ
    /// <summary>
    /// 高さ
    /// </summary>
    /// <param name="inRegReader">レジストリ</param>
    /// <param name="inScreenData">画面情報</param>
    private void GetHeight(RegReader inRegReader, ScreenData inScreenData)
    {
      // Each Get method checks its own demand, so it can be called in any state without overriding
      // an explicit SetFormSize.
      if (!ReSizeDemand())
      {
        return;
      }
      // -1 marks a missing key; a stored value below MinimumSize.Height is ignored and the current
      // height is kept. The local Height hides the property, which is why this.Height is used.
      int Height = inRegReader.GetInt(m_HeightKey, -1);
      if (Height < 0)
      {
        return;
      }
      if (Height < MinimumSize.Height)
      {
        return;
      }
      this.Height = Height;
    }
    #endregion

    #region 幅
    /// <summary>
    /// 幅
    /// </summary>
    /// <param name="inRegReader">レジストリ</param>
    /// <param name="inScreenData">画面情報</param>
    private void GetWidth(RegReader inRegReader, ScreenData inScreenData)
    {
      if (!ReSizeDemand())
      {
        return;
      }
      // Same rules as GetHeight: a missing value or one narrower than MinimumSize.Width leaves the
      // width unchanged.
      int Width = inRegReader.GetInt(m_WidthKey, -1);
      if (Width < 0)
      {
        return;
      }
      if (Width < MinimumSize.Width)
      {
        return;
      }
      this.Width = Width;
    }
    #endregion
    #endregion

    #region フォーム位置(成功ならリピートしない)
    #region 上
    /// <summary>
    /// 上
    /// </summary>
    /// <param name="inRegReader">レジストリ</param>
    /// <param name="inScreenData">画面情報</param>
    private void GetTop(RegReader inRegReader, ScreenData inScreenData)
    {
      if (!ReLocateDemand())
      {
        return;
      }
      // The default top is applied first, so a missing or off-screen stored value still leaves the
      // form at a valid position.
      Top = GetDefaultTop();

      if (StartPosition == FormStartPosition.Manual)
      {//CenterParentなら常に上を中央位置にするためここは通らない
        int PosTop = inRegReader.GetInt(m_TopKey, -1);
        if (PosTop < 0)
        {
          return;
        }
        // A stored top below the bottom of the saved screen is rejected; with Bottom 1080, a
        // stored 1200 keeps the default.
        if (inScreenData.Bottom < PosTop)
        {
          return;
        }
        Top = PosTop;
      }
    }

    /// <summary>
    /// 規定位置の上開始位置
    /// </summary>
    /// <returns></returns>
    private int GetDefaultTop()
    {
      // With an owner in CenterParent mode the form centres on the owner; otherwise it centres in
      // the working area.
      if (StartPosition == FormStartPosition.CenterParent && Owner != null)
      {
        return GetCenterParentTop();
      }
      else if ((SystemInformation.WorkingArea.Height - SystemInformation.WorkingArea.Top) < Height)
      {
        // When the form is taller than the working area, it is pinned to 1 instead of getting a
        // negative centre.
        return 1;
      }
      // Worked example: working area Top 0 and Height 1040 with a form Height of 600 gives (1040 -
      // 600) / 2 + 0 = 220.
      return ((SystemInformation.WorkingArea.Height - Height) / 2) + SystemInformation.WorkingArea.Top;
    }

    /// <summary>
    /// 規定位置の上開始位置(CenterParent時のみ使用)
    /// </summary>
    /// <returns>上開始位置</returns>
    private int GetCenterParentTop()
    {
      // Integer arithmetic: Owner.Top 100, Owner.Height 800 and Height 400 give 100 + 400 - 200 =
      // 300. Any result below 1 is clamped to 1.
      int Result = Owner.Top + (Owner.Height / 2) - (Height / 2);
      if (Result < 1)
      {
        return 1;
      }
      return Result;
    }
    #endregion

    #region 左
    /// <summary>
    /// 左
    /// </summary>
    /// <param name="inRegReader">レジストリ</param>
    /// <param name="inScreenData">画面情報</param>
    private void GetLeft(RegReader inRegReader, ScreenData inScreenData)
    {
      if (!ReLocateDemand())
      {
        return;
      }
      // Mirrors GetTop: the default left first, then the stored left only in Manual mode and only
      // when it is no further right than the saved screen's Right edge.
      Left = GetDefaultLeft();
      if (StartPosition == FormStartPosition.Manual)
      {
        int PosLeft = inRegReader.GetInt(m_LeftKey, -1);
        if (PosLeft < 0)
        {
          return;
        }
        // With Right 1920, a stored left of 2000 is rejected and the default stays.
        if (inScreenData.Right < PosLeft)
        {
          return;
        }
        Left = PosLeft;
      }
    }

    /// <summary>
    /// 規定位置の左開始位置
    /// </summary>
    /// <returns></returns>
    private int GetDefaultLeft()
    {
      // Same selection as GetDefaultTop, applied to the horizontal axis.
      if (StartPosition == FormStartPosition.CenterParent && Owner != null)
      {
        return GetCenterParentLeft();
      }
      else if ((SystemInformation.WorkingArea.Width - SystemInformation.WorkingArea.Left) < Width)
      {
        return 1;
      }
      // Worked example: working area Left 0 and Width 1920 with a form Width of 800 gives (1920 -
      // 800) / 2 + 0 = 560.
      return ((SystemInformation.WorkingArea.Width - Width) / 2) + SystemInformation.WorkingArea.Left;
    }

    /// <summary>
    /// 規定位置の左開始位置(CenterParent時のみ使用)
    /// </summary>
    /// <returns>左開始位置</returns>
    private int GetCenterParentLeft()
    {
      // Owner.Left 50, Owner.Width 600 and Width 800 give 50 + 300 - 400 = -50, which is clamped
      // to 1.
      int Result = Owner.Left + (Owner.Width / 2) - (Width / 2);
      if (Result < 1)
      {
        return 1;
      }
      return Result;
    }
    #endregion
    #endregion
    #region ウィンドウ状態
    /// <summary>
    /// ウィンドウ状態
    /// </summary>
    /// <param name="inRegReader">レジストリ</param>
    /// <param name="inScreenData">画面情報</param>
    private void GetWindowState(RegReader inRegReader, ScreenData inScreenData)
    {
      // The minimized-start flag takes priority over the stored state, and a form without a
      // maximize box is always restored as Normal.
      if (m_MinimumStart)
      {
        WindowState = FormWindowState.Minimized;
        return;
      }
      if (!MaximizeBox)
      {
        WindowState = FormWindowState.Normal;
        return;
      }
      // Only the exact string Maximized restores a maximized window; an empty value or any other
      // text gives Normal.
      switch (inRegReader.GetString(m_WindowStateKey, string.Empty))
      {
        case "Maximized":
          WindowState = FormWindowState.Maximized;
          break;
        default:
          WindowState = FormWindowState.Normal;
          break;
      }
    }
    #endregion
    #region サイズクリア
    /// <summary>
    /// サイズクリア
    /// </summary>
    private void FormClear()
    {
      // Size is reset only when the form may be resized, and position only when relocation
      // applies, so explicit SetFormSize and SetFormLocation values survive.
      if (ReSizeDemand())
      {
        Height = m_InitialHeight;
        Width = m_InitialWidth;
      }
      if (ReLocateDemand())
      {
        Top = GetDefaultTop();
        Left = GetDefaultLeft();
      }

      // The window state is always reset here, to Minimized or Normal, including a state chosen
      // earlier through SetFormSize.
      if (m_MinimumStart)
      {
        WindowState = FormWindowState.Minimized;
        return;
      }
      WindowState = FormWindowState.Normal;
    }
    #endregion
    #endregion
    #region レイアウト
    /// <summary>
    /// Layout events keep the last non-minimized state, so a form that was maximized and then
    /// minimized is still saved as Maximized.
    /// </summary>
    private void FormBase_Layout(object sender, LayoutEventArgs e)
    {
      if (WindowState != FormWindowState.Minimized)
      {
        m_LastWindowState = WindowState;
      }
    }
    #endregion
    #region フォームクローズ済
    /// <summary>
    /// フォームクローズ済
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void FormBase_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Forms built without registry use neither save nor delete anything, and FormSizeSaveEvent
      // is not raised for them.
      if (!m_UseUserRegistry)
      {
        return;
      }
      using (RegWriter RegWriter = new RegWriter(RegBase.RegTypeCode.User, s_BRGLogWriter.SystemCD,
          s_BRGLogWriter.ModuleName))
      {
        // The screen the form is on now is recorded, so the next Load can check the stored Top and
        // Left against that screen's Bottom and Right.
        ScreenData CurrentScreenData = new ScreenData(Screen.FromControl(this));
        if (UseFormSave())
        {
          string WindowStateString;
          // m_LastWindowState is used instead of WindowState, because WindowState is forced to
          // Normal just below.
          if (m_LastWindowState == FormWindowState.Maximized)
          {
            WindowStateString = "Maximized";
          }
          else
          {
            WindowStateString = "Normal";
          }
          // The form is restored to Normal before Height, Width, Top and Left are read, so the
          // saved numbers are the normal bounds and not the maximized or minimized ones.
          if (WindowState != FormWindowState.Normal)
          {//最小化・最大化で終了するときはNormalにして保存
            WindowState = FormWindowState.Normal;
          }
          // The screen key is written whenever either demand holds, because GetTop and GetLeft
          // need it.
          RegWriter.SaveString(m_CurrentScreenKey, CurrentScreenData.EncodeString);
          // When size is not restorable, the size keys, state key and list view data are deleted,
          // so values from an earlier layout cannot reappear.
          if (ReSizeDemand())
          {
            RegWriter.SaveString(m_WindowStateKey, WindowStateString);
            RegWriter.SaveInt(m_HeightKey, Height);
            RegWriter.SaveInt(m_WidthKey, Width);
            SaveListView(RegWriter);
          }
          else
          {
            RegWriter.Delete(m_WindowStateKey);
            RegWriter.Delete(m_HeightKey);
            RegWriter.Delete(m_WidthKey);
            DeleteListView(RegWriter);
          }
          // Position follows its own demand, independent of size.
          if (ReLocateDemand())
          {
            RegWriter.SaveInt(m_TopKey, Top);
            RegWriter.SaveInt(m_LeftKey, Left);
          }
          else
          {
            RegWriter.Delete(m_TopKey);
            RegWriter.Delete(m_LeftKey);
          }
        }
        else
        {
          // When neither demand holds, every key for this form, including the screen key and list
          // view data, is removed.
          RegWriter.Delete(m_WindowStateKey);
          RegWriter.Delete(m_CurrentScreenKey);
          RegWriter.Delete(m_HeightKey);
          RegWriter.Delete(m_WidthKey);
          RegWriter.Delete(m_TopKey);
          RegWriter.Delete(m_LeftKey);
          DeleteListView(RegWriter);
        }
        // Raised in both branches while the writer is still open, so handlers can store extra
        // values under the same registry location.
        if (FormSizeSaveEvent == null)
        {
          return;
        }
        FormSizeSaveEventArgs sEventArgs = new FormSizeSaveEventArgs(RegWriter, CurrentScreenData);
        FormSizeSaveEvent(this, sEventArgs);
      }
    }
    #endregion

    #region 保管情報利用要求
    /// <summary>
    /// 保管情報利用要求
    /// </summary>
    /// <returns>false=保管しない , true=保管</returns>
    private bool UseFormSave()
    {
      // Saving is worthwhile when either size or position is restorable.
      if (ReSizeDemand())
      {
        return true;
      }
      if (ReLocateDemand())
      {
        return true;
      }
      return false;
    }
    #endregion

    #region リストビュー位置サイズ記録節
    #region リストビューコントロールオブジェクト
    /// <summary>
    /// リストビューコントロールオブジェクトの配列
    /// </summary>
    public ListView[] ListViews
    {
      // A new array is built on every access by walking the form's control tree, so it reflects
      // the controls as they are at the time of the call.
      get
      {
        List<ListView> sListViewList = new List<ListView>();
        doListViewCollect(sListViewList, Controls);
        return sListViewList.ToArray();
      }
    }

    /// <summary>
    /// リストビューコントロールオブジェクトの収集
    /// </summary>
    /// <param name="inListViewList">リストビューコントロールオブジェクトの途中保管リスト</param>
    /// <param name="inControls">コントロール配列</param>
    private void doListViewCollect(List<ListView> inListViewList, Control.ControlCollection inControls)
    {
      // Recursion only enters the container types listed here. TabPage and SplitterPanel both
      // derive from Panel, so the Panel branch carries the search into tab pages and split panels;
      // a ListView nested in any other kind of container is not found.
      foreach (Control TargetControl in inControls)
      {
        if (TargetControl is TabControl)
        {
          doListViewCollect(inListViewList, ((TabControl)TargetControl).Controls);
        }
        else if (TargetControl is SplitContainer)
        {
          doListViewCollect(inListViewList, ((SplitContainer)TargetControl).Controls);
        }
        else if (TargetControl is FlowLayoutPanel)
        {
          doListViewCollect(inListViewList, ((FlowLayoutPanel)TargetControl).Controls);
        }
        else if (TargetControl is GroupBox)
        {
          doListViewCollect(inListViewList, ((GroupBox)TargetControl).Controls);
        }
        else if (TargetControl is Panel)
        {
          doListViewCollect(inListViewList, ((Panel)TargetControl).Controls);
        }
        else if (TargetControl is TableLayoutPanel)
        {
          doListViewCollect(inListViewList, ((TableLayoutPanel)TargetControl).Controls);
        }
        else if (TargetControl is ListView)
        {
          // ListView is checked last, so a ListView is added only when it is not matched first as
          // one of the containers.
          inListViewList.Add((ListView)TargetControl);
        }
      }
    }
    #endregion
    #region レジストリから位置サイズ情報を得る
    #region クリック記録
    /// <summary>
    /// レジストリから位置サイズ情報を得る
    /// </summary>
    /// <param name="inRegReader">レジストリ</param>
    private void GetListView(RegReader inRegReader)
    {
      // Read, save and delete share one traversal; each passes a different delegate that receives
      // the same registry object.
      doListViewDataController(inRegReader, new ListViewDataStreamer(doGetListViewData), Controls);
    }
    #endregion

    #region リストビュー代理処理データストリーマ
    /// <summary>
    /// リストビュー代理処理データストリーマ
    /// </summary>
    /// <param name="inRegBase">レジストリ</param>
    /// <param name="inListViewData">リストビュー遅延設定データ</param>
    private delegate void ListViewDataStreamer(RegBase inRegBase, ListViewData inListViewData);
    #endregion

    #region レジストリから位置サイズ情報を得る(クリック記録)
    /// <summary>
    /// レジストリから位置サイズ情報を得る(クリック記録)
    /// </summary>
    /// <param name="inRegBase">レジストリ</param>
    /// <param name="inListViewData">リストビュー遅延設定データ</param>
    private void doGetListViewData(RegBase inRegBase, ListViewData inListViewData)
    {
      // The cast holds because GetListView passes its RegReader straight through; the stored data
      // is read first, then applied to the ListView with Attach.
      inListViewData.GetRegistry((RegReader)inRegBase);
      inListViewData.Attach();
    }
    #endregion
    #endregion

    #region レジストリへ位置サイズ情報を保管する
    #region クリック記録
    /// <summary>
    /// レジストリへ位置サイズ情報を保管する(クリック記録)
    /// </summary>
    /// <param name="inRegWriter">レジストリ</param>
    private void SaveListView(RegWriter inRegWriter)
    {
      // Called only from FormBase_FormClosed when ReSizeDemand holds.
      doListViewDataController(inRegWriter, new ListViewDataStreamer(doSaveListViewData), Controls);
    }
    #endregion

    #region リストビュー代理処理データストリーマ(レジストリへ位置サイズ情報を保管する処理クリック記録)
    /// <summary>
    /// リストビュー代理処理データストリーマ(レジストリへ位置サイズ情報を保管する処理クリック記録)
    /// </summary>
    /// <param name="inRegBase">レジストリ</param>
    /// <param name="inListViewData">リストビュー遅延設定データ</param>
    private void doSaveListViewData(RegBase inRegBase, ListViewData inListViewData)
    {
      // The cast holds because SaveListView and DeleteListView always pass a RegWriter.
      inListViewData.SaveRegistry((RegWriter)inRegBase);
    }
    #endregion
    #endregion

    #region レジストリから位置サイズ情報を削除する
    #region クリック記録
    /// <summary>
    /// レジストリから位置サイズ情報を削除する(クリック記録)
    /// </summary>
    /// <param name="inRegWriter">レジストリ</param>
    private void DeleteListView(RegWriter inRegWriter)
    {
      // Used both when the form is not resizable and when nothing is saved, so stale list view
      // entries are cleared.
      doListViewDataController(inRegWriter, new ListViewDataStreamer(doDeleteListViewData), Controls);
    }
    #endregion

    #region リストビュー代理処理データストリーマ(レジストリから位置サイズ情報を削除)
    /// <summary>
    /// リストビュー代理処理データストリーマ(レジストリから位置サイズ情報を削除)
    /// </summary>
    /// <param name="inRegBase">レジストリ</param>
    /// <param name="inListViewData">リストビュー遅延設定データ</param>
    private void doDeleteListViewData(RegBase inRegBase, ListViewData inListViewData)
    {
      // Removes this ListView's entries, which are keyed by form name through the ListViewData
      // built by the controller.
      inListViewData.DeleteRegistry((RegWriter)inRegBase);
    }
    #endregion
    #endregion

    #region リストビュー処理表示ファサード(クリック記録)
    /// <summary>
    /// リストビュー処理表示ファサード(クリック記録)
    /// </summary>
    /// <param name="inRegBase">レジストリ</param>
    /// <param name="inListViewDataStreamer">リストビュー代理処理データストリーマ</param>
    /// <param name="inControls">コントロール</param>
    private void doListViewDataController(RegBase inRegBase, ListViewDataStreamer inListViewDataStreamer,
      Control.ControlCollection inControls)
    {
      // Every ListView found on the form is checked; only those that ListViewData.IsSaveListView
      // accepts are processed, each with a new ListViewData built from this form's name.
      foreach (ListView TargetListView in ListViews)
      {
        if (!ListViewData.IsSaveListView(TargetListView))
        {
          continue;
        }
        ListViewData sListViewData = new ListViewData(m_FormName, TargetListView);
        inListViewDataStreamer(inRegBase, sListViewData);
      }
    }
    #endregion
    #endregion

    #region マウスカーソルの制御
    #region 待機カーソル
    /// <summary>
    /// 待機カーソル
    /// </summary>
    public void SetCursorWait()
    {
      // Only the cursor changes; the form stays usable.
      Cursor = Cursors.WaitCursor;
    }
    #endregion
    #region 通常カーソル
    /// <summary>
    /// 通常カーソル
    /// </summary>
    public void SetCursorNormal()
    {
      Cursor = Cursors.Default;
    }
    #endregion

    #region 待機カーソル(ロック)
    /// <summary>
    /// 待機カーソル(ロック)
    /// </summary>
    public void SetCursorWaitWithLock()
    {
      // Disabling the form blocks input during long work; pair this with SetCursorNormalWithLock.
      Enabled = false;
      Cursor = Cursors.WaitCursor;
    }
    #endregion
    #region 通常カーソル(ロック解除)
    /// <summary>
    /// 通常カーソル(ロック解除)
    /// </summary>
    public void SetCursorNormalWithLock()
    {
      // Pending messages are processed while the form is still disabled, so input queued during
      // the busy period does not reach its controls; the form is then enabled and activated to get
      // focus back.
      Application.DoEvents();
      Enabled = true;
      Cursor = Cursors.Default;
      Activate();
    }
    #endregion
    #endregion

    #region メッセージ表示
    #region インフォメーション
    /// <summary>
    /// インフォメーションメッセージ
    /// </summary>
    /// <param name="inMessageCD">メッセージＣＤ</param>
    /// <param name="inMessageValues">キーワード置き換え</param>
    public void InformationMessage(int inMessageCD, params string[] inMessageValues)
    {
      // Text comes from the shared main resource with placeholders filled in from inMessageValues;
      // every dialog uses MainForm.Text as its caption and this form as its owner.
      MessageBox.Show(this, s_MyResource.GetMessage(inMessageCD, inMessageValues), MainForm.Text,
                          MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// エクスクラメーションメッセージ
    /// </summary>
    /// <param name="inMessageCD">メッセージＣＤ</param>
    /// <param name="inMessageValues">キーワード置き換え</param>
    public void ExclamationMessage(int inMessageCD, params string[] inMessageValues)
    {
      MessageBox.Show(this, s_MyResource.GetMessage(inMessageCD, inMessageValues), MainForm.Text,
                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    /// <summary>
    /// ワーニングメッセージ
    /// </summary>
    /// <param name="inMessageCD">メッセージＣＤ</param>
    /// <param name="inMessageValues">キーワード置き換え</param>
    public void WarningMessage(int inMessageCD, params string[] inMessageValues)
    {
      // This shows the same Exclamation icon as ExclamationMessage; MessageBoxIcon.Warning has the
      // same value.
      MessageBox.Show(this, s_MyResource.GetMessage(inMessageCD, inMessageValues), MainForm.Text,
                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    /// <summary>
    /// エラーメッセージ
    /// </summary>
    /// <param name="inMessageCD">メッセージＣＤ</param>
    /// <param name="inMessageValues">キーワード置き換え</param>
    public void ErrorMessage(int inMessageCD, params string[] inMessageValues)
    {
      // Hand is the error (stop) icon.
      MessageBox.Show(this, s_MyResource.GetMessage(inMessageCD, inMessageValues), MainForm.Text,
                          MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }

    /// <summary>
    /// 指定メッセージ表示
    /// </summary>
    /// <param name="inButtons">ボタン</param>
    /// <param name="inIcon">アイコン</param>
    /// <param name="inMessageCD">メッセージＣＤ</param>
    /// <param name="inMessageValues">キーワード置き換え</param>
    /// <returns>押されたボタン情報</returns>
    public DialogResult ResultMessage(MessageBoxButtons inButtons, MessageBoxIcon inIcon, int inMessageCD,
      params string[] inMessageValues)
    {
      // The caller's button choice is returned, so the outcome can be tested against DialogResult.
      return MessageBox.Show(this, s_MyResource.GetMessage(inMessageCD, inMessageValues), MainForm.Text,
                             inButtons, inIcon);
    }

    /// <summary>
    /// 指定デフォルトメッセージ表示
    /// </summary>
    /// <param name="inButtons">ボタン</param>
    /// <param name="inIcon">アイコン</param>
    /// <param name="inDefaultButton">デフォルトボタン</param>
    /// <param name="inMessageCD">メッセージＣＤ</param>
    /// <param name="inMessageValues">キーワード置き換え</param>
    /// <returns>押されたボタン情報</returns>
    public DialogResult ResultMessage(MessageBoxButtons inButtons, MessageBoxIcon inIcon,
      MessageBoxDefaultButton inDefaultButton, int inMessageCD, params string[] inMessageValues)
    {
      return MessageBox.Show(this, s_MyResource.GetMessage(inMessageCD, inMessageValues), MainForm.Text,
                             inButtons, inIcon, inDefaultButton);
    }
    #endregion
    #region リソース変更インフォメーション
    /// <summary>
    /// インフォメーションメッセージ
    /// </summary>
    /// <param name="inResource">リソース</param>
    /// <param name="inMessageCD">メッセージＣＤ</param>
    /// <param name="inMessageValues">キーワード置き換え</param>
    public void InformationMessage(ResourceBase inResource, int inMessageCD, params string[] inMessageValues)
    {
      // These overloads take their text from a resource the caller passes instead of the main one;
      // the caption is still MainForm.Text.
      MessageBox.Show(this, inResource.GetMessage(inMessageCD, inMessageValues), MainForm.Text,
                          MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
    }

    /// <summary>
    /// エクスクラメーションメッセージ
    /// </summary>
    /// <param name="inResource">リソース</param>
    /// <param name="inMessageCD">メッセージＣＤ</param>
    /// <param name="inMessageValues">キーワード置き換え</param>
    public void ExclamationMessage(ResourceBase inResource, int inMessageCD, params string[] inMessageValues)
    {
      MessageBox.Show(this, inResource.GetMessage(inMessageCD, inMessageValues), MainForm.Text,
                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    /// <summary>
    /// ワーニングメッセージ
    /// </summary>
    /// <param name="inResource">リソース</param>
    /// <param name="inMessageCD">メッセージＣＤ</param>
    /// <param name="inMessageValues">キーワード置き換え</param>
    public void WarningMessage(ResourceBase inResource, int inMessageCD, params string[] inMessageValues)
    {
      MessageBox.Show(this, inResource.GetMessage(inMessageCD, inMessageValues), MainForm.Text,
                          MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
    }

    /// <summary>
    /// エラーメッセージ
    /// </summary>
    /// <param name="inResource">リソース</param>
    /// <param name="inMessageCD">メッセージＣＤ</param>
    /// <param name="inMessageValues">キーワード置き換え</param>
    public void ErrorMessage(ResourceBase inResource, int inMessageCD, params string[] inMessageValues)
    {
      MessageBox.Show(this, inResource.GetMessage(inMessageCD, inMessageValues), MainForm.Text,
                          MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }

    /// <summary>
    /// 指定メッセージ表示
    /// </summary>
    /// <param name="inResource">リソース</param>
    /// <param name="inButtons">ボタン</param>
    /// <param name="inIcon">アイコン</param>
    /// <param name="inMessageCD">メッセージＣＤ</param>
    /// <param name="inMessageValues">キーワード置き換え</param>
    /// <returns>押されたボタン情報</returns>
    public DialogResult ResultMessage(ResourceBase inResource, MessageBoxButtons inButtons, MessageBoxIcon inIcon, int inMessageCD,
      params string[] inMessageValues)
    {
      return MessageBox.Show(this, inResource.GetMessage(inMessageCD, inMessageValues), MainForm.Text,
                             inButtons, inIcon);
    }

    /// <summary>
    /// 指定デフォルトメッセージ表示
    /// </summary>
    /// <param name="inResource">リソース</param>
    /// <param name="inButtons">ボタン</param>
    /// <param name="inIcon">アイコン</param>
    /// <param name="inDefaultButton">デフォルトボタン</param>
    /// <param name="inMessageCD">メッセージＣＤ</param>
    /// <param name="inMessageValues">キーワード置き換え</param>
    /// <returns>押されたボタン情報</returns>
    public DialogResult ResultMessage(ResourceBase inResource, MessageBoxButtons inButtons, MessageBoxIcon inIcon,
      MessageBoxDefaultButton inDefaultButton, int inMessageCD, params string[] inMessageValues)
    {
      return MessageBox.Show(this, inResource.GetMessage(inMessageCD, inMessageValues), MainForm.Text,
                             inButtons, inIcon, inDefaultButton);
    }
    #endregion

    #region 例外情報表示
    /// <summary>
    /// 例外情報表示
    /// </summary>
    /// <param name="inException">例外オブジェクト</param>
    public void ExceptionMessage(Exception inException)
    {
      // The log gets the detailed exception text under message 65000 of the BRGWinForm resource at
      // Error level, while the dialog shows only the simple message.
      BRGResource BrgFormResource = new BRGResource(c_ResourceName);
      s_BRGLogWriter.WriteLog(string.Empty, string.Empty, LogLevelCode.Error, LogRecTypeCode.Internal,
        BrgFormResource, 65000, UserException.GetExceptionMessage(inException));
      MessageBox.Show(this, BrgFormResource.GetMessage(65000,
                        UserException.GetExceptionSimpleMessage(inException)), MainForm.Text,
                      MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }

    /// <summary>
    /// 例外情報表示(同時に動作する別Thread終了用)
    /// </summary>
    /// <param name="inException">例外オブジェクト</param>
    /// <param name="inThreadName"></param>
    public void ExceptionMessage(Exception inException, string inThreadName)
    {
      // Behaves the same as the single-argument overload.
      BRGResource sBrgFormResource = new BRGResource(c_ResourceName);
      s_BRGLogWriter.WriteLog(string.Empty, string.Empty, LogLevelCode.Error, LogRecTypeCode.Internal,
        sBrgFormResource, 65000, UserException.GetExceptionMessage(inException));
      MessageBox.Show(this, sBrgFormResource.GetMessage(65000,
                        UserException.GetExceptionSimpleMessage(inException)), MainForm.Text,
                      MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }

    /// <summary>
    /// 静的メンバで動作する時の例外処理
    /// </summary>
    /// <param name="inSystemCD">システムＣＤ</param>
    /// <param name="inResource">リソース</param>
    /// <param name="inException">例外オブジェクト</param>
    public static void ExceptionMessage(string inSystemCD, ResourceBase inResource, Exception inException)
    {
      // The static form needs no main form: it builds its own log writer, sets ModuleName to the
      // resource name, uses the system code as the caption, and shows the dialog without an owner.
      BRGResource sBrgFormResource = new BRGResource(c_ResourceName);
      BRGLogWriter sBRGLogWriter = new BRGLogWriter(inSystemCD, inResource);
      sBRGLogWriter.ModuleName = inResource.ResourceName;
      sBRGLogWriter.WriteLog(string.Empty, string.Empty, LogLevelCode.Error, LogRecTypeCode.Internal,
        sBrgFormResource, 65000, UserException.GetExceptionMessage(inException));
      MessageBox.Show(sBrgFormResource.GetMessage(65000,
                        UserException.GetExceptionSimpleMessage(inException)), inSystemCD,
                      MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }

    /// <summary>
    /// 静的メンバで動作する時の例外処理(同時に動作する別Thread終了用)
    /// </summary>
    /// <param name="inSystemCD">システムＣＤ</param>
    /// <param name="inResource">リソース</param>
    /// <param name="inException">例外オブジェクト</param>
    /// <param name="inThreadName"></param>
    public static void ExceptionMessage(string inSystemCD, ResourceBase inResource, Exception inException,
      string inThreadName)
    {
      // Same steps as the three-argument static overload.
      BRGResource sBrgFormResource = new BRGResource(c_ResourceName);
      BRGLogWriter sBRGLogWriter = new BRGLogWriter(inSystemCD, inResource);
      sBRGLogWriter.ModuleName = inResource.ResourceName;
      sBRGLogWriter.WriteLog(string.Empty, string.Empty, LogLevelCode.Error, LogRecTypeCode.Internal,
        sBrgFormResource, 65000, UserException.GetExceptionMessage(inException));
      MessageBox.Show(sBrgFormResource.GetMessage(65000,
                        UserException.GetExceptionSimpleMessage(inException)), inSystemCD,
                      MessageBoxButtons.OK, MessageBoxIcon.Hand);
    }
    #endregion
    #endregion

    #region 起動処理
    /// <summary>
    /// 起動処理
    /// </summary>
    /// <returns>アプリケーション処理の結果</returns>
    public ApplicationResult ApplicationRun()
    {
      return ApplicationRun(false);
    }

    /// <summary>
    /// 起動処理
    /// </summary>
    /// <param name="inUseDuplicateCheck">二重起動確認をするか</param>
    /// <returns>アプリケーション処理の結果</returns>
    public ApplicationResult ApplicationRun(bool inUseDuplicateCheck)
    {
      // m_CurrentApplicationResult marks the phase in progress. Each step sets its own value
      // before running and resets it to OtherException when it finishes, so the value left after
      // an exception shows where it happened; for example, a throwing after-handler leaves
      // AfterException.
      m_CurrentApplicationResult = ApplicationResult.OtherException;
      try
      {
        WaitMutex sWaitMutex = null;
        try
        {
          try
          {
            if (inUseDuplicateCheck)
            {
              // The mutex name is built from the main form's title. When another instance already
              // owns it, that instance's window is activated and MutexError is returned; the
              // finally block still runs.
              sWaitMutex = new WaitMutex("lorrevia.com.Bridge.Common." + MainForm.Text, false,
                WaitMutex.MutexRangeCode.SystemCommon, false);
              if (!sWaitMutex.HasOwnership)
              {
                ActiveWindowControl.ActivateWindow(Text);
                return ApplicationResult.MutexError;
              }
            }
            // A before-handler that sets IsError makes this return BeforeError without entering
            // the message loop.
            if (!doApplicationRunBefore())
            {
              return m_CurrentApplicationResult;
            }
            doApplicationRun();
            doApplicationRunAfter();
          }
          catch (Exception Exception)
          {
            // Exceptions from the before, run and after phases are reported here; the mutex is
            // still released and the finally event still runs before the result is returned.
            doApplicationRunException(Exception);
            return m_CurrentApplicationResult;
          }
        }
        finally
        {
          // The mutex is held for the whole message loop and released only here.
          if (sWaitMutex != null)
          {
            sWaitMutex.Dispose();
          }
          doApplicationRunFinally();
        }
      }
      catch (Exception Exception)
      {
        // The outer catch handles exceptions thrown by the finally block itself, such as a
        // throwing finally-handler, which leaves FinallyException.
        doApplicationRunException(Exception);
        return m_CurrentApplicationResult;
      }
      // Normal is returned only when every phase, including the finally event, completed.
      return ApplicationResult.Normal;
    }

    /// <summary>
    /// アプリケーションが実行される直前に呼び出し
    /// </summary>
    /// <returns>結果(継続可)</returns>
    private bool doApplicationRunBefore()
    {
      // With no handler subscribed, the result is left unchanged and the run continues.
      if (ApplicationRunBeforeEvent == null)
      {
        return true;
      }

      // Set before the handler runs, so a throwing handler is reported as BeforeException.
      m_CurrentApplicationResult = ApplicationResult.BeforeException;
      ApplicationRunBeforeEventArgs sEventArgs = new ApplicationRunBeforeEventArgs();
      ApplicationRunBeforeEvent(this, sEventArgs);
      if (sEventArgs.IsError)
      {
        m_CurrentApplicationResult = ApplicationResult.BeforeError;
        return false;
      }
      m_CurrentApplicationResult = ApplicationResult.OtherException;
      return true;
    }

    /// <summary>
    /// アプリケーションが実行される
    /// </summary>
    private void doApplicationRun()
    {
      m_CurrentApplicationResult = ApplicationResult.ApplicationException;
      // Blocks until this form closes; an exception escaping the loop leaves ApplicationException.
      System.Windows.Forms.Application.Run(this);
      m_CurrentApplicationResult = ApplicationResult.OtherException;
    }

    /// <summary>
    /// アプリケーションが実行された後に呼び出し
    /// </summary>
    private void doApplicationRunAfter()
    {
      if (ApplicationRunAfterEvent == null)
      {
        return;
      }

      m_CurrentApplicationResult = ApplicationResult.AfterException;
      EventArgs sEventArgs = new EventArgs();
      ApplicationRunAfterEvent(this, sEventArgs);
      m_CurrentApplicationResult = ApplicationResult.OtherException;
    }

    /// <summary>
    /// 最終呼び出し
    /// </summary>
    private void doApplicationRunFinally()
    {
      if (ApplicationRunFinallyEvent == null)
      {
        return;
      }

      // The arguments capture the result before it changes to FinallyException, so the handler
      // sees the outcome of the run; after a normal run or MutexError that outcome is
      // OtherException.
      ApplicationRunFinallyEventArgs sEventArgs = new ApplicationRunFinallyEventArgs(m_CurrentApplicationResult);
      m_CurrentApplicationResult = ApplicationResult.FinallyException;
      ApplicationRunFinallyEvent(this, sEventArgs);
      m_CurrentApplicationResult = ApplicationResult.OtherException;
    }

    /// <summary>
    /// 例外発生時呼び出し
    /// </summary>
    /// <param name="inException"></param>
    private void doApplicationRunException(Exception inException)
    {
      // With no handler, the exception is logged and shown through ExceptionMessage. With a
      // handler, the handler gets the exception and the phase, and this class shows nothing.
      if (ApplicationRunExceptionEvent == null)
      {
        ExceptionMessage(inException);
        return;
      }

      ApplicationRunExceptionEventArgs sEventArgs =
        new ApplicationRunExceptionEventArgs(inException, m_CurrentApplicationResult);
      ApplicationRunExceptionEvent(this, sEventArgs);
    }
    #endregion

    #region フォームが破棄されている
    /// <summary>
    /// 使用されているリソースを解除
    /// </summary>
    /// <param name="disposing"></param>
    protected override void Dispose(bool disposing)
    {
      // components is disposed only on an explicit dispose, then the Form base class releases its
      // own resources.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }
    #endregion

    /// <summary>
    /// Manual StartPosition is the default here, so derived forms take part in position restore
    /// unless they change it. Load, Layout and FormClosed are wired to the handlers that restore,
    /// track and save layout. Registry keys use the Name that is in effect when Load runs.
    /// </summary>
    private void InitializeComponent()
    {
      SuspendLayout();
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(292, 266);
      Name = "FormBase";
      StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      Text = "FormBase";
      Load += new System.EventHandler(FormBase_Load);
      Layout += new System.Windows.Forms.LayoutEventHandler(FormBase_Layout);
      FormClosed += new System.Windows.Forms.FormClosedEventHandler(FormBase_FormClosed);
      ResumeLayout(false);
    }
  }
}
