/*
 * Checks an activation code typed into a dialog and stores it in AppSettings. OK runs
 * Authenticate; on success the settings are loaded, given the code and saved, and the dialog
 * closes with true only when the save succeeds. A failed check shows the message the authenticator
 * left in AuthResult, while Cancel closes with false.
 */
using System;

using FOCUSLE.Util;
using FOCUSLE.View;
using FOCUSLE.Model;


namespace FOCUSLE.Presenter
{
	public class ActivationPresenter
	{
		private readonly IActivationView _view;
		private readonly ILogger _logger;
        protected readonly IModelRepository<AppSettings> _appSettingsRepository;

        private readonly IAuthenticator _authenticator;
       /// <summary>
       /// Replaced on every Authenticate call and filled in by the authenticator; public so callers
       /// can read the outcome, including ErrorMessage after a failure.
       /// </summary>
       public AuthenticateResult AuthResult;

        public ActivationPresenter(IActivationView  view,
								ILogger logger,
								IModelRepository<AppSettings> app_setting_repository,
                                IAuthenticator authenticator)
		{
				_view = view;
				_logger = logger;
				_appSettingsRepository = app_setting_repository;
                _authenticator = authenticator;
           
            _view.OkButtonClicked += OnOkButtonClicked;
                _view.CancelButtonClicked += OnCancelButtonClicked;
                _view.ActivationCode = "";
            }

         //キャンセルが押された時。何もしないで閉じるだけ。
        private void OnCancelButtonClicked(object sender, System.EventArgs e)
            {
                _view.CloseWithResult(false);
            }

        private void OnOkButtonClicked(object sender, EventArgs e)
        {
           if (Authenticate(_view.ActivationCode))
            {


                AppSettings setting = new AppSettings();
                // If loading returns false, no message is shown and the dialog is not closed, so
                // the user stays on the form.
                if (_appSettingsRepository.Load(ref setting))
                {
                    setting.ActivationCode = _view.ActivationCode;


                    if (_appSettingsRepository.Save(setting))
                    {
                        _view.CloseWithResult(true);
                    }
                    else
                    {
                        _view.ShowError(LanguageManager.Instance.GetString("ACTIVEERROR_SAVEFAILED"));
                    }
                }
            }
            else
            {
                _view.ShowError(AuthResult.ErrorMessage);
            }
        }
        public bool Authenticate(string activation_code)
        {
            AuthResult = new AuthenticateResult();

            // Success needs both the authenticator to return true for this code and application
            // version and the filled result to report CanUsePocus as true.
            if (_authenticator.Authenticate(activation_code,AppCommon.AppVersion,AuthResult))
            {
                if(AuthResult.CanUsePocus())
                {

                    return true;

                }
            }
            
            return false;

        }
    }

}
