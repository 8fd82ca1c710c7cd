/*
 * Reads and saves groups, the helpergroup and riyougroup rows that belong to each group, the
 * leadergroup and tantogroup pairings, and the operation_permission and permission_level lookup
 * tables, all through one shared PeldevexDbCore connection field. Each public method opens that
 * connection and closes it again before returning. Saving works by diffing: a SmartSave method
 * takes the new array and the array loaded earlier, matches rows by key, and then inserts, updates
 * or deletes only what changed. Child rows are written or removed before the parent groups row,
 * and removed children are deleted by the row id held in the old array.
 */
using SynoTec.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace SynoTec.Repository
{
    class RoleManagerRepository
    {
        /// <summary>
        /// Shared connection used by every method below; each one brackets its own work with Open
        /// and Close.
        /// </summary>
        PeldevexDbCore db;

        /// <summary>
        /// Column order here matches the reader ordinals in FindAllGroups and the indexes AddGroup
        /// uses (1 leader, 2 name, 3 memo, 4 notice).
        /// </summary>
        private static readonly String[] TableColumns = new string[] {
            "id", "leader", "name", "memo", "notice"
        };

        private const string TableName = "groups";

        public RoleManagerRepository()
        {
            // The connection is closed right after construction, so no method may rely on it
            // already being open.
            db = new PeldevexDbCore(PeldevexUtil.peldevex_config);
            db.Close();
        }

        public Groups[] FindAllGroups()
        {
            // Join puts the alias in front of every column but the first, and the format adds that
            // one, giving "SELECT t.id,t.leader,t.name,t.memo,t.notice FROM groups t".
            var query = string.Format("SELECT t.{0} FROM {1} t", string.Join(",t.", TableColumns), TableName);
            var result = new List<Groups>();

            db.Open();
            // A second connection object, sub, runs the child queries for each group while the
            // outer reader on db is still open.
            using (var reader = db.GetSqlReader(query))
            using (var sub = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            {
                while (reader.Read())
                {
                    var item = new Groups();
                    item.id = reader.GetInt32(0);                   //  id
                    item.leader = reader.GetInt32(1);              //  leader
                    item.name = reader.GetString(2);               //  name
                    item.memo = reader.GetString(3);               //  memo
                    item.notice = reader.GetByte(4);               //  notice

                    var hh = new List<HelperGroup>();
                    var rr = new List<RiyouGroup>();

                    // One child query per group row. The group id is concatenated as an integer,
                    // and grp is copied from the parent rather than read back.
                    using (var mdr = sub.GetSqlReader("SELECT id,hlp FROM helpergroup WHERE grp=" + item.id))
                    while (mdr.Read())
                    {
                           var h = new HelperGroup();
                           h.id = mdr.GetInt32(0);             //  id
                           h.grp = item.id;                    //  grp
                           h.hlp = mdr.GetInt32(1);            //  hlp
                           hh.Add(h);
                    }

                    using (var mdr = sub.GetSqlReader("SELECT id,riy FROM riyougroup WHERE grp=" + item.id))
                    while (mdr.Read())
                    {
                           var r = new RiyouGroup();
                           r.id = mdr.GetInt32(0);             //  id
                           r.grp = item.id;                    //  grp
                           r.riy = mdr.GetInt32(1);            //  riy
                           rr.Add(r);
                    }
                    // A group with no child rows gets empty arrays, not null, so the ToDictionary
                    // calls in UpdateGroupCascade can run on it.
                    item.hlps = hh.ToArray();
                    item.riys = rr.ToArray();

                    result.Add(item);
                }
            }
            db.Close();

            return result.ToArray();
        }



        /// <summary>
        /// Removes every helpergroup and riyougroup row of group pk. SmartSaveGroups calls it
        /// before DeleteGroup so that no child rows are left pointing at a deleted group.
        /// </summary>
        void DeleteGroupCascade(int pk)
        {
            db.Open();
            db.ExecSqlQuery(string.Format("DELETE FROM helpergroup WHERE grp={0}",pk));
            db.ExecSqlQuery(string.Format("DELETE FROM riyougroup WHERE grp={0}",pk));
            db.Close();
        }

        void DeleteGroup(int pk)
        {
            var query = new StringBuilder(44);
            query.Append("DELETE FROM "); query.Append(TableName); query.Append(" WHERE id = "); query.Append(pk);
            db.Open();
            db.ExecSqlQuery(query.ToString());
            db.Close();
        }

        /// <summary>
        /// Inserts only the groups row; its hlps and riys are not written here. Columns that still
        /// hold the default value of a new Groups are left out of the statement.
        /// </summary>
        void AddGroup(Groups entity)
        {
            var d = new Groups();
            var stmt = new StringBuilder(64);
            var val = new StringBuilder(64);
            stmt.Append("INSERT INTO "); stmt.Append(TableName); stmt.Append('(');
            val.Append(" VALUES (");

            // leader is always written and has no leading comma, so every optional column that
            // follows begins with one.
            stmt.Append(TableColumns[1]);
            val.Append(entity.leader);

            // For example, with leader 5 and name "A", and memo and notice left at their defaults,
            // the statement becomes "INSERT INTO groups(leader,name) VALUES (5,'A')".
            if (entity.name != d.name)
            {
                stmt.Append(',').Append(TableColumns[2]);
                val.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.name));
            }

            if (entity.memo != d.memo)
            {
                stmt.Append(',').Append(TableColumns[3]);
                val.AppendFormat(",'{0}'", PeldevexDb.SafeSqlLiteral(entity.memo));
            }

            if (entity.notice != d.notice)
            {
                stmt.Append(',').Append(TableColumns[4]);
                val.Append(',').Append(entity.notice);
            }

            val.Append(')');
            stmt.Append(')');
            stmt.Append(val.ToString());

            db.Open();
            db.ExecSqlQuery(stmt.ToString());
            // Writes the generated key back into the caller's object, so after SmartSaveGroups the
            // new array holds real ids.
            entity.id = db.GetLastId();
            db.Close();
        }

        /// <summary>
        /// Diffs a group's child links. A child is matched by its hlp or riy value, not its row id.
        /// Unmatched target children are inserted using their own grp value, and old children left
        /// without a match are deleted by their row id.
        /// </summary>
        void UpdateGroupCascade(Groups target,Groups orig)
        {
            db.Open();

            //  HelperGroup
            var oh = orig.hlps.ToDictionary(n => n.hlp);
            // oh begins as every old link keyed by hlp; ToDictionary throws if orig holds the same
            // hlp twice. Each match is removed from it, so whatever remains afterwards was dropped
            // from the target.
            foreach (var th in target.hlps)
            {
                if (oh.ContainsKey(th.hlp))
                {
                    var q = oh[th.hlp];
                    oh.Remove(th.hlp);
                }
                else
                {
                    //  new
                    db.ExecSqlQuery(string.Format("INSERT INTO helpergroup(grp,hlp) VALUES({0},{1})", th.grp, th.hlp));
                }
            }
            // For example, old hlps {3,4} and target {4,9}: 9 is inserted, 4 is kept, and the row
            // holding 3 is deleted here.
            foreach (var v in oh)
            {
                db.ExecSqlQuery(string.Format("DELETE FROM helpergroup WHERE id={0}", v.Value.id));
            }

            // Same diff for riyougroup, keyed by riy.
            var or = orig.riys.ToDictionary(n => n.riy);
            foreach (var th in target.riys)
            {
                if (or.ContainsKey(th.riy))
                {
                    var q = or[th.riy];
                    or.Remove(th.riy);
                }
                else
                {
                    //  new
                    db.ExecSqlQuery(string.Format("INSERT INTO riyougroup(grp,riy) VALUES({0},{1})", th.grp, th.riy));
                }
            }
            foreach (var v in or)
            {
                db.ExecSqlQuery(string.Format("DELETE FROM riyougroup WHERE id={0}", v.Value.id));
            }

            db.Close();
        }

        /// <summary>
        /// Writes only the changed columns. Each change is appended with a leading comma, the first
        /// comma is stripped, and the prefix is inserted at the front.
        /// </summary>
        void UpdateGroup(Groups target,Groups orig)
        {
            var stmt = new StringBuilder(64);
            if (target.leader != orig.leader) stmt.AppendFormat(",leader={0}", target.leader);
            if (target.name != orig.name) stmt.AppendFormat(",name='{0}'", PeldevexDb.SafeSqlLiteral( target.name ));
            if (target.memo != orig.memo) stmt.AppendFormat(",memo='{0}'", PeldevexDb.SafeSqlLiteral(target.memo ));
            if (target.notice != orig.notice) stmt.AppendFormat(",notice={0}", target.notice);

            // No column changed, so the database is not touched.
            if (stmt.Length == 0) return;
            // For example, ",leader=7,memo='x'" becomes "UPDATE groups SET leader=7,memo='x' WHERE
            // id = 3" once the steps below run.
            stmt.Remove(0, 1);
            stmt.Append(" WHERE id = ").Append(orig.id);
            stmt.Insert(0, " SET ");
            stmt.Insert(0, TableName);
            stmt.Insert(0, "UPDATE ");

            db.Open();
            db.ExecSqlQuery(stmt.ToString());
            db.Close();
        }


        /// <summary>
        /// Groups are matched by id; oldG must not repeat an id, or ToDictionary throws. Matched
        /// groups get their links diffed and then their columns updated, unmatched new groups are
        /// inserted, and old groups missing from newG are deleted together with their links.
        /// </summary>
        public void SmartSaveGroups(Groups[] newG, Groups[] oldG)
        {
            var orig = oldG.ToDictionary(n => n.id);

            foreach (var t in newG)
            {
                if (orig.ContainsKey(t.id))
                {
                    var q = orig[t.id];
                    orig.Remove(t.id);

                    UpdateGroupCascade(t, q);
                    UpdateGroup(t, q);
                }
                else
                {
                    // The links of a newly added group are not inserted on this pass.
                    AddGroup(t);
                }
            }

            // takes out
            foreach (var t in orig)
            {
                // Children first, then the groups row.
                DeleteGroupCascade(t.Value.id);
                DeleteGroup(t.Value.id);
            }
        }


        //
        //  LeaderGroup
        //

        public LeaderGroup[] FindAllLeaderGroup()
        {
            // Loads every leadergroup row as a flat list of grp and hlp pairs.
            var result = new List<LeaderGroup>();

            db.Open();
            using (var reader = db.GetSqlReader("SELECT id,grp,hlp FROM leadergroup")) {
                while (reader.Read())
                {
                    var item = new LeaderGroup();
                    item.id = reader.GetInt32(0);                   //  id
                    item.grp = reader.GetInt32(1);
                    item.hlp = reader.GetInt32(2);
                    result.Add(item);
                }
            }
            db.Close();

            return result.ToArray();
        }


        void DeleteLeader(int pk)
        {
            db.Open();
            db.ExecSqlQuery("DELETE FROM leadergroup WHERE id = " + pk);
            db.Close();
        }

        void AddLeader(LeaderGroup entity)
        {
            db.Open();
            db.ExecSqlQuery(
              string.Format("INSERT INTO leadergroup(grp,hlp) VALUES ({0},{1})",
                entity.grp, entity.hlp));
            // Stores the generated key on the new object.
            entity.id = db.GetLastId();
            db.Close();
        }

        /// <summary>
        /// Pairs are matched by the (grp,hlp) value, because Tuple compares by contents. A pair has
        /// no other columns, so it is only ever inserted or deleted, never updated. Old rows whose
        /// pair is gone are deleted by their id, and a duplicate pair in oldLeader makes
        /// ToDictionary throw.
        /// </summary>
        public void SmartSaveLeaderGroup(LeaderGroup[] newLeader,LeaderGroup[] oldLeader)
        {
            var orig = oldLeader.ToDictionary(n => Tuple.Create(n.grp,n.hlp));
            foreach (var t in newLeader)
            {
                var key = Tuple.Create(t.grp,t.hlp);
                if (orig.ContainsKey(key))
                {
                    //  no data of interest
                    var q = orig[key];
                    orig.Remove(key);
                }
                else
                {
                    //  new
                    AddLeader(t);
                }
            }

            // takes out
            foreach (var t in orig)
            {
                DeleteLeader(t.Value.id);
            }
        }


        //
        //  TantoGroup
        //

        public TantoGroup[] FindAllTantoGroup()
        {
            // Loads every tantogroup row as hlp and riy pairs.
            var result = new List<TantoGroup>();

            db.Open();
            using (var reader = db.GetSqlReader("SELECT id,hlp,riy FROM tantogroup")) {
                while (reader.Read())
                {
                    var item = new TantoGroup();
                    item.id = reader.GetInt32(0);                   //  id
                    item.hlp = reader.GetInt32(1);
                    item.riy = reader.GetInt32(2);
                    result.Add(item);
                }
            }
            db.Close();

            return result.ToArray();
        }


        void DeleteTanto(int pk)
        {
            db.Open();
            db.ExecSqlQuery("DELETE FROM tantogroup WHERE id = " + pk);
            db.Close();
        }

        void AddTanto(TantoGroup entity)
        {
            db.Open();
            db.ExecSqlQuery(
              string.Format("INSERT INTO tantogroup(hlp,riy) VALUES ({0},{1})",
                entity.hlp, entity.riy));
            entity.id = db.GetLastId();
            db.Close();
        }

        /// <summary>
        /// Same diff as SmartSaveLeaderGroup, keyed by (hlp,riy).
        /// </summary>
        public void SmartSaveTantoGroup(TantoGroup[] newTanto,TantoGroup[] oldTanto)
        {
            var orig = oldTanto.ToDictionary(n => Tuple.Create(n.hlp,n.riy));
            foreach (var t in newTanto)
            {
                var key = Tuple.Create(t.hlp,t.riy);
                if (orig.ContainsKey(key))
                {
                    //  no data of interest
                    var q = orig[key];
                    orig.Remove(key);
                }
                else
                {
                    //  new
                    AddTanto(t);
                }
            }

            // takes out
            foreach (var t in orig)
            {
                DeleteTanto(t.Value.id);
            }
        }

        // op_permission and permission_level

        public OperationPermission[] GetOperationPermission()
        {
            // level is read as a byte, the same type as the keys GetPermissionLevel returns.
            var result = new List<OperationPermission>();

            db.Open();
            using (var reader = db.GetSqlReader("SELECT id,level,name FROM operation_permission"))
            {
                while (reader.Read())
                {
                    var item = new OperationPermission();
                    item.id = reader.GetInt32(0);
                    item.level = reader.GetByte(1);
                    item.name = reader.GetString(2);
                    result.Add(item);
                }
            }
            db.Close();

            return result.ToArray();
        }

        public Dictionary<byte, String> GetPermissionLevel()
        {
            var result = new Dictionary<byte, string>();

            db.Open();
            using (var reader = db.GetSqlReader("SELECT id,name FROM permission_level"))
            {
                while (reader.Read())
                {
                    // Assigning through the indexer means a repeated id keeps the last name
                    // instead of throwing.
                    result[reader.GetByte(0)] = reader.GetString(1);
                }
            }
            db.Close();

            return result;
        }
    }
}
