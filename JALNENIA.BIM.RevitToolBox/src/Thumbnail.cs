/*
 * A preview item that adds nothing to RfaFile beyond being built from a full file path.
 */
namespace JALNENIA.BIM.RevitToolBox
{
    /// <summary>
    /// 族库管理中的一个预览项：族文件夹中的一个族文件（列表按RfaFile取用）
    /// </summary>
    public class Thumbnail : RfaFile
    {
        public Thumbnail(string fullName)
            : base(fullName)
        {
        }
    }
}
