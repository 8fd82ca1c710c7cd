/*
 * View model for a form that edits a RiyouEvent through a choice among Riyou entries, start and
 * end hhmm times as text, and a memo. Setters validate input into _errors, keyed by property name
 * or "TimeRange", and raise PropertyChanged for Error and CanSubmit so the view can show messages
 * and enable submitting. The intended order is to build it with the choice list, attach the event
 * with UpdateModelTo, then call BindResult. BindResult writes the values into the event and
 * reports whether it now differs from the snapshot taken when it was attached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using SynoTec.Model.Care;
using SynoTec.Model.Schedule;
using SynoTec.Model.User;
using SynoTec.Util;

namespace SynoTec.View
{
    public class SpScdRegData : INotifyPropertyChanged, IDataErrorInfo
    {
        private SynoTec.Model.Schedule.RiyouEvent riyouEvent;
        private SynoTec.Model.Schedule.RiyouEvent original;
        private int? _spScdTypValue;
        private List<SpScdTypData> _spScdTyp;
        private string _stHm;
        private string _edHm;
        private string _memo1;

        /// <summary>
        /// Holds messages keyed by "SpScdTypValue", "StHm", "EdHm" or "TimeRange", and an empty
        /// dictionary means the form can be submitted.
        /// </summary>
        private Dictionary<string, string> _errors = new Dictionary<string, string>();

        public class SpScdTypData
        {
            public int Id { get; set; }
            public string Name { get; set; }
        }

        public SpScdRegData(Riyou[] others)
        {
            var first = false;
            _spScdTyp = new List<SpScdTypData>(others.Length);
            foreach (var o in others)
            {
                // The first entry becomes the initial choice, set on the field so that no
                // validation runs.
                if (!first)
                {
                    first = true;
                    _spScdTypValue = o.id;
                }
                string name;
                // With ShowItemId on, names are shown as "seqcd name1".
                if (PeldevexUtil.peldevex_config2.ShowItemId)
                {
                    name = string.Format("{0} {1}", o.seqcd, o.name1);
                }
                else
                {
                    name = o.name1;
                }
                _spScdTyp.Add(new SpScdTypData() { Id = o.id, Name = name });
            }
            // The field is set to -1 first because the setter returns early when the value is
            // unchanged; going from -1 to null lets it record the "not selected" error for an
            // empty list.
            if (!first)
            {
                _spScdTypValue = -1;
                this.SpScdTypValue = null;
            }
        }

        /// <summary>
        /// Must follow UpdateModelTo and should run only while CanSubmit is true, because a null
        /// choice makes Value throw; unparsable times are written as 0.
        /// </summary>
        public bool BindResult()
        {
            int sthm, edhm;
            int.TryParse(_stHm, out sthm);
            int.TryParse(_edHm, out edhm);

            if (riyouEvent.riy != this._spScdTypValue.Value)
                riyouEvent.riy = this._spScdTypValue.Value;
            riyouEvent.sthm = sthm;
            riyouEvent.edhm = edhm;
            if (_memo1 != null)
                riyouEvent.memo1 = _memo1;
            // The result depends on RiyouEvent.Equals against the deep copy made in UpdateModelTo.
            return !original.Equals(riyouEvent);
        }

        public void UpdateModelTo(RiyouEvent model, bool cp = false)
        {
            this.riyouEvent = model;
            // The deep copy is the baseline that BindResult compares against, while the model
            // itself is edited in place.
            this.original = model.DeepClone();
            if (cp)
            {
                // Times are padded to four digits, so 930 becomes "0930". Writing the fields
                // directly skips the StHm and EdHm checks and raises no change events for them.
                this._stHm = riyouEvent.sthm.ToString().PadLeft(4, '0');
                this._edHm = riyouEvent.edhm.ToString().PadLeft(4, '0');
                this._memo1 = riyouEvent.memo1;
                CheckTimeRange();
                // Goes through the setter so that the selection error is cleared and the view is
                // notified.
                this.SpScdTypValue = riyouEvent.riy;
            }
            else
            {
                // Keeps the form's current values and only recomputes the range error.
                CheckTimeRange();
            }
        }

        public bool CanSubmit
        {
            get { return !HasErrors; }
        }

        public int? SpScdTypValue
        {
            get { return _spScdTypValue; }
            set
            {
                if (_spScdTypValue == value)
                    return;
                _spScdTypValue = value;
                if (!value.HasValue)
                    _errors["SpScdTypValue"] = "選択されていません。";
                else
                    _errors.Remove("SpScdTypValue");
                // Only Error and CanSubmit are announced, not SpScdTypValue itself.
                RaisePropertyChanged("Error");
                RaisePropertyChanged("CanSubmit");
            }
        }

        public List<SpScdTypData> SpScdTyp
        {
            get { return _spScdTyp; }
            set
            {
                if (_spScdTyp == value)
                    return;
                _spScdTyp = value;
            }
        }

        public string StHm
        {
            get { return _stHm; }
            set
            {
                if (_stHm == value)
                    return;
                _stHm = value;
                int val;
                // Checks run in order and the first failure wins: not a number, negative, minutes
                // above 59, then above 2359. For example, "0975" fails on minutes.
                if (!int.TryParse(value, out val))
                    _errors["StHm"] = string.Format("{0} は数値に変換できません。", value);
                else if (val < 0)
                    _errors["StHm"] = "正の数である必要があります。";
                else if (val % 100 > 59)
                    _errors["StHm"] = "分の値が範囲を超えています。";
                else if (val > 2359)
                    _errors["StHm"] = "値が範囲を超えています。";
                else
                    _errors.Remove("StHm");
                CheckTimeRange();
                RaisePropertyChanged("Error");
                RaisePropertyChanged("CanSubmit");
            }
        }
        public string EdHm
        {
            get { return _edHm; }
            set
            {
                if (_edHm == value)
                    return;
                _edHm = value;
                int val;
                // Same checks as StHm except that there is no 2359 limit.
                if (!int.TryParse(value, out val))
                    _errors["EdHm"] = string.Format("{0} は数値に変換できません。", value);
                else if (val < 0)
                    _errors["EdHm"] = "正の数である必要があります。";
                else if (val % 100 > 59)
                    _errors["EdHm"] = "分の値が範囲を超えています。";
                else
                    _errors.Remove("EdHm");
                CheckTimeRange();
                RaisePropertyChanged("Error");
                RaisePropertyChanged("CanSubmit");
            }
        }

        private void CheckTimeRange()
        {
            int sthm, edhm;
            int.TryParse(this._stHm, out sthm);
            int.TryParse(this._edHm, out edhm);
            // Unparsable text counts as 0, and equal times are rejected too. For example, "0900"
            // and "0830" give 900 >= 830 and set the error.
            if (sthm >= edhm)
            {
                _errors["TimeRange"] = "時間の入力が正しくありません。";
            }
            else
            {
                _errors.Remove("TimeRange");
            }
        }

        public string Memo1
        {
            get { return _memo1; }
            // No validation or change notification happens here.
            set { _memo1 = value; }
        }

        #region IDataErrorInfo メンバ

        public bool HasErrors
        {
            get { return _errors.Count != 0; }
        }

        public string Error
        {
            get
            {
                // Returns every message as one "key : message" line each, or null when there are
                // none.
                return _errors.Count == 0 ? null :
                    string.Join(Environment.NewLine, _errors.Select(kvp => string.Format("{0} : {1}", kvp.Key, kvp.Value)).ToArray());
            }
        }

        public string this[string columnName]
        {
            get
            {
                string error = null;
                // Returns the message for a single property or null; "TimeRange" appears only
                // through Error or when that key is asked for directly.
                return _errors.TryGetValue(columnName, out error) ? error : null;
            }
        }

        #endregion

        protected void RaisePropertyChanged(string propertyName)
        {
            // The handler is copied to a local before the null check, so the check and the call
            // use the same delegate.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #region INotifyPropertyChanged メンバ

        public event PropertyChangedEventHandler PropertyChanged;

        #endregion
    }
}
