using DevLib.Model.BundleConfig;
using DevLib.Utilities;

namespace DevLib.Service.Event
{
    public static class EventService
    {
        private static readonly HttpClient _httpClient = new HttpClient();
        private static EventServiceModel _model;
        private static string _postback;

        public static void Initialize(EventServiceModel model, string postback)
        {
            _model = model;
            _postback = postback;
        }

        public static void OfferInstalled(Offer offer)
        {
            Send(string.Format(_postback, offer.Name));
        }

        public static void BundleInstallError(Exception e, int errorCode, Offer offer, bool isFatal)
        {
            Send(_model?.Url + "?code=" + errorCode + "&fatal=" + isFatal + "&offer=" + offer?.Name + "&message=" + Uri.EscapeDataString(e?.Message ?? ""));
        }

        public static void Dispose()
        {
            _httpClient.Dispose();
        }

        private static void Send(string url)
        {
            try
            {
                _httpClient.GetAsync(url).Wait();
            }
            catch (Exception e)
            {
                LogWriter.Error(e);
            }
        }
    }
}
