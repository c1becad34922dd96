/*
 * Drives the calibration wizard by stepping through the page presenters in order and handing each
 * one the CalibrationPageData for the stance its page belongs to. Both stance entries share one
 * CalibrationInfo loaded at start, but each has its own Configuration, and the second stance is
 * always the opposite of the first. Next asks the current page whether it is done before moving
 * on. Finish does the same, then copies the configured stances into the info and saves it. Every
 * page change deactivates the previous page before activating the next, so Activate and Deactivate
 * stay paired.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using CalibrationLE.Presenters.Pages;
using CalibrationLE.View;
using CalibrationLE.Views.Pages;
using CertificationWrapper.Parameter;
using FOCUSLE.Integration;
using FOCUSLE.Model;
using FOCUSLE.Util;

namespace CalibrationLE.Presenter
{
    /// <summary>
    /// ページを順に表示し、完了でキャリブレーションファイルを保存する。
    /// 前半のページは起動時の打席、後半(2つ目のディスプレイ選択から)はもう一方の打席のキャリブレーション。
    /// 前半の最後で完了すると一方の打席だけ、後半の最後で完了すると両方の打席を保存する
    /// </summary>
    public class CalibrationWizardPresenter
    {
        private readonly ICalibrationView _view;
        private readonly List<UserControl> _pageViews;
        private readonly List<IPagePresenter> _pagePresenters;
        private readonly IProjectionMapping _projectionMapping;
        private readonly IExtDevice _extDevice;
        private readonly AppSettings _settings;
        private readonly IModelRepository<CalibrationInfo> _calibInfoRepo;
        private readonly ILogger _logger;
        private readonly bool _dev;
        // 後半の最初のページ
        private readonly int _secondStanceStart;
        private readonly CalibrationPageData[] _stanceData = new CalibrationPageData[2];
        private int _currentPage = -1;

        public CalibrationWizardPresenter(ICalibrationView view, List<UserControl> pageViews, List<IPagePresenter> pagePresenters,
            IProjectionMapping projectionMapping, IExtDevice extDevice, AppSettings settings,
            IModelRepository<CalibrationInfo> calibInfoRepo, ILogger logger, bool dev)
        {
            _view = view;
            _pageViews = pageViews;
            _pagePresenters = pagePresenters;
            _projectionMapping = projectionMapping;
            _extDevice = extDevice;
            _settings = settings;
            _calibInfoRepo = calibInfoRepo;
            _logger = logger;
            _dev = dev;
            // The second half starts at the last display selection page: with such pages at 0 and
            // 5 it starts at 5. If the last one is at 0, or there is none (FindLastIndex gives
            // -1), the value becomes Count and every page belongs to the first stance.
            int last = _pagePresenters.FindLastIndex(p => p is DisplaySelectionPresenter);
            _secondStanceStart = last > 0 ? last : _pagePresenters.Count;

            _view.Load += OnLoad;
            _view.FormClosing += OnFormClosing;
            // ShowPage disables Back on page 0, so the index never goes below zero here.
            _view.BackClicked += (s, e) => ShowPage(_currentPage - 1);
            _view.NextClicked += OnNextClicked;
            _view.FinishClicked += OnFinishClicked;
            _view.CancelClicked += (s, e) => _view.Close();
        }

        private void OnLoad(object sender, EventArgs e)
        {
            // 保存済みの情報(もう一方の打席の設定)は残す
            CalibrationInfo info = null;
            if (!_calibInfoRepo.Load(ref info))
            {
                info = new CalibrationInfo();
            }
            // Both entries point at the same info, so fields any page sets on Info are saved once.
            // Only Config and RightStance differ per stance.
            _stanceData[0] = new CalibrationPageData { Info = info, RightStance = _settings.RightStance };
            _stanceData[1] = new CalibrationPageData { Info = info };

            var cert = new Information
            {
                ActivationCode = _settings.ActivationCode,
                SoftwareName = AppCommon.AppName,
                SoftwareVersion = AppCommon.AppVersion
            };
            if (_dev)
            {
                cert.RestApiURL = "https://auth-api.example/dev/software_authentication";
            }
            _extDevice.Initialize(cert);
            _view.SetTextToDisplay();
            ShowPage(0);
        }

        private void ShowPage(int index)
        {
            if (_currentPage >= 0)
            {
                _pagePresenters[_currentPage].Deactivate();
            }
            _currentPage = index;
            // Recomputed on every page change so that a stance switched on the first display page
            // carries over to the second half.
            _stanceData[1].RightStance = !_stanceData[0].RightStance;
            var data = _stanceData[index < _secondStanceStart ? 0 : 1];

            _view.TitleText = $"{AppCommon.AppName} {AppCommon.AppVersion} - " +
                LanguageManager.Instance.GetString(data.RightStance ? "RIGHT_HANDED" : "LEFT_HANDED");
            // Finish is offered only on the last page of each half. With no second half, both
            // conditions point at the last page.
            _view.SetButtonsEnabled(index > 0, index == _secondStanceStart - 1 || index == _pagePresenters.Count - 1);
            ((IWizardPageView)_pageViews[index]).SetTextToDisplay();
            _view.ShowPage(index);
            _pagePresenters[index].Activate(data);
        }

        private void OnNextClicked(object sender, EventArgs e)
        {
            // 最後のページでは、次へはページ内(四隅)を進めるだけ
            if (_pagePresenters[_currentPage].Next() && _currentPage < _pagePresenters.Count - 1)
            {
                ShowPage(_currentPage + 1);
            }
        }

        private void OnFinishClicked(object sender, EventArgs e)
        {
            // On the measuring page Next records one corner and returns true only after the
            // fourth, so Finish also steps through the corners until then.
            if (!_pagePresenters[_currentPage].Next())
            {
                return;
            }
            var info = _stanceData[0].Info;
            Save(info, _stanceData[0]);
            // Both stances are written only when finishing in the second half. Finishing at the
            // end of the first half leaves the other stance's config as it was loaded.
            if (_currentPage >= _secondStanceStart)
            {
                Save(info, _stanceData[1]);
            }
            // A failed save keeps the wizard open on the current page so the user can try again.
            if (!_calibInfoRepo.Save(info))
            {
                ((IWizardPageView)_pageViews[_currentPage]).ShowError(LanguageManager.Instance.GetString("CALIB_SAVE_FAILED"));
                return;
            }
            _logger.Info("Calibration saved");
            _view.Close();
        }

        private static void Save(CalibrationInfo info, CalibrationPageData data)
        {
            if (data.RightStance)
            {
                info.RightConfig = data.Config;
            }
            else
            {
                info.LeftConfig = data.Config;
            }
        }

        private void OnFormClosing(object sender, FormClosingEventArgs e)
        {
            // The current page is deactivated before the device and projection it may still use
            // are released.
            _pagePresenters[_currentPage].Deactivate();
            _extDevice.Disconnect();
            _projectionMapping.Destroy();
        }
    }
}
