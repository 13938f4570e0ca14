/*
 * Shows a small always-on-top waiting window with an animated picture and one line of text. The
 * window runs on its own thread, so it keeps responding while the calling thread works. Start
 * creates the single shared instance on a new STA thread and waits until its window handle exists.
 * ShowMessage and Stop then reach that instance through the static fields and marshal their work
 * onto the form's thread. Call Start before ShowMessage, and call Stop once to end the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitToolBox
{
    public class ProgressBarForm : Form
    {
        #region
        static ProgressBarForm m_instance;
        static Thread m_instanceCaller;
        #endregion
        #region 窗体控件部分
        private System.Windows.Forms.Label lbMessage;
        private PictureBox picBox;
        #endregion
        #region 窗体私有构造类
        /// <summary>
        /// 窗体私有构造类禁止外部调用可以用Start函数自动生成
        /// </summary>
        private ProgressBarForm()
        {
            this.InitializeComponent();
            this.DoubleBuffered = true;
        }
        #endregion
        #region 开始/停止读条函数
        /// <summary>
        /// 起始一个读条窗体并放置在相应区域 
        /// </summary>
        /// <param name="nleft"></param>
        /// <param name="nTop"></param>
        public static void Start(int nleft = 0,int nTop = 0)
        {
            // The form runs its own message loop on a separate STA thread, so it keeps animating
            // while Revit is busy.
            m_instanceCaller = new Thread(new ThreadStart(delegate
            {
                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                m_instance = new ProgressBarForm();
                // Manual overrides the CenterScreen set in InitializeComponent, so the window is
                // placed at nleft and nTop.
                m_instance.StartPosition = FormStartPosition.Manual;
                m_instance.Left = nleft;
                m_instance.Top  = nTop;
                Application.Run(m_instance);
            }));


            // WinForms needs a single-threaded apartment for its message loop.
            m_instanceCaller.SetApartmentState(ApartmentState.STA);
            m_instanceCaller.Start(); 
            // Return only once the window handle exists, so ShowMessage can reach it.
            while (m_instanceCaller.IsAlive && (m_instance == null || !m_instance.IsHandleCreated))
            {
                // Checking IsAlive ends the wait if the thread finishes before the handle is
                // created.
                Thread.Sleep(1);
            }
        }
        /// <summary>
        /// 停止读条窗体
        /// </summary>
        public static void Stop()
        {
            if(m_instanceCaller!=null)
            {
                if (m_instance != null && m_instance.IsHandleCreated)
                {
                    // Closing is marshalled onto the form's own thread; Abort then ends that
                    // thread.
                    m_instance.Invoke(new Action(() => m_instance.Close()));
                }
                m_instanceCaller.Abort();
            }

        }
        /// <summary>
        /// 更改输出读条窗体输出文字
        /// </summary>
        /// <param name="message"></param>
        public static void ShowMessage(string message)
        {
            // Sets the label on the form's own thread; does nothing until Start has created the
            // instance and its window.
            ProgressBarForm form = m_instance;
            if (form == null || !form.IsHandleCreated)
            {
                return;
            }
            // BeginInvoke does not wait, so the label may change after this method has returned.
            form.BeginInvoke(new Action(() => form.lbMessage.Text = message));
        }
        #endregion
        #region Windows 窗体代码
        /// <summary>
        /// The window size follows the picture plus a 16-pixel margin, so a 64×64 image gives an
        /// 80×80 client area. The label is added first, so it lies in front of the docked picture.
        /// </summary>
        private void InitializeComponent()
        {
            this.lbMessage = new System.Windows.Forms.Label();
            this.picBox = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).BeginInit();
            this.SuspendLayout();
            // 
            // lbMessage
            // 
            this.lbMessage.AutoSize = true;
            this.lbMessage.BackColor = System.Drawing.Color.White;
            this.lbMessage.Location = new System.Drawing.Point(8, 168);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(41, 15);
            this.lbMessage.AutoEllipsis = true;
            this.lbMessage.TabIndex = 1;
            this.lbMessage.Text = "label1";
            this.lbMessage.Font = new Font("微软雅黑", 20);
            // 
            // picBox
            // 
            this.picBox.Dock = System.Windows.Forms.DockStyle.Fill;
            // 
            // FormLoadView
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 11F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            Bitmap bitmap = new Bitmap(Path.Combine(RViConst.RevitSupport, "wait.gif"));
            this.picBox.Image = bitmap;
            this.picBox.BackgroundImageLayout = ImageLayout.Center;
            this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            this.AutoSize = true;
            this.ClientSize = new System.Drawing.Size(bitmap.Size.Width + 16, bitmap.Size.Height + 16);
            this.ControlBox = true;
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.picBox);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLoadView";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "正在分析世界..";
            this.TopMost = true; 
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
