/*
 * Holds the GUID of the shared parameter that stores an image name on views.
 */
using System;

namespace LBase
{
    /// <summary>
    /// 项目（共享）参数。
    /// </summary>
    public static class LCProjectParameters
    {
        /// <summary>
        /// Shared parameters are found by GUID, so this must equal the GUID the parameter was bound
        /// with.
        /// </summary>
        static readonly Guid imageName = new Guid("6f1c2b7e-3a0d-4c52-9e8b-1d2a7c4e5f30");

        /// <summary>
        /// 视图上的共享参数"图片名称"的 GUID。
        /// </summary>
        public static Guid Image_Name()
        {
            return imageName;
        }
    }
}
