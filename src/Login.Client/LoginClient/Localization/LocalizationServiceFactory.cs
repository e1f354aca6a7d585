/*
 * Builds LocalizationService instances over localization data that is fetched from
 * base/localization/i18n and kept in the factory. Each GetLocalizationService call reads the
 * current locale again from browser local storage through Blazored. A locale change therefore
 * takes effect on the next service created, while the data download is not repeated once it has
 * succeeded.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Blazored.LocalStorage;
using Common;

namespace Zalrorel.Client.LoginClient.Localization
{
    public class LocalizationServiceFactory
    {
        private readonly ILocalizationServiceFactoryConfiguration _configuration;
        private readonly ILocalStorageService _localStorage;

        private LocalizationData _localizationData = null;

        public LocalizationServiceFactory(ILocalizationServiceFactoryConfiguration configuration, ILocalStorageService localStorage)
        {
            DesignByContract.Requires<ArgumentNullException>(configuration != null);
            DesignByContract.Requires<ArgumentNullException>(localStorage != null);

            _configuration = configuration;
            _localStorage = localStorage;
        }

        private async Task<LocalizationData> LoadAsync()
        {
            // A null download result is not cached, so the next call fetches again.
            if (_localizationData != null)
                return _localizationData;

            IJsonClient jsonClient = _configuration.JsonClientFactory.CreateClient();
            Uri localizationUri = _configuration.BaseUri.AppendPaths("localization", "i18n");

            _localizationData = await jsonClient.JsonGet<LocalizationData>(localizationUri);
            return _localizationData;
        }

        public async Task<ILocalizationService> GetLocalizationService()
        {
            LocalizationData data = await LoadAsync();
            var locale = await _localStorage.GetItemAsStringAsync("logon-service-current-locale");
            // A missing stored locale becomes "default".
            return new LocalizationService(data, locale ?? "default");
        }
    }
}
