/*
 * Drives the main window: it switches between the start-up, measurement and setting pages, each
 * backed by a page presenter, and runs the shutdown sequence. Page presenters raise events that
 * this class turns into page changes, window closing and enabling or disabling operations during
 * calibration. Before another page is shown the current one is deactivated, and the shared
 * PageInfo is passed to each page on activation. Closing is held back until the active page is
 * deactivated and the external device and projection mapping are released.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using FOCUSLE.Integration;
using FOCUSLE.Model;
using FOCUSLE.View;
using FOCUSLE.Util;
using System.Threading.Tasks;
using Projection.WrapperDirect.Direct;

namespace FOCUSLE.Presenter
{
   
    
    public class MainPresenter
    {
        /// <summary>
        /// Values serve both as the panel index for the view and as the index into the page
        /// presenter list, so that list must be ordered start-up, measure, setting.
        /// </summary>
        enum panelNo { 
            StartUp = 0,
            Measure = 1,
            Setting = 2
        };
        private readonly IMainView _view;
        private readonly ILogger _logger;
        private readonly IExtDevice _extDevice;
        private readonly IModelRepository<AppSettings> _appSettingRepo;
        private List<IPagePresenter> _pagePresenters;
        /// <summary>
        /// -1 means no page has been shown yet, so ShowPage skips deactivation on its first call.
        /// </summary>
        int _currentPageIndex = -1;

        public PageInfo _pageInfo;

        private readonly IProjectionMapping _projectionMapping;
        /// <summary>
        /// _isSafeToClose lets the final Close through once cleanup is done; _isClosing stops
        /// repeated close requests from starting cleanup twice while it runs.
        /// </summary>
        private bool _isSafeToClose;
        private bool _isClosing;

        public MainPresenter(IMainView view,
                            ILogger logger,
                            IExtDevice extDevice,
                            IModelRepository<AppSettings> appSettingsRepo,
                            List<IPagePresenter> pagePresenters,
                            IProjectionMapping projectionMapping)
        {
            _view = view;
            _view.OnLoaded += OnFormLoaded;
            _view.FormClosing += OnFormClosing;
            _pageInfo = new PageInfo();
            _extDevice = extDevice;
            _pagePresenters = pagePresenters;
            _projectionMapping = projectionMapping;
            _appSettingRepo = appSettingsRepo;
            _logger = logger;

            foreach (var pagePresenter in _pagePresenters)
            {
                pagePresenter.PanelChangeEvent += OnShowChangePanel;
                pagePresenter.ExitButtonClicked += OnExitButtonClicked;
                pagePresenter.ForcedTermination += OnForcedTermination;
                pagePresenter.UserCancelRequested += OnUserCancelRequested;
                pagePresenter.SettingCalibStart += OnStartCalib;
                pagePresenter.SettingCalibCompleted += OnFinishCalib;
            }
        }

        void OnFormLoaded(Object sender, EventArgs e)
        {
            _logger.Debug("MainPresenter.OnFormLoaded, ShowPage()");
            ShowPage((int)panelNo.StartUp);
        }

        async void OnFormClosing(Object sender, FormClosingEventArgs e)
        {
            if (!_isSafeToClose)
            {
                // The first close request is cancelled so the asynchronous cleanup can run; the
                // Close call at the end raises this handler again, which then passes because
                // _isSafeToClose is true.
                e.Cancel = true;
                if (_isClosing)
                    return;
                _isClosing = true;
                await _pagePresenters[_currentPageIndex].DeactivateAsync();
                await TerminateAsync();
                _isSafeToClose = true;
                _view.Close();
            }
        }
        public void InitializeView()
        {
            _view.TitleText = AppCommon.AppName + " " + AppCommon.AppVersion;
        }

        public void Run()
        {

            _view.Show();

        }

        /// <summary>
        /// async void and not awaited by callers, so code after a ShowPage call runs as soon as the
        /// first await yields, possibly before the new page is activated.
        /// </summary>
        async void ShowPage(int index)
        {
            if (_currentPageIndex >= 0)
            {
                await _pagePresenters[_currentPageIndex].DeactivateAsync();
            }
            _currentPageIndex = index;
            _view.ShowPanel(index);
            await _pagePresenters[_currentPageIndex].ActivateAsync(_pageInfo);
        }

        void OnShowChangePanel(Object s, PanelChangeEventArgs ea)
        {
            switch (ea.ChangeTrigger)
            {
                case PanelChangeEventArgs.Trigger.StartUpCompleted:
                    {
                        {
                            _logger.Info(string.Format("Presenter.MainPresenter.OnSetting,Show {0}", panelNo.Measure));
                            ShowPage((int)panelNo.Measure);
                            // Settings are read here to put the activation code into the window
                            // title; a failed load throws instead of showing a partial title.
                            var appSetting = new AppSettings();
                            if (!_appSettingRepo.Load(ref appSetting))
                            {
                                throw new ApplicationException("cannot load settings");
                            }
                            _view.TitleText = AppCommon.AppName + " " + AppCommon.AppVersion + " /ActivationCode: " + appSetting.ActivationCode;
                        }
                       break;
                    }
                case PanelChangeEventArgs.Trigger.PushMeasureButton:
                    {
                        _logger.Info(string.Format("Presenter.MainPresenter.OnSetting,Show {0}", panelNo.Measure));
                        ShowPage((int)panelNo.Measure);
                        break;
                    }

                case PanelChangeEventArgs.Trigger.PushSettingButton:
                    {
                        _logger.Info(string.Format("Presenter.MainPresenter.OnSetting,Show {0}", panelNo.Setting));
                        ShowPage((int)panelNo.Setting);
                        break;
                    }

                // A stance change sends the user back to the start-up page rather than refreshing
                // the current one.
                case PanelChangeEventArgs.Trigger.StanceChanged:
                    {
                        _logger.Info(string.Format("Presenter.MainPresenter.OnSetting,Show {0}", panelNo.StartUp));
                        ShowPage((int)panelNo.StartUp);
                        break;
                    }
            }
        }

        async Task TerminateAsync()
        {
            _view.ShowProgress(LanguageManager.Instance.GetString("PROCESS_CLOSING") + "...");
            try
            {
                _logger.Debug("OnViewClosing,OnViewClosing1");
                // Device disposal and projection teardown run on a pool thread so the UI thread
                // can keep showing progress; the finally block hides progress even if either call
                // throws.
                await Task.Run(() =>
                {
                    _extDevice.Dispose();
                    _projectionMapping.Destroy();
                });
            }
            finally
            {
                _logger.Info("Main,Treminated");
                _view.HideProgress();
            }
        }

        /// <summary>
        /// Goes through OnFormClosing, so the exit button gets the same cleanup as closing the
        /// window.
        /// </summary>
        void OnExitButtonClicked(Object sender, EventArgs args)
        {
            _view.Close();
        }

        void OnUserCancelRequested(Object sender, EventArgs args)
        {
            _view.CloseOnCancel();
        }
        void OnForcedTermination(Object sender, EventArgs args)
        {
            _view.ForcedTermination();
        }

        /// <summary>
        /// Operations stay disabled from calibration start until a page reports completion.
        /// </summary>
        void OnStartCalib(Object sender, EventArgs args)
        {
            _view.OperationEnable(false);
        }

        void OnFinishCalib(Object sender, EventArgs args)
        {
            _view.OperationEnable(true);
        }
    }
}
