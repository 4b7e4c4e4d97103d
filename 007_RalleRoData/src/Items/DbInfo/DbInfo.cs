/*
 * Plain holder for facts about a database server and one database. There is no constructor, so
 * both lists stay null until assigned.
 */
using System.Collections.Generic;

namespace RalleRo.Data.Items.DbInfo
{
    public class DbInfo
    {
        public string SqlEdition { get; set; }
        public string SqlVersion { get; set; }
        /// <summary>
        /// Название локализации системы
        /// </summary>
        public string SqlCollation { get; set; }
        public List<string> DbSizes { get; set; }
        public List<string> DbFileGroupSizes { get; set; }
        public string DbVersion { get; set; }
        public string DbDocumentCount { get; set; }
        public string DbSQLServerName { get; set; }
        /// <summary>
        /// The last three setters are internal, so only code in the same assembly can assign them,
        /// while any caller can read them.
        /// </summary>
        public string DbUserName { get; internal set; }
        public string DbUserPassword { get; internal set; }
        public string DbName { get; internal set; }
    }
}
