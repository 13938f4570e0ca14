/*
 * Nested static classes give the dotted entry path to the registration client.
 */
namespace JALNENIA.BIM.LZAlSetup
{
    /// <summary>
    /// 安装与注册服务的入口：I.Setup.Core.Service.Client()
    /// </summary>
    public static class I
    {
        public static class Setup
        {
            public static class Core
            {
                public static class Service
                {
                    /// <summary>
                    /// 注册服务的客户端
                    /// </summary>
                    public static ClientService Client()
                    {
                        // Each call returns a new ClientService; no instance is shared.
                        return new ClientService();
                    }
                }
            }
        }
    }
}
