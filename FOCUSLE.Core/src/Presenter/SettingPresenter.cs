/*
 * Runs the settings page. The constructor wires the view's five buttons to handlers. ActivateAsync
 * fills in the page texts, keeps the customer page link from PageInfo and disables that button
 * unless the link is an https URL. The handlers open the language and visible-measurement dialogs,
 * start calibration through the shared MainPagesUtility (with start and completion events around
 * it), ask for a switch to the measurement panel, or open the stored link. ActivateAsync has to
 * run before the customer button can work, because it is what stores the URL.
 */
using System;
using FOCUSLE.Core.Presenter.ChildViews;
using FOCUSLE.Core.View.ChildViews;
using FOCUSLE.Core.View.MainPages;
using FOCUSLE.Util;
using FOCUSLE.Model;
using FOCUSLE.View;
using System.Threading.Tasks;
using System.Diagnostics;

namespace FOCUSLE.Presenter
{

    public class SettingPresenter : IPagePresenter
    {
       
        /// <summary>
        /// Passed on to the language and visible-measurement presenters this class creates, so
        /// settings changed in those dialogs go through the same repository.
        /// </summary>
        private IModelRepository<AppSettings> _appSettingsRepository;
        private readonly ISettingView _view;
        private readonly IConfigureVisibleMeasurementsView _configureVisibleMeasurementsView;
        private readonly ILogger _logger;
        private readonly MainPagesUtility _mainPagesUtility;
        /// <summary>
        /// Replaced with a new presenter on every data-tiles click, while the view it drives is
        /// created once and reused.
        /// </summary>
        private ConfigureVisibleMeasurementsPresenter _configureVisibleMeasurementsPresenter;

        private readonly IChildViewFactory _childViewFactory;

        /// <summary>
        /// Null until ActivateAsync runs; read by the customer page button handler.
        /// </summary>
        private string _customerPageUrl;

        public event EventHandler<PanelChangeEventArgs> PanelChangeEvent;
        public event EventHandler ExitButtonClicked;
        public event EventHandler UserCancelRequested;
        public event EventHandler ForcedTermination;
        public event EventHandler SettingCalibStart;
        public event EventHandler SettingCalibCompleted;


        public SettingPresenter(ISettingView view, ILogger logger, IModelRepository<AppSettings> appSettingsRepository, IConfigureVisibleMeasurementsView configureVisibleMeasurementsView, IChildViewFactory childViewFactory, MainPagesUtility mainPagesUtility)
        {
            _appSettingsRepository = appSettingsRepository;
            _view = view;
            _configureVisibleMeasurementsView = configureVisibleMeasurementsView;
            _logger = logger;
            _childViewFactory = childViewFactory;
            _mainPagesUtility = mainPagesUtility;

            // Subscribed once per presenter instance, and nothing in this class removes these
            // handlers.
            _view.ChangeLanguageButtonClicked += OnChangeLanguageButtonClicked;
            _view.CalibrationButtonClicked += OnCalibrationButtonClicked;
            _view.DataTilesButtonClicked += OnItemSettingButtonClicked;
            _view.MeasureButtonClicked += OnMeasureButtonClicked;
            _view.CustomerPageButtonClicked += OnCustomerPageButtonClicked;
        }

        public Task ActivateAsync(PageInfo pi)
        {
            // Set texts to labels and buttons
  
            _view.SetTextToDisplay();
            _view.SetButtonExplanation();

            // Get customer page URL
            _customerPageUrl = pi.GetCustomerPageLink();
            if(string.IsNullOrWhiteSpace(_customerPageUrl) || !_customerPageUrl.StartsWith("https://"))
            {
                _view.DisableCustomerButton();
            }

            return Task.CompletedTask;
        }
        public Task DeactivateAsync()
        {
            return Task.CompletedTask;
        }

        public void OnChangeLanguageButtonClicked(object sender, EventArgs e)
        {
            // The presenter is built before the modal dialog opens so it is in place while the
            // dialog runs; the texts are reapplied after it closes so the page reflects any
            // language change.
            ILanguageSelectionView view = _childViewFactory.createLanguageSelectionView(_view);
            var presenter = new LanguageSelectionPresenter(view, _logger, _appSettingsRepository);
            view.ShowDialogReturnOK();
            _view.SetTextToDisplay();
            _view.SetButtonExplanation();
        }
        public void OnCalibrationButtonClicked(object sender, EventArgs e)
        {
            SettingCalibStart(this,EventArgs.Empty);
            // Subscribes before starting calibration so the completion is caught; the handler
            // removes itself, so repeated clicks do not pile up handlers.
            _mainPagesUtility.CalibrationCompleted += this._SettingCalibrationCompleted;
            _mainPagesUtility.StartCalibration();
        }

        private void _SettingCalibrationCompleted(object sender, EventArgs e)
        {
            SettingCalibCompleted(this,EventArgs.Empty);
            // One-shot subscription: removed on the first completion so a later calibration
            // started elsewhere does not raise this page's event.
            _mainPagesUtility.CalibrationCompleted -= this._SettingCalibrationCompleted;
        }

        public void OnItemSettingButtonClicked(object sender, EventArgs e)
        {
          
            _configureVisibleMeasurementsPresenter = new ConfigureVisibleMeasurementsPresenter(_configureVisibleMeasurementsView, _appSettingsRepository);
            _configureVisibleMeasurementsView.ShowDialog();
        }

        public void OnMeasureButtonClicked(object sender, EventArgs e)
        {
             // The subscriber performs the panel switch; with no subscriber the click does
             // nothing.
             PanelChangeEvent?.Invoke(this, new PanelChangeEventArgs(PanelChangeEventArgs.Trigger.PushMeasureButton));

        }

        /// <summary>
        /// Receives only a URL that passed the https check in ActivateAsync, since the button is
        /// otherwise disabled.
        /// </summary>
        public void OnCustomerPageButtonClicked(object sender, EventArgs e)
        {
            // Open web browser
            Process.Start(_customerPageUrl);
        }
    }
}
