/*
 * Answers registration checks for business modules, and every check reports the module as
 * unregistered.
 */
namespace JALNENIA.BIM.LZAlSetup
{
    /// <summary>
    /// 注册服务的客户端。注册服务在此不可用，因此任何业务模块都未注册。
    /// </summary>
    public class ClientService
    {
        /// <summary>
        /// 业务模块是否已注册(授权)
        /// </summary>
        public bool RegisteredBusiness(RegisterEnum business)
        {
            // The argument is never read, so both RegisterEnum members give false.
            return false;
        }
    }
}
