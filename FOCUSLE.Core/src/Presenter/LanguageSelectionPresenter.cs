/*
 * Chooses the display language. On load the view gets all language display strings and preselects
 * the saved language, falling back to English when settings can't be loaded, and the choice is
 * applied to LanguageManager at once. On OK the selected display string is converted back to the
 * enum, applied globally and saved, throwing if the save fails.
 */
using System;

using FOCUSLE.View;
using FOCUSLE.Model;
using FOCUSLE.Util;
using System.Windows.Forms;

namespace FOCUSLE.Presenter
{
	public class LanguageSelectionPresenter
	{
        private readonly ILanguageSelectionView _view;

        private readonly ILogger _logger;
        protected readonly IModelRepository<AppSettings> _appSettingRepository;

        public LanguageSelectionPresenter(	ILanguageSelectionView  view,
									ILogger logger,
									IModelRepository<AppSettings> app_setting_repository)
		{
				_view = view;
				_logger = logger;
				_appSettingRepository = app_setting_repository;

                _view.FormLoaded += OnFormLoaded;
                _view.OkButtonClicked += OnOkButtonClicked;
            }

		private void OnFormLoaded(object s, EventArgs ea)
		{
			_view.SetLanguages(LanguageManager.Instance.GetLanguageDispStrings());
			DispLanguageEnum dispLang;
			AppSettings settings = null;
			if( _appSettingRepository.Load(ref settings))
			{
				dispLang = settings.DispLanguage;
			}
			else
			{
				dispLang = DispLanguageEnum.ENGLISH;
			}
            LanguageManager.Instance.CurrentLanguage = dispLang;
            _view.SetLanguage(dispLang);
		}
		private void OnOkButtonClicked(Object s, EventArgs e)
		{
            LanguageManager.Instance.CurrentLanguage = LanguageManager.GetEnumFromDispStr(_view.Language);

            AppSettings settings = new AppSettings();
			// The Load result is ignored; if it fails, the fresh AppSettings defaults are saved
			// along with the new language.
			_appSettingRepository.Load(ref settings);
			settings.DispLanguage = LanguageManager.Instance.CurrentLanguage;
			if (!_appSettingRepository.Save(settings))
			{
				_logger.Error("LanguageSelectionPresenter.Run,Save failed");
				throw new Exception("Failed to save the configuration.");
			}
		}
	}
}
