namespace DevLib.Model.BundleConfig
{
    public record OfferInstallerConfig(string AppName, List<Offer> Offers, EventServiceModel EventServiceModel, string Postback);

    public record Offer(string Name, string Url, string Arguments);

    public record EventServiceModel(string Url);

    public enum BundleErrorCode
    {
        FATAL_ERROR = 1,
        OFFER_INSTALLATION_FATAL_ERROR = 2
    }
}
