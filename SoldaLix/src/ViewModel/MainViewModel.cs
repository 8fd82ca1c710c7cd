/*
 * Provides the main window's commands and its topmost setting. Exit shuts the application down,
 * Version shows a message box with the product label, and IsTopMost notifies the view only when
 * its value actually changes.
 */
using System;
using SoldaLix.Common;
using System.Windows.Input;
using System.Windows;

namespace SoldaLix.ViewModel
{
    class MainViewModel : ViewModelBase
    {
        #region フィールド

        private readonly DelegateCommand _exitCommand;
        private readonly DelegateCommand _versionCommand;
        private bool _isTopMost;

        #endregion

        #region 初期化

        public MainViewModel()
        {
            _exitCommand = new DelegateCommand(Exit);
            _versionCommand = new DelegateCommand(Version);
        }

        #endregion

        #region プロパティ

        public ICommand ExitCommand
        {
            get
            {
                return _exitCommand;
            }
        }

        public ICommand VersionCommand
        {
            get
            {
                return _versionCommand;
            }
        }

        #region 実行

        private void Exit()
        {
            Application.Current.Shutdown();
        }

        private void Version()
        {
            MessageBox.Show("かいすけExcel連携出力 2014/04/15", "かいすけ出力");
        }

        #endregion

        #endregion


        public bool IsTopMost
        {
            get
            {
                return _isTopMost;
            }
            set
            {
                // Setting the same value again raises no change notification.
                if (_isTopMost == value)
                    return;
                _isTopMost = value;
                RaisePropertyChanged("IsTopMost");
            }
        }
    }
}
