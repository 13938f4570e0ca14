using System;
using System.Collections.Specialized;
using System.Data;
using System.Data.OleDb;
using System.Data.OracleClient;
using System.Data.SqlClient;

namespace JALNENIA.BIMPLAT.DbNetLink.Data
{
    /// <summary>
    /// 默认的SQL命令配置类
    /// </summary>
    public class CommandConfig
    {
       /// <summary>
       /// 构造一个空的命令配置类
       /// </summary>
        public CommandConfig() : this("") { }
        /// <summary>
        /// SQL语句
        /// </summary>
        public String Sql = string.Empty;
        
        /// <summary>
        /// 参数列表
        /// </summary>
        public ListDictionary Params = new ListDictionary();

        /// <summary>
        /// Params starts empty and keeps insertion order, as ListDictionary does; it is meant for
        /// short lists since lookups scan linearly.
        /// </summary>
        public CommandConfig(String Sql) { this.Sql = Sql; }
    }

    /// <summary>
    /// 查询命令配置类
    /// </summary>
    public class QueryCommandConfig : CommandConfig
    {
        /// <summary>
        /// 构造一个查询用的空的命令配置类
        /// </summary>
        public QueryCommandConfig() : this("") { }

        /// <summary>
        /// 结果的获取方式
        /// </summary>
        public CommandBehavior Behavior = CommandBehavior.Default;

        /// <summary>
        /// 构造一个查询用的命令配置类
        /// </summary>
        /// <param name="Sql">查询用的SQL语句</param>
        public QueryCommandConfig(String Sql) : base(Sql) { }
    }

    /// <summary>
    /// 更新命令配置类
    /// </summary>
    public class UpdateCommandConfig : CommandConfig
    {
        /// <summary>
        /// 构造一个更新用的空的命令配置类
        /// </summary>
        public UpdateCommandConfig() : this("") { }

        /// <summary>
        /// 过滤参数列表
        /// </summary>
        public ListDictionary FilterParams = new ListDictionary();

        /// <summary>
        /// 构造一个更新用的命令配置类
        /// </summary>
        /// <param name="Sql">更新用的SQL语句</param>
        public UpdateCommandConfig(String Sql) : base(Sql) { }
    }
}
