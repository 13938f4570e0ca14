using System;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib
{
    /// <summary>
    /// Borderless wait window that runs on its own thread. At most one instance is tracked, in
    /// m_instance.
    /// </summary>
    public class ProgressBarForm : Form
    {
        private Label lbMessage;
        private PictureBox picBox;

        private static ProgressBarForm m_instance = null;

        private static Thread m_instanceCaller = null;

        /// <summary>
        /// 动画是否已开启
        /// </summary>
        private bool _IsStarted = false;

        public bool IsStarted
        {
            get { return _IsStarted; }
            private set { _IsStarted = value; }
        }

        private ProgressBarForm()
        {
            InitializeComponent();
        }

        #region 进度条开启关闭
        /// <summary>
        /// 提示窗口开启动画
        /// </summary>
        public static void Start(int nleft = 0, int nTop = 0)
        {

            if (m_instance == null)
            {
                if (m_instance == null)
                {
                    // The form is created and shown modally on this thread, which then runs its
                    // message loop. Other threads reach the form only through Invoke.
                    m_instanceCaller = new Thread(new ThreadStart(delegate()
                    {
                        try
                        {
                            m_instance = new ProgressBarForm();
                            m_instance.IsStarted = true;
                            m_instance.ShowDialog();
                        }
                        catch (Exception ex)
                        {
                            // Errors on the window thread are only traced and are never passed to
                            // the caller.
                            Trace.Write("ProgressBarForm:" + ex.Message);
                        }
                    }));
                    m_instanceCaller.Start();
                    // Return only once the window handle exists, so Stop and ShowMessage can reach it.
                    while (m_instanceCaller.IsAlive && (m_instance == null || !m_instance.IsHandleCreated))
                    {
                        Thread.Sleep(1);
                    }

                }
            }

        }

        /// <summary>
        /// 停止动画
        /// </summary>
        public static void Stop()
        {
            if (m_instance != null)
            {
                m_instance.IsStarted = false;

                // Sleep(0) yields the rest of the time slice before the close is marshalled.
                Thread.Sleep(0);

                // Close and Dispose run on the form's own thread through Invoke, and m_instance is
                // cleared there as well.
                m_instance.Invoke(new Action(delegate()
                {
                    if (m_instance != null)
                    {
                        m_instance.Close();
                        m_instance.Dispose();
                        m_instance = null;
                    }
                }));

                if (null != m_instanceCaller)
                {
                    m_instanceCaller.Join();
                    m_instanceCaller = null;
                }
            }
        }

        public static void ShowMessage(string message)
        {
            // Does nothing when no window is showing.
            if (m_instance != null)
            {
                m_instance.Invoke(new Action(delegate()
                {
                    if (m_instance != null)
                    {
                        m_instance.lbMessage.Text = message;
                        m_instance.Show();
                        m_instance.Refresh();
                    }

                }));
            }

        }
        #endregion

        #region 窗体初始化
        private void InitializeComponent()
        {
            this.picBox = new System.Windows.Forms.PictureBox();
            this.lbMessage = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).BeginInit();
            this.SuspendLayout();
            // 
            // picBox
            // 
            this.picBox.BackgroundImage = global::JALNENIA.BIM.RevitCommonLib.Properties.Resources.SaveAs;
            this.picBox.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.picBox.Location = new System.Drawing.Point(0, 0);
            this.picBox.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.picBox.Name = "picBox";
            this.picBox.Size = new System.Drawing.Size(45, 45);
            this.picBox.TabIndex = 1;
            this.picBox.TabStop = false;
            // 
            // lbMessage
            // 
            this.lbMessage.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(66)))), ((int)(((byte)(142)))), ((int)(((byte)(255)))));
            this.lbMessage.Font = new System.Drawing.Font("微软雅黑", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lbMessage.ForeColor = System.Drawing.Color.White;
            this.lbMessage.Location = new System.Drawing.Point(46, 0);
            this.lbMessage.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lbMessage.Name = "lbMessage";
            this.lbMessage.Size = new System.Drawing.Size(234, 45);
            this.lbMessage.TabIndex = 2;
            this.lbMessage.Text = "处理中，请等待...";
            this.lbMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ProgressBarForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(281, 40);
            this.Controls.Add(this.lbMessage);
            this.Controls.Add(this.picBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Margin = new System.Windows.Forms.Padding(2, 2, 2, 2);
            this.Name = "ProgressBarForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.picBox)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
