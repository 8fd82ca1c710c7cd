/*
 * Base class for view models that raises property-change notifications and reports validation
 * errors from a name-to-message dictionary that subclasses fill.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SoldaLix.Common
{
    /// <summary>
    /// INotifyPropertyChanged と IDataErrorInfo の実装
    /// ViewModel のベースクラス
    /// </summary>
    class ViewModelBase : INotifyPropertyChanged, IDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName)
        {
            // Copying the delegate first stops a handler removed on another thread, between the
            // null check and the call, from causing a null dereference.
            PropertyChangedEventHandler handler = this.PropertyChanged;

            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Keyed by property name; an entry marks that property invalid, and removing the entry
        /// clears the error.
        /// </summary>
        protected Dictionary<string, string> errors = new Dictionary<string, string>();

        /// <summary>
        /// プロパティが不正値かどうかを取得する
        /// </summary>
        public bool HasErrors
        {
            get { return errors.Count != 0 || Error != null; }
        }

        /// <summary>
        /// すべてのエラーメッセージを取得するプロパティ。ここでは各行を「列名：エラーメッセージ」の形で取得する。
        /// </summary>
        public string Error
        {
            get
            {
                // Returns null when there are no entries so that no error is reported; otherwise
                // each entry becomes a line such as "Name : message".
                return errors.Count == 0
                           ? null
                           : String.Join(Environment.NewLine, errors.Select(kvp => String.Format("{0} : {1}", kvp.Key, kvp.Value)).ToArray());
            }
        }

        /// <summary>
        /// 指定したプロパティ名のエラーを取得する
        /// </summary>
        /// <param name="columnName">プロパティ名</param>
        /// <returns>エラーメッセージ</returns>
        public string this[string columnName]
        {
            get
            {
                string error;
                return errors.TryGetValue(columnName, out error) ? error : null;
            }
        }
    }
}
