/*
 * Edits a support item's in and out times through data binding, along with a flag. Times are
 * stored as HHMM integers, with -1 meaning unset. The constructor copies the item's values into
 * strings. The InHm and OutHm setters validate each change and then run CheckTimeRange, putting
 * every message into one dictionary that Error, the indexer, HasErrors and CanSubmit read.
 * BindResult writes the entered values back into the same AttendHelper reference held since
 * construction.
 */
using SynoTec.Model.Schedule;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SynoTec.View
{
    /// <summary>
    /// 入力画面のバインドデータ
    /// 
    /// インスタンス生成時には初期データを用意
    /// カレンダーのグリッドダブルクリック時
    /// 予定リストのセルダブルクリック時
    /// 無条件にインスタンスを生成する
    /// </summary>
    public class ScInputHlpData : INotifyPropertyChanged, IDataErrorInfo
    {
        /// <summary>
        /// 対象の支援項目（参照を持っておいて、バインド時に値を更新する）
        /// </summary>
        private AttendHelper attendHelper;

        private string _inHm;

        private string _outHm;

        public ScInputHlpData(AttendHelper attendHelper)
        {
            this.attendHelper = attendHelper;

            // A seiq of 1 maps to true; any other value maps to false.
            Seiq = attendHelper.seiq == 1;
            if (attendHelper.inhm != -1)
            {
                // Pads to four digits, so a stored 930 shows as "0930"; -1 leaves the field null.
                // No validation runs here, so the form starts with no errors.
                _inHm = attendHelper.inhm.ToString().PadLeft(4, '0');
            }

            if (attendHelper.outhm != -1)
            {
                _outHm = attendHelper.outhm.ToString().PadLeft(4, '0');
            }
        }

        /// <summary>
        /// バインドした値を結果にバインドする
        /// </summary>
        public void BindResult()
        {
            int inhm, outhm;
            // The non-short-circuit | runs both TryParse calls so both out values get assigned. If
            // either text fails to parse, both times are written as -1; this includes both fields
            // empty, which CheckTimeRange accepts.
            if (!int.TryParse(_inHm, out inhm) | !int.TryParse(_outHm, out outhm))
            {
                inhm = -1;
                outhm = -1;
            }
            else if (HasErrors)
            {
                inhm = -1;
                outhm = -1;
            }
            attendHelper.inhm = inhm;
            attendHelper.outhm = outhm;
            attendHelper.seiq = (Byte)(this.Seiq ? 1 : 0);
        }

        public bool CanSubmit { get { return !HasErrors; } }

        public bool Seiq { get; set; }

        public string InHm 
        {
            get { return _inHm; }
            set
            {
                // Unchanged text returns early, with no validation and no notifications.
                if (_inHm == value) return;

                _inHm = value;

                int hm;
                if (!int.TryParse(value, out hm))
                {
                    // Each check sets or removes only the "InHm" key; e.g. "0975" parses to 975,
                    // and 75 > 59 fails the minute check. No upper bound on the hour is checked.
                    _errors["InHm"] = string.Format("{0} は数値に変換できません。", value);
                }
                else if (hm < 0)
                {
                    _errors["InHm"] = "正の数である必要があります。";
                }
                else if (hm % 100 > 59)
                {
                    _errors["InHm"] = "分の値が範囲を超えています。";
                }
                else
                {
                    _errors.Remove("InHm");
                }

                // Runs after the field check because it may clear every key, including the one
                // just set.
                CheckTimeRange();

                RaisePropertyChanged("Error");
                RaisePropertyChanged("CanSubmit");
            }
        }

        public string OutHm
        {
            get { return _outHm; }
            set
            {
                if (_outHm == value) return;

                _outHm = value;

                int hm;
                if (!int.TryParse(value, out hm))
                {
                    _errors["OutHm"] = string.Format("{0} は数値に変換できません。", value);
                }
                else if (hm < 0)
                {
                    _errors["OutHm"] = "正の数である必要があります。";
                }
                else if (hm % 100 > 59)
                {
                    _errors["OutHm"] = "分の値が範囲を超えています。";
                }
                else
                {
                    _errors.Remove("OutHm");
                }

                CheckTimeRange();

                RaisePropertyChanged("Error");
                RaisePropertyChanged("CanSubmit");
            }
        }
        
        private void CheckTimeRange()
        {
            // Both fields empty means no time was entered: every error is dropped, including the
            // parse errors just recorded for the empty text.
            if(string.IsNullOrEmpty(_inHm) && string.IsNullOrEmpty(_outHm))
            {
                _errors.Clear();
                return;
            }

            int inhm, outhm;
            // A failed parse leaves 0, so with in "0900" and out empty, 900 >= 0 records a
            // TimeRange error.
            int.TryParse(_inHm, out inhm);
            int.TryParse(_outHm, out outhm);

            // Raw HHMM values are compared: "0900" to "1730" passes, while equal times fail.
            if (inhm >= outhm)
            {
                _errors["TimeRange"] = "時間の入力が正しくありません。";
            }
            else
            {
                _errors.Remove("TimeRange");
            }
        }

        private Dictionary<string, string> _errors = new Dictionary<string, string>();

        #region IDataErrorInfo members

        /// <summary>
        /// Error is non-null only when the dictionary has entries, so this follows the dictionary
        /// count.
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
                // Keys match property names for per-field messages; TimeRange has no matching
                // property, so it shows only through Error.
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
