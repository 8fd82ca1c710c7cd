/*
 * Wraps one schedule event row and its attached helper rows, keeping an original snapshot
 * (riyouEventOrg, attendHelpersOrg) beside editable copies (RiyouEvent, AttendHelpers). Loading by
 * id fills both from the repositories, while the create factories build unsaved events. Save
 * either updates against the snapshot or adds new rows, then writes a history log entry, records
 * affected helper-days in scdupdate through HelperScdUpdate, sets the schedule edit flag and
 * refreshes the snapshot. The copy methods build a fresh unsaved event for a target day, drop
 * helpers already booked then, and Save it. Because saving and deleting compare against the
 * snapshot, it must match the stored rows before either is called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using SynoTec.Util;
using SynoTec.Repository.Schedule;
using SynoTec.Repository.Care;
using SynoTec.Services;
using SynoTec.Model.Care;
using SynoTec.Model.Schedule;
using SynoTec.Model.User;

namespace SynoTec.Domain
{
    public class RiyouEventEx
    {
        /// <summary>
        /// Snapshot of the event as loaded or last saved; null for an unsaved event until its first
        /// Save.
        /// </summary>
        private RiyouEvent riyouEventOrg;
        /// <summary>
        /// Snapshot of the helper rows; null for a new event until Save, and the getters below
        /// enumerate it rather than the edited list.
        /// </summary>
        private AttendHelper[] attendHelpersOrg;

        private RiyouEventRepository riyouEventRepository = new RiyouEventRepository();
        private AttendHelperRepository attendHelperRepository = new AttendHelperRepository();
        private RiyouServiceRepository riyouServiceRepository = new RiyouServiceRepository();

        private Riyou riyou = null;
        private Service service = null;
        public bool Exists { get; private set; }
        /// <summary>
        /// Looked up through the snapshot's riy, so it stays null for unsaved events unless the
        /// (ymd, riy) constructor set it; once loaded it is kept, and later saves do not reset it.
        /// </summary>
        public Riyou Riyou { get { if (this.Exists && riyou == null) riyou = PeldevexCache.GetRiyouByID(riyouEventOrg.riy); return riyou; } }
        /// <summary>
        /// Same lazy lookup as Riyou, keyed by the snapshot's srv.
        /// </summary>
        public Service Service { get { if(this.Exists && service == null) service = PeldevexCache.GetService(riyouEventOrg.srv); return service; } }

        public RiyouEvent RiyouEvent { get; private set; }
        public List<AttendHelper> AttendHelpers { get; private set; }

        #region ctors

        /// <summary>
        /// 新規登録イベント用
        /// </summary>
        public RiyouEventEx() 
        {
            RiyouEvent = new RiyouEvent();
            AttendHelpers = new List<AttendHelper>();
        }

        /// <summary>
        /// Existsイベント取得用
        /// </summary>
        /// <param name="id">riyouEvent.id</param>
        public RiyouEventEx(int id)
        {
            Exists = true;

            RiyouEvent = riyouEventRepository.FindByPk(id);
            attendHelpersOrg = attendHelperRepository.FindAllBySkd(id);

            // Deep copies keep edits to RiyouEvent and AttendHelpers from changing the snapshot
            // that Save and the history log diff against.
            riyouEventOrg = RiyouEvent.DeepClone();
            AttendHelpers = new List<AttendHelper>(attendHelpersOrg.DeepClone());
        }

        /// <summary>
        /// 利用者仮登録用
        /// </summary>
        /// <param name="ymd"></param>
        /// <param name="riy"></param>
        private RiyouEventEx(int ymd, int riy)
        {
            Exists = false;
            RiyouEvent = new RiyouEvent() { ymd = ymd, riy = riy };
            AttendHelpers = new List<AttendHelper>();
            // Pre-fills the cached Riyou, because the Riyou getter only looks it up when Exists is
            // true.
            riyou = PeldevexCache.GetRiyouByID(riy);
        }

        /// <summary>
        /// ヘルパー仮登録用
        /// </summary>
        /// <param name="ymd"></param>
        /// <param name="srv"></param>
        private RiyouEventEx(int ymd, string srv)
        {
            Exists = false;
            // No riy is set here; callers such as CopyToH and SaveHelperOther fill riy and times
            // afterwards.
            RiyouEvent = new RiyouEvent() { ymd = ymd, srv = srv };
            AttendHelpers = new List<AttendHelper>();
        }

        #endregion

        #region static methods

        #region create

        /// <summary>
        /// 利用者仮登録用
        /// </summary>
        /// <param name="ymd"></param>
        /// <param name="riy"></param>
        public static RiyouEventEx CreateRiyouEvent(int ymd, int riy)
        {
            return new RiyouEventEx(ymd, riy);
        }

        /// <summary>
        /// ヘルパー仮登録用
        /// </summary>
        /// <param name="ymd"></param>
        public static RiyouEventEx CreateHelperEvent(int ymd)
        {
            // Helper events use the fixed srv "OT", the same value IsOther and IsExpiredService
            // test for.
            return new RiyouEventEx(ymd, "OT");
        }

        #endregion

        #endregion

        #region instance methods

        #region getters

        public bool IsOther()
        {
            // Reads the edited event, not the snapshot.
            if (this.RiyouEvent.srv == "OT") return true;
            return false;
        }

         public bool IsKaigo()
        {
            if (this.RiyouEvent.srv == "KG") return true;
            return false;
        }

        public ServiceKaigo GetKaigoService()
        {
            return PeldevexCache.GetServiceK(this.RiyouEvent.ksvcd);
        }

        public string[] GetRiyouServices()
        {
            // Returns only the srv codes of the services the cache lists for this event's riy on
            // its ymd.
            return PeldevexCache.GetRiyouServicesByYmd(this.RiyouEvent.riy, this.RiyouEvent.ymd).Select(n => n.srv).ToArray();
        }

        public AttendHelper[] GetAttendHelpersOrderBySeiq()
        {
            // Sorting on the bool puts false before true, so helpers with a nonzero seiq come
            // first; OrderBy is stable, so seiq [0,3,0,1] becomes [3,1,0,0] with each group's
            // original order kept.
            return this.attendHelpersOrg.OrderBy(n => n.seiq == 0).ToArray();
        }

        public AttendHelper[] GetAttendHelpersOrderBySeiqWithout(int hlp)
        {
            // Same ordering as above after dropping every row for hlp.
            return this.attendHelpersOrg.Where(n => n.hlp != hlp).OrderBy(n => n.seiq == 0).ToArray();
        }

        public AttendHelper[] GetAttendHelpersWithout(int hlp)
        {
            return this.attendHelpersOrg.Where(n => n.hlp != hlp).ToArray();
        }

        public AttendHelperEx GetAttendHelperEx(int hlp)
        {
            // Passes this instance, so the helper wrapper works against this event's state.
            return new AttendHelperEx(this, hlp);
        }

        #endregion

        #region updaters

        #region delete

        public void Delete()
        {
            // Unsaved events have no rows to remove.
            if (!this.Exists) return;

            // Helper rows are removed before the event row they point to.
            this.attendHelperRepository.DeleteAllBySkd(this.RiyouEvent.id);
            this.riyouEventRepository.Delete(this.RiyouEvent);
            // Uses the snapshot's day and helpers, since those rows were just removed from the
            // store.
            foreach (AttendHelper d in this.attendHelpersOrg) HelperScdUpdate(this.riyouEventOrg.ymd, d.hlp);
            HistoryLogSvc.HistoryLog(HistoryLogType.SkdRemove, this.riyouEventOrg, this.attendHelpersOrg);
            this.AttendHelpers.Clear();
            // An empty array rather than null, so the getters still work after deletion.
            this.attendHelpersOrg = new AttendHelper[] { };
            this.Exists = false;

            PeldevexUtil.UpdateEditFlagScd();
        }

        /// <summary>
        /// Removes one helper from a saved event and deletes the event as well when it was the last
        /// helper.
        /// </summary>
        public void DeleteHelperOther(int hlp)
        {
            if (!this.Exists) return;

            this.attendHelperRepository.DeleteBySkd(this.RiyouEvent.id, hlp);
            this.AttendHelpers.RemoveAll(n => n.hlp == hlp);
            // Tested against the snapshot before it is trimmed at the end: with two helpers the
            // event stays and a change is logged; with one, the event row is deleted and a removal
            // is logged.
            if (this.attendHelpersOrg.Length <= 1)
            {
                this.riyouEventRepository.Delete(this.RiyouEvent);
                this.Exists = false;
            }
            HelperScdUpdate(this.riyouEventOrg.ymd, hlp);

            if (this.Exists)
                HistoryLogSvc.HistoryLog(HistoryLogType.SkdChange, this.RiyouEvent, this.AttendHelpers.ToArray(), this.riyouEventOrg, this.attendHelpersOrg);
            else
                HistoryLogSvc.HistoryLog(HistoryLogType.SkdRemove, this.riyouEventOrg, this.attendHelpersOrg);
            // Trimming the snapshot last lets the log calls above see the state before removal.
            this.attendHelpersOrg = this.attendHelpersOrg.Where(n => n.hlp != hlp).ToArray();

            PeldevexUtil.UpdateEditFlagScd();
        }

        #endregion

        /// <summary>
        /// Replaces the edited helpers with the given array, then re-adds the snapshot row for hlp;
        /// hlp must be in the snapshot, otherwise First throws.
        /// </summary>
        public void SaveNewAttendHelpers(AttendHelper[] attendHelpers, int hlp)
        {
            if (!this.Exists) return;

            this.AttendHelpers = new List<AttendHelper>(attendHelpers);
            if (hlp != 0)
            {
                // 存在しないhlpを追加する
                AttendHelpers.Add(this.attendHelpersOrg.Where(n => n.hlp == hlp).First());
            }

            this.Save();
        }

        /// <summary>
        /// 保存
        /// </summary>
        /// <remarks>Existsがtrueなら正式登録かつ保存済みでない時に使用</remarks>
        public void Save()
        {
            // Taken once so the same set is persisted, logged and stored as the new snapshot.
            var newAttendHelpers = this.AttendHelpers.ToArray();

            if (this.Exists)
            {
                // The repositories get the snapshot alongside the edited values.
                this.riyouEventRepository.Update(this.RiyouEvent, this.riyouEventOrg);
                this.attendHelperRepository.SmartSave(this.RiyouEvent.id, newAttendHelpers, this.attendHelpersOrg);
                // Marks helper-days whose schedule changed, comparing day, times and helper sets
                // with the snapshot.
                CheckHelperScdUpdate(this.RiyouEvent, this.riyouEventOrg, newAttendHelpers, this.attendHelpersOrg);

                HistoryLogSvc.HistoryLog(HistoryLogType.SkdChange, this.RiyouEvent, this.AttendHelpers.ToArray(), this.riyouEventOrg, this.attendHelpersOrg);
            }
            else
            {
                this.riyouEventRepository.Add(this.RiyouEvent);
                // The stored set is empty here, and RiyouEvent.id is read right after Add.
                this.attendHelperRepository.SmartSave(this.RiyouEvent.id, newAttendHelpers, new AttendHelper[] { });
                // Every helper on a new event has its day marked.
                foreach (var ah in newAttendHelpers) HelperScdUpdate(this.RiyouEvent.ymd, ah.hlp);
                HistoryLogSvc.HistoryLog(HistoryLogType.SkdAdd, this.RiyouEvent, this.AttendHelpers.ToArray());

                this.Exists = true;
            }

            PeldevexUtil.UpdateEditFlagScd();

            // Refreshing the snapshot makes the next Save or Delete compare against what was just
            // written.
            this.riyouEventOrg = this.RiyouEvent.DeepClone();
            this.attendHelpersOrg = newAttendHelpers.DeepClone();
        }

        public void SaveHelperOther(int hlp)
        {
            // Falls back to a plain Save when the event is unsaved, has one helper, or keeps its
            // times and riy; otherwise only helper hlp moves to a separate event with the edited
            // times.
            if (!this.Exists || this.AttendHelpers.Count == 1 || (this.RiyouEvent.sthm == this.riyouEventOrg.sthm && this.RiyouEvent.edhm == this.riyouEventOrg.edhm && this.RiyouEvent.riy == this.riyouEventOrg.riy))
            {
                this.Save();
                return;
            }

            // buf receives the snapshot row for hlp, and list receives the others for the history
            // entry.
            AttendHelper buf = null;
            List<AttendHelper> list = new List<AttendHelper>(this.attendHelpersOrg.Length);
            foreach (AttendHelper d in this.attendHelpersOrg)
            {
                if (d.hlp == hlp) buf = d;
                else list.Add(d);
            }
            this.attendHelperRepository.DeleteBySkd(this.RiyouEvent.id, hlp);
            HelperScdUpdate(this.riyouEventOrg.ymd, hlp);
            // Logged against the snapshot event on both sides, because this event's own row is not
            // rewritten here.
            HistoryLogSvc.HistoryLog(HistoryLogType.SkdChange, this.riyouEventOrg, list.ToArray(), this.riyouEventOrg, this.attendHelpersOrg);

            // The split-off helper gets a new "OT" event on the edited day, carrying the edited
            // riy and times.
            RiyouEventEx bufEx = RiyouEventEx.CreateHelperEvent(this.RiyouEvent.ymd);
            bufEx.RiyouEvent.riy = this.RiyouEvent.riy;
            bufEx.RiyouEvent.sthm = this.RiyouEvent.sthm;
            bufEx.RiyouEvent.edhm = this.RiyouEvent.edhm;
            bufEx.AttendHelpers.Add(buf);
            // Save on the new object adds its rows and marks the helper's day; this instance's
            // lists and snapshot are left unchanged.
            bufEx.Save();
        }

        /// <summary>
        /// 現在編集中のイベントをニュアンスの違う更新（再登録）
        /// </summary>
        /// <param name="re"></param>
        /// <param name="ahs"></param>
        /// <param name="force">強制的に追加</param>
        /// <returns></returns>
        public bool Renewal(RiyouEvent re, AttendHelper[] ahs, bool force = false)
        {
            // returnへの代入は変更の有無を判定を意味します。
            bool recopy = false;
            // Forced mode clears Exists and id so Save adds a new row instead of updating.
            if (force)
            {
                // 強制登録
                this.RiyouEvent = re;
                this.AttendHelpers = new List<AttendHelper>(ahs);
                this.Exists = false;
                this.RiyouEvent.id = 0;

                // ValidateAttendHelpers returns true when it dropped helpers, so recopy is true
                // only when every helper was kept.
                recopy = !this.ValidateAttendHelpers();
                // For a riyou where IsSpScd holds, an event left with no helpers is not saved and
                // false is returned.
                if (PeldevexCache.GetRiyouByID(this.RiyouEvent.riy).IsSpScd() && this.AttendHelpers.Count == 0) recopy = false;
                else this.Save();
            }
            else 
            {
                // イベント更新
                var zeroEvent = this.riyouEventRepository.FindByPk(re.id);
                // An id not found in the store leaves everything untouched and returns false.
                if (zeroEvent != null)
                {
                    // The snapshot is reloaded from the store so Save diffs against the current
                    // rows, not stale ones.
                    this.riyouEventOrg = zeroEvent;
                    this.attendHelpersOrg = this.attendHelperRepository.FindAllBySkd(re.id);

                    this.RiyouEvent = re;
                    this.AttendHelpers = new List<AttendHelper>(ahs);
                    this.Exists = true;

                    recopy = !this.ValidateAttendHelpers();
                    if (PeldevexCache.GetRiyouByID(this.RiyouEvent.riy).IsSpScd() && this.AttendHelpers.Count == 0) recopy = false;
                    else this.Save();
                }
            }
            return recopy;
        }

        #endregion

        #region validations
        /// <summary>
        /// AttendHelpersをvalidate
        /// </summary>
        /// <returns></returns>
        public bool ValidateAttendHelpers()
        {
            List<AttendHelper> removedAh = new List<AttendHelper>();

            // Iterates over a copy because removing from the list being enumerated would throw.
            foreach (var ah in AttendHelpers.ToArray())
            {
                // The check gets the event's own id and riy along with day and times.
                if (UserService.IsBookingH(ah.hlp, this.RiyouEvent.ymd, this.RiyouEvent.sthm, this.RiyouEvent.edhm, this.RiyouEvent.id, this.RiyouEvent.riy, true))
                {
                    AttendHelpers.Remove(ah);
                    removedAh.Add(ah);
                }
            }

            // HlpReset records the dropped helpers for HlpResetNum and HlpResetNames.
            this.HlpReset = removedAh.ToArray();
            if (this.HlpReset.Length != 0) return true;
            else return false;
        }

        /// <summary>
        /// HlpReset stays null until ValidateAttendHelpers or a copy method sets it, so read these
        /// only afterwards.
        /// </summary>
        public int HlpResetNum { get { return this.HlpReset.Length; } }
        /// <summary>
        /// Joins each dropped helper's name1 from the cache with commas.
        /// </summary>
        public string HlpResetNames { get { return string.Join(",", HlpReset.Select(n => PeldevexCache.GetHelperByID(n.hlp).name1)); } }
        public AttendHelper[] HlpReset { get; private set; }

        #endregion

        #region copyers

        /// <summary>
        /// Copies riy, times and helpers to a new "OT" event on toymd, dropping helpers booked
        /// then.
        /// </summary>
        public CopyState CopyToH(int toymd)
        {
            RiyouEventEx baseEvent = CreateHelperEvent(toymd);

            baseEvent.RiyouEvent.riy = this.RiyouEvent.riy;
            baseEvent.RiyouEvent.sthm = this.RiyouEvent.sthm;
            baseEvent.RiyouEvent.edhm = this.RiyouEvent.edhm;
            // AddRange adds the same AttendHelper instances, not copies.
            baseEvent.AttendHelpers.AddRange(this.AttendHelpers);

            var removedAh = new List<AttendHelper>();

            foreach (var ah in baseEvent.AttendHelpers.ToArray())
            {
                if (UserService.IsBookingH(ah.hlp, toymd, baseEvent.RiyouEvent.sthm, baseEvent.RiyouEvent.edhm))
                {
                    baseEvent.AttendHelpers.Remove(ah);
                    removedAh.Add(ah);
                }
            }

            // When every helper is booked, nothing is saved and HlpReset is left as it was.
            if (baseEvent.AttendHelpers.Count == 0) return CopyState.DoubleBooking;
            
            baseEvent.Save();

            this.HlpReset = removedAh.ToArray();
            if (this.HlpReset.Length != 0) return CopyState.RemovedHelper;
            else return CopyState.OK;
        }

        /// <summary>
        /// Copies this event to toymd for helper tohlp, checking first that tohlp is free and the
        /// service is still valid on that day.
        /// </summary>
        public CopyState CopyToH(int toymd, int tohlp)
        {
            if (UserService.IsBookingH(tohlp, toymd, this.RiyouEvent.sthm, this.RiyouEvent.edhm)) return CopyState.DoubleBooking;

            if(IsExpiredService(this.RiyouEvent.srv, this.RiyouEvent.riy, toymd)) return CopyState.ExpiredService;

            // For an IsSpScd riyou, the copy is an "OT" event with only tohlp as its helper.
            if (PeldevexCache.GetRiyouByID(this.RiyouEvent.riy).IsSpScd())
            {
                RiyouEventEx baseEvent = CreateHelperEvent(toymd);

                baseEvent.RiyouEvent.riy = this.RiyouEvent.riy;
                baseEvent.RiyouEvent.sthm = this.RiyouEvent.sthm;
                baseEvent.RiyouEvent.edhm = this.RiyouEvent.edhm;
                baseEvent.AttendHelpers.Add(new AttendHelper() { hlp = tohlp });

                baseEvent.Save();
            }
            else
            {
                // 利用者重複チェック
                if (PeldevexUtil.peldevex_config2.EnableRiyBk && UserService.IsBookingR(this.RiyouEvent.riy, toymd, this.RiyouEvent.sthm, this.RiyouEvent.edhm, this.RiyouEvent.srv))
                    return CopyState.DoubleBooking;

                // In this branch, the helpers come from this event's list, and tohlp is used only
                // by the booking check at the top.
                RiyouEventEx baseEvent = CreateRiyouEvent(toymd, this.RiyouEvent.riy);

                // 時間・内容の情報をコピー
                baseEvent.RiyouEvent.srv = this.RiyouEvent.srv;
                baseEvent.RiyouEvent.sthm = this.RiyouEvent.sthm;
                baseEvent.RiyouEvent.edhm = this.RiyouEvent.edhm;
                baseEvent.RiyouEvent.mvhm = this.RiyouEvent.mvhm;
                baseEvent.RiyouEvent.ksthm = this.RiyouEvent.ksthm;
                baseEvent.RiyouEvent.kedhm = this.RiyouEvent.kedhm;
                if (PeldevexUtil.peldevex_config2.CopyWithMemo1) baseEvent.RiyouEvent.memo1 = this.RiyouEvent.memo1;
                baseEvent.RiyouEvent.ninzu = this.RiyouEvent.ninzu;

                // 内容確認
                foreach (var ah in this.AttendHelpers)
                {
                    // New rows carry only hlp and seiq, so no stored id is reused.
                    baseEvent.AttendHelpers.Add(new AttendHelper() { hlp = ah.hlp, seiq = ah.seiq });
                }

                var removedAh = new List<AttendHelper>();

                foreach (var ah in baseEvent.AttendHelpers.ToArray())
                {
                    if (UserService.IsBookingH(ah.hlp, toymd, baseEvent.RiyouEvent.sthm, baseEvent.RiyouEvent.edhm))
                    {
                        baseEvent.AttendHelpers.Remove(ah);
                        removedAh.Add(ah);
                    }
                }

                // Saved even if every helper was dropped.
                baseEvent.Save();

                this.HlpReset = removedAh.ToArray();
                if (this.HlpReset.Length != 0) return CopyState.RemovedHelper;
            }

            return CopyState.OK;
        }

        /// <summary>
        /// Copies the event content to toymd; helpers go along only under the role check below, and
        /// skipped booked helpers are reported through HlpReset.
        /// </summary>
        public CopyState CopyToR(int toymd, int tohlp = 0)
        {
            // サービス種類の事前チェック
            if (IsExpiredService(this.RiyouEvent.srv, this.RiyouEvent.riy, toymd))
                return CopyState.ExpiredService;

            // 利用者重複チェック
            if(PeldevexUtil.peldevex_config2.EnableRiyBk && UserService.IsBookingR(this.RiyouEvent.riy, toymd, this.RiyouEvent.sthm, this.RiyouEvent.edhm, this.RiyouEvent.srv))
                return CopyState.DoubleBooking;

            RiyouEventEx baseEvent = CreateRiyouEvent(toymd, this.RiyouEvent.riy);

            // 時間・内容の情報をコピー
            baseEvent.RiyouEvent.srv = this.RiyouEvent.srv;
            baseEvent.RiyouEvent.sthm = this.RiyouEvent.sthm;
            baseEvent.RiyouEvent.edhm = this.RiyouEvent.edhm;
            baseEvent.RiyouEvent.mvhm = this.RiyouEvent.mvhm;
            baseEvent.RiyouEvent.ksthm = this.RiyouEvent.ksthm;
            baseEvent.RiyouEvent.kedhm = this.RiyouEvent.kedhm;
            if (PeldevexUtil.peldevex_config2.CopyWithMemo1) baseEvent.RiyouEvent.memo1 = this.RiyouEvent.memo1;
            baseEvent.RiyouEvent.ninzu = this.RiyouEvent.ninzu;

            // 内容確認
            var removedAh = new List<AttendHelper>();

            // Without the manage_copy_with permission or a positive tohlp, the copy has no
            // helpers; tohlp's value is otherwise unused.
            if (PeldevexRoleManager.CurrentUserCan(KOps.manage_copy_with) && tohlp > 0)
            {
                foreach (var ah in this.AttendHelpers)
                {
                    if (UserService.IsBookingH(ah.hlp, toymd, baseEvent.RiyouEvent.sthm, baseEvent.RiyouEvent.edhm, 0, this.RiyouEvent.riy))
                    {
                        removedAh.Add(ah);
                    }
                    else
                    {
                        baseEvent.AttendHelpers.Add(new AttendHelper() { hlp = ah.hlp, seiq = ah.seiq });
                    }
                }
            }

            // Always saved, with or without helpers.
            baseEvent.Save();

            this.HlpReset = removedAh.ToArray();
            if (this.HlpReset.Length != 0) return CopyState.RemovedHelper;

            return CopyState.OK;
        }

        /// <summary>
        /// Like CopyToR, but a riy clash returns silently, there is no service-expiry check, and
        /// skipped helpers are not recorded.
        /// </summary>
        public void CopyToM(int toymd, bool with_hlp)
        {
            // 利用者重複チェック
            if (PeldevexUtil.peldevex_config2.EnableRiyBk && UserService.IsBookingR(this.RiyouEvent.riy, toymd, this.RiyouEvent.sthm, this.RiyouEvent.edhm, this.RiyouEvent.srv))
                return;

            RiyouEventEx baseEvent = CreateRiyouEvent(toymd, this.RiyouEvent.riy);

            // 時間・内容の情報をコピー
            baseEvent.RiyouEvent.srv = this.RiyouEvent.srv;
            baseEvent.RiyouEvent.sthm = this.RiyouEvent.sthm;
            baseEvent.RiyouEvent.edhm = this.RiyouEvent.edhm;
            baseEvent.RiyouEvent.mvhm = this.RiyouEvent.mvhm;
            baseEvent.RiyouEvent.ksthm = this.RiyouEvent.ksthm;
            baseEvent.RiyouEvent.kedhm = this.RiyouEvent.kedhm;
            if (PeldevexUtil.peldevex_config2.CopyWithMemo1) baseEvent.RiyouEvent.memo1 = this.RiyouEvent.memo1;
            baseEvent.RiyouEvent.ninzu = this.RiyouEvent.ninzu;

            if (with_hlp)
            {
                foreach (var ah in this.AttendHelpers)
                {
                    // Booked helpers are skipped without a report.
                    if (!UserService.IsBookingH(ah.hlp, toymd, baseEvent.RiyouEvent.sthm, baseEvent.RiyouEvent.edhm))
                        baseEvent.AttendHelpers.Add(new AttendHelper() { hlp = ah.hlp, seiq = ah.seiq });
                }
            }

            baseEvent.Save();
        }

        #endregion

        #region validate for copy

        /// <summary>
        /// サービス期限切れ判定
        /// </summary>
        private bool IsExpiredService(string srv, int riy, int ymd)
        {
            // "OT" events are never treated as expired.
            if (srv == "OT") return false;

            bool ret = false;
            // The service counts as expired when srv is missing from the riy's service list for
            // ymd; an empty list returns true.
            foreach (var riySrv in PeldevexCache.GetRiyouServicesByYmd(riy, ymd).Select(n => n.srv))
            {
                if (riySrv == srv) { ret = true; break; }
            }
            return !ret;
        }

        #endregion

        #endregion

        #region static helper methods

        /// <summary>
        /// Counts scd rows that match day, riy, srv and both times exactly; only srv goes through
        /// SafeSqlLiteral, and the others are integers formatted in.
        /// </summary>
        private static int ExistsNum(int ymd, int riy, string srv, int sthm, int edhm)
        {
            StringBuilder sql = new StringBuilder(128);
            sql.Append("SELECT COUNT(*) FROM ");
            sql.Append("scd");
            sql.AppendFormat(" WHERE ymd={0} AND riy={1} AND srv='{2}' AND sthm={3} AND edhm={4}",
                ymd, riy, PeldevexDb.SafeSqlLiteral(srv), sthm, edhm);

            int ret;
            // The scalar is turned into text and parsed back to int.
            using (PeldevexDbCore core = new PeldevexDbCore(PeldevexUtil.peldevex_config)) { ret = int.Parse(core.ExecuteScalar(sql.ToString()).ToString()); }
            return ret;
        }

        /// <summary>
        /// Counts scdsub rows whose scd column equals skd.
        /// </summary>
        public static int ExistsHlpNum(int skd)
        {
            StringBuilder sql = new StringBuilder(44);
            sql.Append("SELECT COUNT(*) FROM ");
            sql.Append("scdsub");
            sql.AppendFormat(" WHERE scd={0}", skd);

            int ret;
            using (PeldevexDbCore core = new PeldevexDbCore(PeldevexUtil.peldevex_config)) { ret = int.Parse(core.ExecuteScalar(sql.ToString()).ToString()); }
            return ret;
        }

        private static void HelperScdUpdate(int ymd, int hlp)
        {
            DateTime today = DateTime.Today;
            // Builds today as a yyyyMMdd integer so it compares with ymd in date order; past days
            // are skipped and today still counts.
            if (ymd < today.Year * 10000 + today.Month * 100 + today.Day) return;

            string sql = string.Format("SELECT COUNT(*) FROM scdupdate WHERE hlp={0} AND ymd={1}", hlp, ymd);
            using (PeldevexDbCore core = new PeldevexDbCore(PeldevexUtil.peldevex_config))
            {
                // One row per hlp and ymd: an existing row stops the insert.
                if (int.Parse(core.ExecuteScalar(sql).ToString()) > 0) return;

                sql = string.Format("INSERT INTO scdupdate(hlp,ymd) VALUES({0},{1})", hlp, ymd);
                core.ExecSqlQuery(sql);
            }
        }
        
        private static void CheckHelperScdUpdate(int ymd, AttendHelper[] newAh, AttendHelper[] oldAh)
        {
            // Only helpers added or removed count; old {1,2} and new {2,3} mark 3 and 1, while 2
            // is left alone.
            var adds = newAh.Select(n => n.hlp).Except(oldAh.Select(n => n.hlp));
            var dels = oldAh.Select(n => n.hlp).Except(newAh.Select(n => n.hlp));

            foreach (var hlp in adds.Union(dels))
            {
                HelperScdUpdate(ymd, hlp);
            }
        }
        private static void CheckHelperScdUpdate(RiyouEvent newRe, RiyouEvent oldRe, AttendHelper[] newAh, AttendHelper[] oldAh)
        {
            // A day change marks every old helper on the old day and every new helper on the new
            // day.
            if (newRe.ymd != oldRe.ymd)
            {
                foreach (var ah in oldAh) HelperScdUpdate(oldRe.ymd, ah.hlp);
                foreach (var ah in newAh) HelperScdUpdate(newRe.ymd, ah.hlp);
            }
            else
            {
                // Same day with new times marks every helper in either set, since each one's hours
                // moved.
                if (newRe.sthm != oldRe.sthm || newRe.edhm != oldRe.edhm)
                {
                    foreach (var hlp in newAh.Select(n => n.hlp).Union(oldAh.Select(n => n.hlp)))
                    {
                        HelperScdUpdate(oldRe.ymd, hlp);
                    }
                }
                else
                {
                    // Otherwise only the helper-set difference is marked; other field changes mark
                    // nothing.
                    CheckHelperScdUpdate(oldRe.ymd, newAh, oldAh);
                }
            }
        }
        #endregion
    }
}
