/*
 * Lets the user pick the distance, short and speed units and three visible measurement slots, all
 * kept in the stored AppSettings. The constructor loads the settings once, fills the view's
 * localized choice lists, preselects the saved values, then subscribes to OK and Cancel. OK
 * reloads the settings, copies the view's choices back and saves them, while Cancel changes
 * nothing. Measurement slots are stored as enum values but shown as positions in
 * AppSettings.GetDisplayMeasurementList, so both directions convert through that list.
 */
using FOCUSLE.Core.View.ChildViews;
using FOCUSLE.Model;
using System;
using System.Collections.Generic;

namespace FOCUSLE.Core.Presenter.ChildViews
{
    public class ConfigureVisibleMeasurementsPresenter
    {
        IConfigureVisibleMeasurementsView _view;
        private IModelRepository<AppSettings> _appSettingsRepository;

        public ConfigureVisibleMeasurementsPresenter(IConfigureVisibleMeasurementsView view,
                                                     IModelRepository<AppSettings> appSettingsRepository)
        {
            _view = view;
            _appSettingsRepository = appSettingsRepository;

            AppSettings appSettings = new AppSettings();
            _appSettingsRepository.Load(ref appSettings);

            _view.SetDistanceUnits(Util.LanguageManager.Instance.GetStrings(MeasurementUnits.GetDistanceUnitStrings()));
            _view.SetShortUnits(Util.LanguageManager.Instance.GetStrings(MeasurementUnits.GetShortUnitStrings()));
            _view.SetSpeedUnits(Util.LanguageManager.Instance.GetStrings(MeasurementUnits.GetSpeedUnitStrings()));

            // The unit settings are handed to the view as list indices unchanged, so they only
            // stay meaningful while the unit string lists keep their order.
            _view.DistanceUnitIndex = appSettings.DistanceUnit;
            _view.ShortUnitIndex = appSettings.ShortUnit;
            _view.SpeedUnitIndex = appSettings.SpeedUnit;

            List<string> dispStringList = new List<string>();
            List<Projection.WrapperIndirection.Measurement.EnumCategory> dispEnumList = AppSettings.GetDisplayMeasurementList();
            foreach (Projection.WrapperIndirection.Measurement.EnumCategory enumCate in dispEnumList)
            {
                dispStringList.Add(Util.LanguageManager.Instance.GetString(EnumMeasurementString.GetString(enumCate)));
            }
            _view.SetMeasurements(dispStringList);

            // Each of the three slots starts at -1 (no selection) and keeps it when VisibleItems
            // is null or holds a value absent from the display list; a non-null VisibleItems needs
            // at least three entries. Example: if slot 0 stores the enum value of the list's third
            // entry, the inner loop stops at enumSel 2 and itemIndices[0] becomes 2.
            List<int> itemIndices = new List<int>() { -1, -1, -1 };
            for(int itemSel=0;itemSel<3;itemSel++)
            {
                for(int enumSel=0;enumSel<dispEnumList.Count;enumSel++)
                {
                    if(appSettings.VisibleItems != null && appSettings.VisibleItems[itemSel] == (int)dispEnumList[enumSel])
                    {
                        itemIndices[itemSel] = enumSel;
                        break;
                    }
                }
            }
            _view.VisibleMeasurements = itemIndices;

            _view.OkClicked += OnOkClicked;
            _view.CancelClicked += OnCancelClicked;

        }
        void OnOkClicked(Object s, EventArgs e)
        {
            AppSettings appSetting = new AppSettings();
            _appSettingsRepository.Load(ref appSetting);

            appSetting.DistanceUnit = _view.DistanceUnitIndex;
            appSetting.ShortUnit = _view.ShortUnitIndex;
            appSetting.SpeedUnit = _view.SpeedUnitIndex;
            if(appSetting.VisibleItems == null)
            {
                // Missing slots are created as 0 so the loop below can index all three; a slot
                // left unselected then keeps enum value 0.
                appSetting.VisibleItems = new List<int>() { 0, 0, 0 };
            }

            List<Projection.WrapperIndirection.Measurement.EnumCategory> dispEnumList = AppSettings.GetDisplayMeasurementList();
            for (int itemSel=0;itemSel<3;itemSel++)
            {
                // 選ばれていない項目(-1)は保存された値のまま
                if (_view.VisibleMeasurements[itemSel] >= 0)
                {
                    appSetting.VisibleItems[itemSel] = (int)dispEnumList[_view.VisibleMeasurements[itemSel]];
                }
            }
            _appSettingsRepository.Save(appSetting);
        }
        void OnCancelClicked(Object s, EventArgs e)
        { 
        }
    }
}
