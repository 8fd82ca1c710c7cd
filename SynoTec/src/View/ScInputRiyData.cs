/*
 * Backs the entry form for one user event. The constructor unpacks a RiyouEvent into editable
 * strings and flags, the setters validate each edit into a shared error dictionary, and BindResult
 * converts everything back into the same model object. Times are HHMM integers, and vital signs
 * use -1 for not recorded, shown as empty text. The selected service drives IsJudo, the per-user
 * maximum duration and two-person capability; RefreshRiyouServices builds the list and SrvListItem
 * re-runs validation. CanSubmit and CanHlpChg are recomputed from this state on every read.
 */
using SynoTec.Domain;
using SynoTec.Model.Care;
using SynoTec.Model.Schedule;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;

namespace SynoTec.View
{
    /// <summary>
    /// 入力画面のバインドデータ
    /// 
    /// インスタンス生成時には初期データを用意
    /// カレンダーのグリッドダブルクリック時
    /// 予定リストのセルダブルクリック時
    /// 無条件にインスタンスを生成する
    /// 
    /// 利用者を選択しないと、確認したいボタンは無効のまま
    /// 
    /// リストに選択肢がない場合には登録、確認したいボタンは無効のまま
    /// </summary>
    public class ScInputRiyData : INotifyPropertyChanged, IDataErrorInfo
    {
        public ScInputRiyData(RiyouEventEx riyouEventEx)
        {
            // Keeps the model reference itself; BindResult later writes into this object, and
            // values the form does not bind stay as loaded.
            this.riyouEvent = riyouEventEx.RiyouEvent;
            this.exists = riyouEventEx.Exists;

            // Two-person staffing starts allowed; only an existing event with a matching per-user
            // service record narrows it.
            EnNimei = true;

            // 存在し時間が設定されている場合のみ数値にフォーマットして
            // それ以外はそのまま
            if (exists)
            {
                // E.g. sthm 930 becomes "0930". For a new event the time strings stay null. The
                // final CheckTimeRange reads them as 0 and 0 and records a TimeRange error until
                // times are entered.
                _stHm = riyouEvent.sthm.ToString().PadLeft(4, '0');
                _edHm = riyouEvent.edhm.ToString().PadLeft(4, '0');
                // A travel time of 0 stays empty text rather than "0000".
                if (riyouEvent.mvhm > 0)
                {
                    _mvHm = riyouEvent.mvhm.ToString().PadLeft(4, '0');
                }

                // 利用者サービスが見つからない場合には２名可能で処理
                RiyouService rs = PeldevexCache.GetRiyouService(riyouEvent.riy, riyouEvent.srv);
                if (rs == null)
                {
                    EnNimei = true;
                }
                else
                {
                    // This lookup uses the stored srv code, because no list item is selected yet.
                    EnNimei = (rs.ninzu == 2);
                }
            }
            
            // ninzu 2 means two-person staffing; BindResult writes 2 or 1 back.
            IsNimei = (riyouEvent.ninzu == 2);
            IsSyokai = riyouEvent.syokai;
            IsKinkyu = riyouEvent.kinkyu;
            IsTaisei = riyouEvent.taisei;

            _memo1 = riyouEvent.memo1;
            _memo2 = riyouEvent.memo2;

            _taion = "";
            int tmp;
            tmp = riyouEvent.taion;
            if (tmp != -1)
            {
                // Temperature is stored in tenths: 365 becomes "36.5".
                _taion = string.Format("{0}.{1}", tmp / 10, tmp % 10);
            }

            tmp = riyouEvent.sinpaku;
            if (tmp != -1)
            {
                // A -1 leaves the text null, which shows as empty and which BindResult turns back
                // into -1.
                _sinpaku = tmp.ToString();
            }

            tmp = riyouEvent.hainyo;
            if (tmp != -1)
            {
                _hainyo = tmp.ToString();
            }

            tmp = riyouEvent.haiben;
            if (tmp != -1)
            {
                _haiben = tmp.ToString();
            }

            // Only the cross-field TimeRange rule is evaluated here; the per-field setter checks
            // do not run for loaded values.
            CheckTimeRange();
        }

        /// <summary>
        /// 入力画面のモデル
        /// バインドしていない値も可能な限り保持しておく
        /// </summary>
        private RiyouEvent riyouEvent;

        /// <summary>
        /// データが既存かどうか
        /// </summary>
        private bool exists;

        /// <summary>
        /// バインドした値を結果にバインドする
        /// </summary>
        public void BindResult()
        {
            int sthm, edhm;
            // A parse failure leaves 0, so a blank time is stored as 0; this method does not
            // consult the error dictionary.
            int.TryParse(_stHm, out sthm);
            int.TryParse(_edHm, out edhm);

            // With nothing selected, the model keeps its current service code.
            if(_srvListItem != null)
            {
                riyouEvent.srv = _srvListItem.Code;
            }
            riyouEvent.sthm = sthm;
            riyouEvent.edhm = edhm;
            riyouEvent.memo1 = _memo1;
            riyouEvent.memo2 = _memo2;

            // Reverses the display format: "36.5" becomes "365", and "36" lacks the tenths digit
            // so it becomes "360". Empty text fails the parse below and becomes -1.
            string taion = _taion.Replace(".", "");
            if (taion != "")
            {
                if (taion.Length == 2)
                {
                    taion += "0";
                }
            }
            int itaion;
            if (!int.TryParse(taion, out itaion))
            {
                itaion = -1;
            }

            int sinpaku;
            // Empty or null text fails TryParse and is stored as -1, the same marker the
            // constructor reads.
            if (!int.TryParse(_sinpaku, out sinpaku))
            {
                sinpaku = -1;
            }
            int hainyo;
            if (!int.TryParse(_hainyo, out hainyo))
            {
                hainyo = -1;
            }
            int haiben;
            if (!int.TryParse(_haiben, out haiben))
            {
                haiben = -1;
            }

            riyouEvent.taion = itaion;
            riyouEvent.sinpaku = sinpaku;
            riyouEvent.hainyo = hainyo;
            riyouEvent.haiben = haiben;

            riyouEvent.ninzu = (Byte)(IsNimei ? 2 : 1);
            riyouEvent.syokai = IsSyokai;
            riyouEvent.kinkyu = IsKinkyu;
            riyouEvent.taisei = IsTaisei;
            // Travel time is kept only for the services IsJudo accepts; for any other service it
            // is forced to 0.
            if (IsJudo())
            {
                int mvhm;
                int.TryParse(_mvHm, out mvhm);
                riyouEvent.mvhm = mvhm;
            }
            else
            {
                riyouEvent.mvhm = 0;
            }

            // 支援項目参照変更　開始時間、終了時間連動を追加　2014/12/25
            riyouEvent.ksthm = sthm;
            riyouEvent.kedhm = edhm;

            // Raised after the writes because CanHlpChg compares the model's times with the
            // entered ones, which now match.
            RaisePropertyChanged("CanHlpChg");
        }

        /// <summary>
        /// コントロールのSelectedValueChangedでは直接バインドしてもらえないので
        /// 別仕立てで対応できるようにしておく
        /// </summary>
        /// <param name="model"></param>
        public void UpdateModelTo(RiyouEvent model)
        {
            // Only the reference changes; no validation runs, so errors and CanHlpChg reflect the
            // new model only when next evaluated.
            this.riyouEvent = model;
        }

        /// <summary>
        /// 利用者一覧空かどうか
        /// 
        /// 利用者一覧が決定したら
        /// こちらが呼び出されて
        /// 利用者が選択されているかどうかが保持される
        /// </summary>
        public void RiyListError(bool enable)
        {
            // Passing false records an error that blocks CanSubmit until a later call with true
            // removes it.
            if (!enable)
            {
                _errors["RiyListError"] = "利用者が選択されていません。";
            }
            else
            {
                _errors.Remove("RiyListError");
            }

            RaisePropertyChanged("Error");
            RaisePropertyChanged("CanSubmit");
        }

        // ------------------------------
        // ここからバインドの対象になる
        // ------------------------------

        public bool CanSubmit { get { return !HasErrors; } }

        /// <summary>
        /// 重要変更。
        /// テンプレとして読んだ場合への対応。
        /// 開始時間、終了時間を変更した場合に、支援項目更新ボタンを有効にするかどうか。
        /// </summary>
        public bool CanHlpChg
        {
            get
            {
                int sthm;
                int.TryParse(_stHm, out sthm);

                int edhm;
                int.TryParse(_edHm, out edhm);

                // True only while the entered times equal the model's stored ones and the current
                // user holds edit_schedule_helper. Editing either time therefore disables it until
                // BindResult stores the times; unparsable text counts as 0.
                return (riyouEvent.sthm == sthm) && (riyouEvent.edhm == edhm) && PeldevexRoleManager.CurrentUserCan(KOps.edit_schedule_helper);
            }
        }

        // サービス選択時
        private ScInputRiyData.SrvListData _srvListItem;
        public ScInputRiyData.SrvListData SrvListItem
        {
            get { return _srvListItem; }
            set
            {
                // For an existing event, reassigning the same item is ignored; for a new event,
                // the setter always re-validates.
                if (_srvListItem == value && exists) return;

                _srvListItem = value;
                if (value == null)
                {
                    // 活動のSQLを見る限りでは文字数の設定がないので
                    // サービス空になることはないと思われるけど…
                    _errors["SrvListItem"] = "サービスが選択されていません。";
                }
                else
                {
                    _errors.Remove("SrvListItem");

                    // 利用者サービスが見つからない場合には２名可能で処理
                    RiyouService rs = PeldevexCache.GetRiyouService(riyouEvent.riy, _srvListItem.Code);
                    if (rs == null)
                    {
                        EnNimei = true;
                    }
                    else
                    {
                        EnNimei = (rs.ninzu == 2);
                    }
                }

                // 移動時間と時間範囲の検証はサービスに依存するので再評価する
                MvHm = _mvHm;

                // These notifications cover both the SrvListItem error and the results of the MvHm
                // revalidation above.
                RaisePropertyChanged("Error");
                RaisePropertyChanged("CanSubmit");
            }
        }

        private BindingList<SrvListData> _srvList;
        public BindingList<SrvListData> SrvList
        {
            get { return _srvList; }
            set
            {
                // Raises no notification.
                if (_srvList == value) return;

                _srvList = value;
            }
        }

        /// <summary>
        /// ドメインのEx加工されたオブジェクトから
        /// サービスリストを構築する
        /// </summary>
        /// <param name="srvcds"></param>
        public void RefreshRiyouServices(string[] srvcds, bool setitem = true)
        {
            BindingList<SrvListData> srvList2 = new BindingList<SrvListData>();

            foreach (string cd in srvcds)
            {
                // In PSB mode, code "09" is left out of the list.
                if (PeldevexUtil.IsPsbMode() && (cd == "09"))
                {
                    continue;
                }

                // Each remaining code is resolved through the cache, and its code and long text
                // become the entry.
                Service s = PeldevexCache.GetService(cd);
                SrvListData srv = new SrvListData();
                srv.Code = s.code;
                // With ShowItemId on, entries read "code name".
                if (PeldevexUtil.peldevex_config2.ShowItemId)
                {
                    srv.Name = string.Format("{0} {1}", s.code, s.txtL);
                }
                else
                {
                    srv.Name = s.txtL;
                }
                srvList2.Add(srv);
            }

            // 他機関（その他）を追加
            // これは常に存在する
            SrvListData srv2 = new SrvListData();
            // OT is appended after the passed codes, so the list always has at least one item and
            // srvList2[0] below is valid even for an empty array.
            srv2.Code = "OT";
            if (PeldevexUtil.peldevex_config2.ShowItemId)
            {
                srv2.Name = string.Format("{0} {1}", "OT", PeldevexCache.GetService("OT").txtL);
            }
            else
            {
                srv2.Name = PeldevexCache.GetService("OT").txtL;
            }
            srvList2.Add(srv2);

            // The backing fields are set directly, so the SrvListItem setter's validation and
            // EnNimei update do not run; only a change notification for SrvListItem is raised.
            this._srvList = srvList2;

            // With setitem false, the previous selection is kept whether or not it appears in the
            // new list.
            if (setitem)
            {
                // 一番最初のサービスに設定する
                this._srvListItem = srvList2[0];
            }
            RaisePropertyChanged("SrvListItem");
        }

        // 開始時刻
        private string _stHm;
        public string StHm
        {
            get { return _stHm; }
            set
            {
                // The same value returns early.
                if (_stHm == value) return;
                _stHm = value;

                int hm;
                // Checks run in order: numeric, non-negative, minutes at most 59, then at most
                // 2359. E.g. "0960" fails on minutes (60), and "2400" passes the minute check but
                // fails the 2359 bound.
                if (!int.TryParse(value, out hm))
                {
                    _errors["StHm"] = string.Format("{0} は数値に変換できません。", value);
                }
                else if (hm < 0)
                {
                    _errors["StHm"] = "正の数である必要があります。";
                }
                else if (hm % 100 > 59)
                {
                    _errors["StHm"] = "分の値が範囲を超えています。";
                }
                else if (hm > 2359)
                {
                    _errors["StHm"] = "値が範囲を超えています。";
                }
                else
                {
                    _errors.Remove("StHm");
                }

                // Followed by the cross-field check and the notifications, including CanHlpChg,
                // which compares these times with the model.
                CheckTimeRange();

                RaisePropertyChanged("Error");
                RaisePropertyChanged("CanSubmit");
                RaisePropertyChanged("CanHlpChg");
            }
        }

        // 終了時刻
        private string _edHm;
        public string EdHm
        {
            get { return _edHm; }
            set
            {
                if (_edHm == value) return;
                _edHm = value;

                int hm;
                // Same checks as StHm, without the 2359 bound.
                if (!int.TryParse(value, out hm))
                {
                    _errors["EdHm"] = string.Format("{0} は数値に変換できません。", value);
                }
                else if (hm < 0)
                {
                    _errors["EdHm"] = "正の数である必要があります。";
                }
                else if (hm % 100 > 59)
                {
                    _errors["EdHm"] = "分の値が範囲を超えています。";
                }
                else
                {
                    _errors.Remove("EdHm");
                }

                CheckTimeRange();

                RaisePropertyChanged("Error");
                RaisePropertyChanged("CanSubmit");
                RaisePropertyChanged("CanHlpChg");
            }
        }

        // 移動時刻
        private string _mvHm;
        public string MvHm
        {
            get { return _mvHm; }
            set
            {
                // 柔道療法のみの機能
                _mvHm = value;
                // Validated only when IsJudo holds; otherwise any MvHm error is removed whatever
                // the text.
                if (IsJudo())
                {

                    int hm;
                    // Empty text passes: the failed parse leaves hm at 0, which reaches the final
                    // branch and clears the error.
                    if (!int.TryParse(_mvHm, out hm) && !string.IsNullOrEmpty(_mvHm))
                    {
                        _errors["MvHm"] = string.Format("{0} は数値に変換できません。", _mvHm);
                    }
                    else if (hm < 0)
                    {
                        _errors["MvHm"] = "正の数である必要があります。";
                    }
                    else if (hm % 100 > 59)
                    {
                        _errors["MvHm"] = "分の値が範囲を超えています。";
                    }
                    else
                    {
                        _errors.Remove("MvHm");
                    }
                }
                else
                {
                    _errors.Remove("MvHm");
                }

                // Travel time feeds the TimeRange rule, so the rule is re-run on every assignment;
                // this setter has no equality shortcut.
                CheckTimeRange();

                RaisePropertyChanged("Error");
                RaisePropertyChanged("CanSubmit");
            }
        }

        private void CheckTimeRange()
        {
            // Unparsable or empty text counts as 0. Durations are in minutes: 0930 to 1115 gives
            // 675 - 570 = 105. Only the first failing rule is recorded: end not after start, then
            // duration above onemax, then, for IsJudo services, duration shorter than the travel
            // time.
            int sthm, edhm, mvhm;
            int.TryParse(_stHm, out sthm);
            int.TryParse(_edHm, out edhm);
            int.TryParse(_mvHm, out mvhm);

            RiyouService rs;
            // The per-user service record is found with the selected code if there is one,
            // otherwise with the model's code.
            if (_srvListItem != null)
            {
                // バインドしたサービスで検索
                rs = PeldevexCache.GetRiyouService(riyouEvent.riy, _srvListItem.Code);
            }
            else
            {
                // 何らかの形でロードしたサービスで検索
                rs = PeldevexCache.GetRiyouService(riyouEvent.riy, riyouEvent.srv);
            }

            // そもそものサービスによる制限時間
            int edsthm = edhm / 100 * 60 + edhm % 100 - (sthm / 100 * 60 + sthm % 100);

            // マスタの制限時間以外に限度時間のように開始２時間後というルールもあるので
            // それは別途行う
            if (sthm >= edhm)
            {
                _errors["TimeRange"] = "時間の入力が正しくありません。";
            }
            // 上限時間が0の場合は評価しない
            else if (rs != null && rs.onemax > 0 && edsthm > rs.onemax)
            {
                // onemax is compared with the minute difference, so a onemax of 90 rejects the
                // 105-minute example.
                _errors["TimeRange"] = "最大時間を超えています。";
            }
            else if (IsJudo() && edsthm < mvhm / 100 * 60 + mvhm % 100)
            {
                // E.g. a 30-minute slot with MvHm "0045" (45 minutes) fails here.
                _errors["TimeRange"] = "設定可能な範囲を超えています。";
            }
            else
            {
                _errors.Remove("TimeRange");
            }
        }

        /// <summary>
        /// 柔道療法かどうか
        /// </summary>
        /// <returns></returns>
        private bool IsJudo()
        {
            // True only in PSB mode, and only when the selected code is "06", "07" or "08"; with
            // nothing selected, the model's stored code is tested instead.
            return (PeldevexUtil.IsPsbMode() && (_srvListItem != null && (_srvListItem.Code == "06" || _srvListItem.Code == "07" || _srvListItem.Code == "08")
                || ((_srvListItem == null) && (riyouEvent.srv == "06" || riyouEvent.srv == "07" || riyouEvent.srv == "08"))));

        }

        // 二名体制かどうか
        public bool IsNimei { get; set; }

        /// <summary>
        /// 二名体制可能かどうか
        /// 
        /// 初回ダブルクリック時に設定して、変更できないようにする
        /// </summary>
        public bool EnNimei { get; set; }

        // 備考
        private string _memo1;
        public string Memo1
        {
            get { return _memo1; }
            // The memo setters raise no notification and do no validation.
            set { _memo1 = value; }
        }
        private string _memo2;
        public string Memo2
        {
            get { return _memo2; }
            set { _memo2 = value; }
        }

        // 初回加算
        public bool IsSyokai { get; set; }

        // 緊急時加算
        public bool IsKinkyu { get; set; }

        public bool IsTaisei { get; set; }

        // 体温
        private string _taion;
        public string Taion
        {
            get { return _taion; }
            set
            {
                if (_taion == value) return;
                _taion = value;

                // XX.X の形式のみ許可する
                if (string.IsNullOrEmpty(value) == false && !Regex.IsMatch(value, @"^[0-9]{2}(\.[0-9])?$"))
                {
                    _errors["Taion"] = string.Format("{0} は不正な値です。", value);
                }
                else
                {
                    _errors.Remove("Taion");
                }

                RaisePropertyChanged("Error");
                RaisePropertyChanged("CanSubmit");
            }
        }

        // 心拍数
        private string _sinpaku;
        public string Sinpaku
        {
            get { return _sinpaku; }
            set
            {
                if (_sinpaku == value) return;
                _sinpaku = value;

                int result;
                // Empty text is valid and is later stored as -1; any other text that parses as an
                // int is accepted, negatives included.
                if (string.IsNullOrEmpty(value) == false && !int.TryParse(value, out result))
                {
                    _errors["Sinpaku"] = string.Format("{0} は不正な値です。", value);
                }
                else
                {
                    _errors.Remove("Sinpaku");
                }

                RaisePropertyChanged("Error");
                RaisePropertyChanged("CanSubmit");
            }
        }

        // 排尿
        private string _hainyo;
        public string Hainyo
        {
            get { return _hainyo; }
            set
            {
                if (_hainyo == value) return;
                _hainyo = value;

                int result;
                if (string.IsNullOrEmpty(value) == false && !int.TryParse(value, out result))
                {
                    _errors["Hainyo"] = string.Format("{0} は不正な値です。", value);
                }
                else
                {
                    _errors.Remove("Hainyo");
                }

                RaisePropertyChanged("Error");
                RaisePropertyChanged("CanSubmit");
            }
        }

        // 排便
        private string _haiben;
        public string Haiben
        {
            get { return _haiben; }
            set
            {
                if (_haiben == value) return;
                _haiben = value;

                int result;
                if (string.IsNullOrEmpty(value) == false && !int.TryParse(value, out result))
                {
                    _errors["Haiben"] = string.Format("{0} は不正な値です。", value);
                }
                else
                {
                    _errors.Remove("Haiben");
                }

                RaisePropertyChanged("Error");
                RaisePropertyChanged("CanSubmit");
            }
        }

        /// <summary>
        /// サービス一覧のバインドデータ
        /// </summary>
        public class SrvListData
        {
            /// <summary>
            /// バインドキー(モデルにバインド)
            /// </summary>
            public string Code { get; set; }

            /// <summary>
            /// 表示名(表示のみ)
            /// </summary>
            public string Name { get; set; }
        }

        private Dictionary<string, string> _errors = new Dictionary<string, string>();

        #region IDataErrorInfo members

        /// <summary>
        /// Error is non-null only when entries exist, so this matches the count check.
        /// </summary>
        public bool HasErrors { get { return _errors.Count > 0 || Error != null; } }

        public string Error
        {
            get
            {
                if (_errors.Count > 0)
                    return string.Join(Environment.NewLine, _errors.Select(kvp => string.Format("{0} : {1}", kvp.Key, kvp.Value)).ToArray());

                return null;
            }
        }

        public string this[string columnName]
        {
            get
            {
                string error;
                // Keys match property names; TimeRange and RiyListError have no matching property
                // and surface only through Error.
                if (_errors.TryGetValue(columnName, out error))
                    return error;

                return null;
            }
        }
        #endregion // IDataErrorInfo members

        #region INotifyPropertyChanged members

        protected void RaisePropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
        }

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion // INotifyPropertyChanged members
    }
}
