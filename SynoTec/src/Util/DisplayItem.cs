/*
 * Plain data holders for calendar-style schedule display, where a month holds per-day cells of
 * schedule entries and memos, plus per-service totals keyed by ServiceKey. ServiceKey and
 * ServiceKeyComparer decide which entries share one total: a Riyou passing IsSpScd keys by its own
 * id, while all others share one fixed key per service code.
 */
using System;
using System.Collections.Generic;
using SynoTec.Model.User;
using SynoTec.Model.Care;

namespace SynoTec.Util
{
    public class DayItem
    {
        public int id;
        public int sthm, edhm;
        public int mvhm;
        public int ksthm, kedhm;
        public string memo1;
        public int ksvcd;
        public Service service;
        public Dictionary<UserBase, int> users;
    }

    public class CellItem
    {
        public int day;
        public List<DayItem> schedules; //日のスケジュール
        public List<string> memos; //日のメモ
    }

    public class ServiceTotal
    {
        public bool visible;
        public string name;
        public int totaltime;
        public int totalcount;
    }


    public class ServiceKey
    {
        public Riyou riyou;
        public Service service;
        public int skey;

         /// <summary>
         /// Example: two ordinary Riyou rows with the same service code both get skey -32768, so
         /// they compare equal and add into one ServiceTotal, while a special one with id 7 gets
         /// its own.
         /// </summary>
         public ServiceKey(Riyou riyou, Service service)
        {
            this.riyou = riyou;
            this.service = service;
            if (riyou.IsSpScd())
            {
                skey = riyou.id;
            }
            else
            {
                skey = System.Int16.MinValue;
            }
        }
    }

    public class ServiceKeyComparer : EqualityComparer<ServiceKey>
    {
        public override bool Equals(ServiceKey x, ServiceKey y)
        {
            // The riyou reference is ignored here, so only skey and service code decide equality.
            return (x.skey == y.skey && x.service.code == y.service.code);
        }

        public override int GetHashCode(ServiceKey obj)
        {
            // Hashes the same two fields that Equals compares, so equal keys always share a hash.
            return string.Format("{0}_{1}", obj.service.code, obj.skey).GetHashCode(); 
        }
    }

    public class MonthlyItem
    {
        public int year;
        public int month;
        public UserBase user;
        public CellItem[] items;
        /// <summary>
        /// ServiceKey has no Equals override, so without a ServiceKeyComparer each key instance
        /// would get its own entry.
        /// </summary>
        public Dictionary<ServiceKey, ServiceTotal> totals;
    }

    public class DailyItem
    {
        public int ymd;
        public UserBase user;
        public List<DayItem> items;
    }

    public class EnScheduledUser
    {
        public UserBase user;
        public int count;
    }

    public class ExpireUser
    {
        public UserBase user;
        public Service service;
        public int stymd;
        public int edymd;
        public int sikyu;
    }
}
