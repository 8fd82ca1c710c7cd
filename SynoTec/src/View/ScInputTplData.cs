/*
 * Backs the template schedule entry form using the same pattern as the user-event form. The
 * constructor unpacks a TemplateScd into strings and flags, and the setters validate into one
 * error dictionary. BindResult writes times, service, memo, staffing count and travel time back
 * into the held template. It has no vital signs or support-item times, CanHlpChg checks no
 * permission, and RefreshRiyouServices always selects the first entry. The service list items
 * reuse ScInputRiyData.SrvListData.
 */
using SynoTec.Domain;
using SynoTec.Model.Care;
using SynoTec.Model.Schedule;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SynoTec.View
{
    /// <summary>
    /// 入力画面のバインドデータ
    /// </summary>
    public class ScInputTplData : INotifyPropertyChanged, IDataErrorInfo
    {
        public ScInputTplData(TemplateScdEx templateScdEx)
        {
            // The template object is held by reference, and BindResult writes into it.
            this._templateScd = templateScdEx.TemplateScd;

            EnNimei = true;

            // 存在し時間が設定されている場合のみ数値にフォーマットして
            // それ以外はそのまま
            if (templateScdEx.Exists)
            {
                // E.g. 930 becomes "0930". A new template keeps null times, which CheckTimeRange
                // below reads as 0 and 0, so a TimeRange error stands until times are entered.
                _stHm = _templateScd.sthm.ToString().PadLeft(4, '0');
                _edHm = _templateScd.edhm.ToString().PadLeft(4, '0');
                if (_templateScd.mvhm > 0)
                {
                    _mvHm = _templateScd.mvhm.ToString().PadLeft(4, '0');
                }

                // 利用者サービスが見つからない場合には２名可能で処理
                RiyouService rs = PeldevexCache.GetRiyouService(_templateScd.riy, _templateScd.srv);
                if (rs == null)
                {
                    EnNimei = true;
                }
                else
                {
                    // Only an existing template with a per-user service record narrows two-person
                    // staffing; otherwise it stays allowed.
                    EnNimei = (rs.ninzu == 2);
                }
            }

            // ninzu 2 means two-person staffing; BindResult writes 2 or 1 back.
            IsNimei = (_templateScd.ninzu == 2);

            _memo = _templateScd.memo;

            CheckTimeRange();
        }

        private TemplateScd _templateScd;

        public void BindResult()
        {
            int sthm, edhm;
            // Unparsable text becomes 0; the error dictionary is not consulted here.
            int.TryParse(_stHm, out sthm);
            int.TryParse(_edHm, out edhm);

            if (_srvListItem != null)
            {
                _templateScd.srv = _srvListItem.Code;
            }
            _templateScd.sthm = sthm;
            _templateScd.edhm = edhm;
            _templateScd.memo = _memo;
            _templateScd.ninzu = (Byte)(IsNimei ? 2 : 1);
            // Travel time is kept only for IsJudo services and is reset to 0 for others.
            if (IsJudo())
            {
                int mvhm;
                int.TryParse(_mvHm, out mvhm);
                _templateScd.mvhm = mvhm;
            }
            else
            {
                _templateScd.mvhm = 0;
            }

            // Raised after the writes because CanHlpChg compares the template's stored times with
            // the entered ones.
            RaisePropertyChanged("CanHlpChg");
        }

        /// <summary>
        /// コントロールのSelectedValueChangedでは直接バインドしてもらえないので
        /// 別仕立てで対応できるようにしておく
        /// </summary>
        /// <param name="model"></param>
        public void UpdateModelTo(TemplateScd model)
        {
            // Swaps the reference without revalidating.
            this._templateScd = model;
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
            // Passing false records a blocking error that stays until a later call with true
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

                // True only when start and end differ and both match the template's stored times;
                // changing either time disables it until BindResult stores them.
                return (sthm != edhm) && (_templateScd.sthm == sthm) && (_templateScd.edhm == edhm);
            }
        }

        // サービス選択時
        private ScInputRiyData.SrvListData _srvListItem;
        public ScInputRiyData.SrvListData SrvListItem
        {
            get { return _srvListItem; }
            set
            {
                // There is no equality shortcut, so every assignment re-validates. The setter
                // raises no change notification of its own, but the MvHm assignment raises Error
                // and CanSubmit.
                _srvListItem = value;

                // Re-validates travel time and the time range against the newly selected service.
                MvHm = _mvHm;

                // 利用者サービスが見つからない場合には２名可能で処理
                RiyouService rs = PeldevexCache.GetRiyouService(_templateScd.riy, _srvListItem.Code);
                // A missing per-user service record leaves two-person staffing allowed.
                if (rs == null)
                {
                    EnNimei = true;
                    return;
                }
                else
                {
                    EnNimei = (rs.ninzu == 2);
                }
            }
        }

        private BindingList<ScInputRiyData.SrvListData> _srvList;
        public BindingList<ScInputRiyData.SrvListData> SrvList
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
        public void RefreshRiyouServices(string[] srvcds)
        {
            BindingList<ScInputRiyData.SrvListData> srvList2 = new BindingList<ScInputRiyData.SrvListData>();

            foreach (string cd in srvcds)
            {
                // In PSB mode, codes "09" and "KG" are left out.
                if (PeldevexUtil.IsPsbMode() && (cd == "09" || cd == "KG"))
                {
                    continue;
                }

                // Each remaining code is resolved through the cache; ShowItemId puts the code in
                // front of the name.
                Service s = PeldevexCache.GetService(cd);
                ScInputRiyData.SrvListData srv = new ScInputRiyData.SrvListData();
                srv.Code = s.code;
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
            ScInputRiyData.SrvListData srv2 = new ScInputRiyData.SrvListData();
            // OT is always appended, so the list is never empty and srvList2[0] is valid even for
            // an empty array.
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

            // The backing fields are assigned directly, so the SrvListItem setter's validation and
            // EnNimei update do not run; only the change notification fires.
            this._srvList = srvList2;

            // 一番最初のサービスに設定する
            this._srvListItem = srvList2[0];

            RaisePropertyChanged("SrvListItem");
        }

        // 開始時刻
        private string _stHm;
        public string StHm
        {
            get { return _stHm; }
            set
            {
                if (_stHm == value) return;
                _stHm = value;

                int hm;
                // Checks run in the same order as the event form: numeric, non-negative, minutes
                // at most 59, then at most 2359; e.g. "1275" fails on minutes.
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
                // Travel time is validated only for IsJudo services; otherwise its error is
                // dropped.
                if (IsJudo())
                {

                    int hm;
                    // Empty text passes, because the failed parse leaves hm at 0.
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

                // Re-run because travel time is part of the range rule.
                CheckTimeRange();

                RaisePropertyChanged("Error");
                RaisePropertyChanged("CanSubmit");
            }
        }

        private void CheckTimeRange()
        {
            // Unparsable text counts as 0. HHMM values become minutes, e.g. 0800 to 0930 gives 570
            // - 480 = 90. The first failing rule wins: end not after start, then duration above a
            // positive onemax, then, for IsJudo services, duration shorter than the travel time.
            int sthm, edhm, mvhm;
            int.TryParse(_stHm, out sthm);
            int.TryParse(_edHm, out edhm);
            int.TryParse(_mvHm, out mvhm);

            RiyouService rs;
            // Found with the selected code if there is one, otherwise with the template's code.
            if (_srvListItem != null)
            {
                // バインドしたサービスで検索
                rs = PeldevexCache.GetRiyouService(_templateScd.riy, _srvListItem.Code);
            }
            else
            {
                // 何らかの形でロードしたサービスで検索
                rs = PeldevexCache.GetRiyouService(_templateScd.riy, _templateScd.srv);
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
                _errors["TimeRange"] = "最大時間を超えています。";
            }
            else if (IsJudo() && edsthm < mvhm / 100 * 60 + mvhm % 100)
            {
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
            // True only in PSB mode with the selected code "06", "07" or "08"; with nothing
            // selected, the template's stored code is tested.
            return (PeldevexUtil.IsPsbMode() && (_srvListItem != null && (_srvListItem.Code == "06" || _srvListItem.Code == "07" || _srvListItem.Code == "08")
                || ((_srvListItem == null) && (_templateScd.srv == "06" || _templateScd.srv == "07" || _templateScd.srv == "08"))));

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
        private string _memo;
        public string Memo
        {
            get { return _memo; }
            // No notification or validation.
            set { _memo = value; }
        }

        private Dictionary<string, string> _errors = new Dictionary<string, string>();

        #region IDataErrorInfo members

        /// <summary>
        /// Reads the dictionary count directly.
        /// </summary>
        public bool HasErrors { get { return _errors.Count > 0; } }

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
                // TimeRange and RiyListError have no matching property and show only through
                // Error.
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
