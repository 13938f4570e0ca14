using System.Windows.Forms;

namespace JALNENIA.BIM.RevitCommonLib.Tool
{
    /// <summary>
    /// Watches the thread's message loop without consuming anything, so a caller can poll IsESC
    /// after modal work.
    /// </summary>
    public class KeyBoardMessageFilter : IMessageFilter
    {
        public bool IsESC { get; private set; }

        //按一下键盘的消息
        public const int WM_KEYDOWN = 0x0100;

        //按ESC键关闭窗口
        private bool _escEnabled = true;


        public bool PreFilterMessage(ref Message m)
        {
            switch (m.Msg)
            {
                case WM_KEYDOWN:
                    {
                        if (m.WParam.ToInt32() == (int)Keys.Escape)
                        {
                            // Once set, IsESC is not cleared by this filter.
                            IsESC = _escEnabled;
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
            // Returning false lets every key still reach its window.
            return false;
        }
    }
}
