using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using JALNENIA.BIM.RevitCommonLib.Tool;
using Form = System.Windows.Forms.Form;
using Control = System.Windows.Forms.Control;
using Point = System.Drawing.Point;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Base for tool dialogs that are owned by the host main window, close on Escape or when their
    /// document closes, and can store control values.
    /// </summary>
    public class RevitToolFormBase : Form
    {
        //--Fields--
        static WindowWrapper revitMain = new WindowWrapper(Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp.MainWindowHandle);

        private bool m_isEscNeed = true;
        private bool m_isNoError = true;
        private bool m_isHidden = false;
        //--控制事件--
        private bool xevent = true;

        private readonly ControlMemory _conMem = new ControlMemory();

        //--Properties--
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        private extern static bool NativeSetForegroundWindow(IntPtr hWnd);

        // Where user32 has no SetForegroundWindow (Mono's Windows Forms), the window is activated instead.
        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            try
            {
                return NativeSetForegroundWindow(hWnd);
            }
            catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException)
            {
                var form = Control.FromHandle(hWnd) as Form;
                if (form != null) form.Activate();
                return form != null;
            }
        }

        public event EventHandler MouseOut;

        //是否需要自动出发Esc,当窗体关闭后
        public bool IsEscNeedAfterClosing
        {
            get { return m_isEscNeed; }
            set { m_isEscNeed = value; }
        }

        public bool IsNoError
        {
            get { return m_isNoError; }
            set { m_isNoError = value; }
        }

        public bool Xevent { get => xevent; set => xevent = value; }

        //--Public Methods--
        public RevitToolFormBase()
        {
            // KeyPreview lets the form see Escape even while a child control has focus.
            KeyPreview = true;
            //注册KeyDown事件
            KeyDown += (sender, e) =>
            {
                if (e.KeyData == Keys.Escape)
                    CloseForm(sender, e);
            };
            //加载Form
            Load += delegate { Show(); };
            //设置图标
            Icon = ContextualHelpUtility.smallIcon;
            //关闭窗体时激活owner窗口
            FormClosing += (_sender, _e) =>
            {
                // Reactivating the owner returns focus to the host window.
                if ((_sender as Form).Owner != null)
                {
                    (_sender as Form).Owner.Activate();
                }
            };
        }

        /// <summary>
        /// 带标题的构造函数。
        /// </summary>
        public RevitToolFormBase(string title) : this()
        {
            Text = title;
        }

        /// <summary>
        /// 用任务对话框显示执行结果。
        /// </summary>
        public void ShowResultTaskDialog(string title, string result)
        {
            Autodesk.Revit.UI.TaskDialog.Show(title, result);
        }

        /// <summary>
        /// 工具的数据目录：&lt;ApplicationData&gt;/JALNENIA.BIM/工具名
        /// </summary>
        public string BasePath { get; private set; }

        /// <summary>
        /// 设置工具的通用路径（数据目录），没有时创建
        /// </summary>
        protected void OnBasePathInit(string toolName)
        {
            BasePath = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(ControlMemory.FilePath), toolName);
            System.IO.Directory.CreateDirectory(BasePath);
        }

        protected virtual void CloseForm(object sender, EventArgs e)
        {
            // While the form is hidden, Escape does not close it.
            if (this.m_isHidden)
            {
                return;
            }

            //关闭窗体
            Close();
        }

        private void ShowAsRevitChild(Autodesk.Revit.UI.UIDocument uidoc, bool sizable)
        {
            //隐藏关闭按钮
            if (!sizable)
            {
                FormBorderStyle = FormBorderStyle.FixedDialog;
                MaximizeBox = false;
                MinimizeBox = false;
            }
            Form rvtForm = this;
            //初始化父窗体
            unvell.Common.Win32Lib.Win32Window win32Wnd = new unvell.Common.Win32Lib.Win32Window(Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp.MainWindowHandle);
            // FromHandle returns null when no Windows Forms control wraps the host window. In that
            // case the form is shown without an owner.
            System.Windows.Forms.Control rvtBox = System.Windows.Forms.Control.FromHandle(win32Wnd.Handle);
            if (rvtBox != null)
            {
                rvtForm.Owner = rvtBox.FindForm();
                //显示窗体
                this.m_isHidden = false;
                rvtForm.Show();
                IntPtr h1 = rvtForm.Handle;
                IntPtr h2 = unvell.Common.Win32Lib.Win32Window.GetWindow(h1, (uint)unvell.Common.Win32Lib.GetWindowCmd.GW_OWNER);

                // Climbs the owner chain until it reaches a window with no owner; h1 then holds
                // that top-level owner.
                while (h2 != IntPtr.Zero)
                {
                    h2 = unvell.Common.Win32Lib.Win32Window.GetWindow(h1, (uint)unvell.Common.Win32Lib.GetWindowCmd.GW_OWNER);
                    if (h2 != IntPtr.Zero)
                        h1 = h2;
                }

                // Sets the native owner of the form to the host main window, so the form stays
                // above that window.
                unvell.Common.Win32Lib.Win32Window.SetWindowLong(rvtForm.Handle, (int)unvell.Common.Win32Lib.GetWindowLongFields.GWL_HWNDPARENT, (int)win32Wnd.Handle);
            }
            else
            {
                this.m_isHidden = false;
                rvtForm.Show();
            }
            this.Text = uidoc.Document.Title;
            m_isNoError = true;
            // Closing hooks are registered only when IsNoError is true; otherwise xevent is set
            // back to true.
            this.AfterEsc += (sender, e) =>
            {
                if (m_isNoError)
                {
                    SetClosingAction(uidoc);
                    ContextualHelpUtility.ReleaseOperation();
                }
                else
                {
                    if (!xevent)
                        xevent = true;
                    return;
                }
            };
        }

        public void ShowAsRevitChild(Autodesk.Revit.UI.ExternalCommandData cmdData, bool sizable = false)
        {
            ShowAsRevitChild(cmdData.Application.ActiveUIDocument, sizable);
        }

        public void ShowAsRevitChild(Autodesk.Revit.UI.ExternalCommandData cmdData, bool sizable, ref RevitToolFormBase form)
        {
            ShowAsRevitChild(cmdData.Application.ActiveUIDocument, sizable);
            // form receives this only after the window has been shown.
            form = this;
        }

        public DialogResult ShowDialogAsRevitChild(bool sizeable = false)
        {
            //获得焦点
            ShowAsRevitChild(Tool.SingletonToolForAddIn.ModExFunc.SgtUiapp.ActiveUIDocument, sizeable);
            //设置窗体不可见
            this.m_isHidden = true;
            // ShowDialog throws on a form that is already visible, so the window opened by
            // ShowAsRevitChild is hidden first. m_isHidden is set before that, and while it stays
            // true CloseForm ignores Escape; only Show, ShowBack or ShowAsRevitChild set it back.
            base.Hide();
            return this.ShowDialog();
        }

        public DialogResult ShowDialogAsRevitChild(Autodesk.Revit.UI.ExternalCommandData cmdData, bool sizeable = false)
        {
            //获得焦点
            ShowAsRevitChild(cmdData.Application.ActiveUIDocument, sizeable);
            //设置窗体不可见，然后清除owner窗体的所有mousdown
            this.m_isHidden = true;
            // Hidden before ShowDialog for the same reason as in the overload above.
            base.Hide();
            return this.ShowDialog();
        }

        /// <summary>
        /// 模态显示, 属于句柄为 owner 的窗口(为零时无主窗口); centerOwner 时居中于主窗口
        /// </summary>
        public DialogResult ShowModalForm(IntPtr owner, bool centerOwner)
        {
            if (owner == IntPtr.Zero)
            {
                return this.ShowDialog();
            }
            this.StartPosition = centerOwner ? FormStartPosition.CenterParent : this.StartPosition;
            return this.ShowDialog(new NativeWindowOwner(owner));
        }

        private class NativeWindowOwner : IWin32Window
        {
            public NativeWindowOwner(IntPtr handle) { Handle = handle; }
            public IntPtr Handle { get; }
        }

        /// <summary>
        /// Hides by opacity rather than Control.Hide, so the window stays open with its owner and
        /// position. m_isHidden makes Escape a no-op until ShowBack or Show.
        /// </summary>
        public void Hide()
        {
            m_isHidden = true;
            Opacity = 0;
        }

        public void ShowBack()
        {
            m_isHidden = false;
            Opacity = 1;
            SetForegroundWindow(this.Handle);
        }

        public new void Show()
        {
            m_isHidden = false;
            // Reading Handle creates the window handle if needed, so this works before the first
            // show.
            SetForegroundWindow(this.Handle);
            base.Show();
        }

        public new void Show(IWin32Window owner)
        {
            m_isHidden = false;
            SetForegroundWindow(this.Handle);
            base.Show(owner);
        }

        public void SetAsFixedWithIcon(bool sizeable)
        {
            //采用已定制的Windows图标显示
            Form form = this;
            form.Icon = new System.Drawing.Icon(System.Reflection.Assembly.GetAssembly(typeof(RevitToolFormBase)).GetManifestResourceStream("JALNENIA.BIM.RevitCommonLib.Image_WinIco.UnvelXlsIcon.ico")); ;
            if (!sizeable)
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
        }

        void SetFormLocation(Autodesk.Revit.UI.ExternalCommandData cmdData)
        {
            Screen scr = Screen.FromHandle(cmdData.Application.MainWindowHandle);
            Point p = scr.Bounds.Location;
            // Centres the form on the screen that holds the host window. For example, a 1920x1080
            // screen at (0,0) and a 500x390 form give (960 - 250, 540 - 195) = (710, 345).
            p.Offset(scr.Bounds.Width / 2, scr.Bounds.Height / 2);
            p.Offset(Width / -2, Height / -2);
            Location = p;
        }

        public event EventHandler AfterEsc;

        public virtual void OnAfterEsc(EventArgs e)
        {
            // Handlers run only while IsNoError is true, so setting it false suppresses AfterEsc
            // entirely.
            if (AfterEsc != null && m_isNoError)
                AfterEsc(this, e);
        }

        //--Private Methods--
        private void SetClosingAction(Autodesk.Revit.UI.UIDocument uidoc)
        {
            var doc = uidoc.Document;
            uidoc.Application.Application.DocumentClosing += (_sender, _e) =>
            {
                // Matching is by title, so closing any document with the same title also closes
                // this form.
                if (_sender is Document && (_sender as Document).Title == doc.Title)//只有这样写,不然会窗体关闭,Revit也跟着关闭
                {
                    Close();
                    return;
                }
            };
            //开启事件,拦截ESC事件,用于和Revit配合
            Load += (sender, e) => { doc.Application.DocumentClosing += DocClosing; };
            // Removes the handler when the form closes, so the application no longer calls Close
            // on it.
            FormClosing += (sender, e) => { doc.Application.DocumentClosing -= DocClosing; };
        }

        void DocClosing(object sender, DocumentClosingEventArgs e)
        {
            // Closes on any document closing, without the title check used above.
            Close();
        }

        /// <summary>
        /// 为Form设置鼠标离开事件，用于ESC
        /// </summary>
        private void SetMouseEvents(Control control)
        {
            // Leaving any control, nested ones included, clears xevent and raises MouseOut. Only
            // controls present at call time are hooked.
            control.MouseLeave += delegate
            {
                xevent = false;
                if (MouseOut != null)
                    MouseOut(this, EventArgs.Empty);
            };
            foreach (Control c in control.Controls)
                SetMouseEvents(c);

        }

        //--Object Overrides--
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
        }

        protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
        {
            base.OnClosing(e);
        }

        public void RememberControl(Control control)
        {
            _conMem.Update(control);
            // The value is stored now and again after each successful validation of the control.
            control.Validated += (sender, e) => _conMem.Update(sender as Control);
            control.Enabled = true;
            control.ResumeLayout();
        }

        public void RememberControl(params Control[] controls)
        {
            foreach (var control in controls)
            {
                _conMem.Update(control);
                control.Validated += (sender, e) => _conMem.Update(sender as Control);
                control.Enabled = true;
                control.ResumeLayout();
            }
        }

        public void SaveKeyValue<T>(string key, T value)
        {
            _conMem.SaveKeyValue(key, value);
        }

        public void SaveKeyValue(System.Collections.Generic.Dictionary<string, string> keyValueMap)
        {
            _conMem.SaveKeyValue(keyValueMap);
        }

        public string LoadValueByKey(string key)
        {
            return _conMem.LoadValueByKey(key);
        }

        public System.Collections.Generic.Dictionary<string, string> LoadValueByKey(params string[] keys)
        {
            return _conMem.LoadValueByKey(keys);
        }

        public void SaveImageTypeLoadControlState(string guid, string famName, string famSymbolName)
        {
            _conMem.SaveImageTypeLoadControlState(guid, famName, famSymbolName);
        }

        public void LoadImageTypeLoadControlState(ImageTypeLoadControl imgTypeControl, string guid)
        {
            var famNam = _conMem.LoadValueByKey("FamilySelected-" + guid);
            var famSymbol = _conMem.LoadValueByKey("FamilySymbolSelected-" + guid);

            // If either stored value is null, or no family matches by ProductionName or no type
            // matches by Text, the current selection is left as it is. When several entries match,
            // the first match is used.
            if (famNam != null)
            {
                var imgGroup =
                    imgTypeControl.Controls.OfType<ImageGroupComboBoxItem>().FirstOrDefault(item => item.ProductionName == famNam);

                if (imgGroup != null)
                {
                    imgTypeControl.ProductionSelectItem = imgGroup;
                    if (famSymbol != null)
                    {
                        var imgType = imgGroup.Controls.OfType<ImageModelListBoxItem>().FirstOrDefault(item => item.Text == famSymbol);
                        if (imgType != null)
                            imgTypeControl.ModelSelectItem = imgType;
                    }
                }
            }
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            //
            // RevitToolFormBase
            //
            this.BackColor = System.Drawing.Color.WhiteSmoke;
            this.ClientSize = new System.Drawing.Size(484, 351);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(500, 390);
            this.MinimumSize = new System.Drawing.Size(500, 390);
            this.MinimizeBox = false;
            this.Name = "RevitToolFormBase";
            this.Opacity = 0.82D;
            this.Padding = new System.Windows.Forms.Padding(3, 2, 3, 0);
            this.ShowIcon = true;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "";
            this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.ResumeLayout(false);

        }
    }
}
