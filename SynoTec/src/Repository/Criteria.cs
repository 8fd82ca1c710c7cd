/*
 * Builds a SELECT statement for one table from string parts, and can lay one set of parts over
 * another. An empty string, or a select of "*", counts as unset: CreateFindCommand skips those
 * clauses and MergeWith keeps the current value for them.
 */
using System.Text;
// 複数テーブルから取得する時には使いにくい

namespace SynoTec.Repository
{
    /// <summary>
    /// Represents a comtainer for a search parameters
    /// </summary>
    public class Criteria
    {
        /// <summary>
        /// Table name
        /// </summary>
        public string name;

        /// <summary>
        /// Column names
        /// </summary>
        public string[] columns;

        /// <summary>
        /// Any value other than "*" is used verbatim as the select list; "*" makes
        /// CreateFindCommand list the columns with the alias prefix instead.
        /// </summary>
        public string select    = "*";
        public string condition = "";
        public string order     = "";
        public string group     = "";
        public string join      = "";
        public bool   distinct;

        /// <summary>
        /// Merges the given criteria into a copy of the current one.
        /// </summary>
        /// <param name="src">Source criteria</param>
        /// <returns>Merged criteria</returns>
        public Criteria MergeWith(Criteria src)
        {
            // MemberwiseClone is shallow, so the copy shares the columns array; name, columns and
            // distinct always come from this instance, never from src.
            Criteria ret = (Criteria)MemberwiseClone();

            if ("*" != src.select) ret.select = src.select;
            if ("" != src.condition) ret.condition = src.condition;
            if ("" != src.order) ret.order = src.order;
            if ("" != src.group) ret.group = src.group;
            if ("" != src.join) ret.join = src.join;

            return ret;
        }

        /// <summary>
        /// Example with alias "t", name "historylog", columns {"id","usrid"} and the rest default:
        /// "SELECT t.id,t.usrid FROM historylog t". Clauses follow in the fixed order JOIN, WHERE,
        /// GROUP BY, ORDER BY, so join must carry its own table and ON text.
        /// </summary>
        public string CreateFindCommand(string alias = COMMON_ALIAS)
        {
            var ret = new System.Text.StringBuilder(64);
            ret.Append("SELECT ");
            if (this.distinct) ret.Append("DISTINCT ");
            if ("*" != this.select)
                ret.Append(this.select);
            else
                ret.AppendFormat("{0}.{1}", alias, string.Join("," + alias + ".", this.columns));
            ret.Append(" FROM ");
            ret.Append(this.name);
            ret.Append(" ");
            ret.Append(alias);
            // join
            if (join != "") ret.Append(" JOIN ").Append(this.join);
            // where
            if (condition != "") ret.Append(" WHERE ").Append(this.condition);
            // grouping
            if (group != "") ret.Append(" GROUP BY ").Append(this.group);
            // ordering
            if (order != "") ret.Append(" ORDER BY ").Append(this.order);

            return ret.ToString();
        }
        private const string COMMON_ALIAS = "t";
    }
}
