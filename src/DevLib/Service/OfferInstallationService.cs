using DevLib.Model.BundleConfig;
using DevLib.Service.Event;
using System.Diagnostics;

namespace DevLib.Service
{
    public class OfferInstallationService
    {
        private readonly HttpClient _httpClient = new HttpClient();

        public static OfferInstallationService Instance { get; } = new OfferInstallationService();

        public void Install(List<Offer> offers, AsyncCallback callback)
        {
            foreach (var offer in offers)
                InstallOffer(offer).ContinueWith(task => callback?.Invoke(task)).Wait();
        }

        private async Task<string> InstallOffer(Offer offer)
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetFileName(new Uri(offer.Url).LocalPath));
            File.WriteAllBytes(path, await _httpClient.GetByteArrayAsync(offer.Url));
            if (!OperatingSystem.IsWindows())
                File.SetUnixFileMode(path, File.GetUnixFileMode(path) | UnixFileMode.UserExecute);
            using (var process = Process.Start(path, offer.Arguments))
                process.WaitForExit();
            EventService.OfferInstalled(offer);
            return path;
        }
    }
}
