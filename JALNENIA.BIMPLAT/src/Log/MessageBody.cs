namespace JALNENIA.BIMPLAT.Log
{
    /// <summary>
    /// 日志消息体：FileLogger 写出的一条消息的正文。
    /// </summary>
    public class MessageBody
    {
        public MessageBody(string text)
        {
            // A null text is kept, and the logged line then ends right after " - ".
            Text = text;
        }

        /// <summary>
        /// 消息正文
        /// </summary>
        public string Text { get; }

        public override string ToString()
        {
            return Text;
        }
    }
}
