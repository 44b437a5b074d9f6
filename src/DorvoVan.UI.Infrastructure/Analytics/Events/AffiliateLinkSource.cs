/*
 * Where an affiliate link action originated, such as Twitter or email.
 */
namespace DorvoVan.UI.Infrastructure.Analytics.Events
{
    public enum AffiliateLinkSource
    {
        Twitter,
        Email,
        TextCopy,
        ShareBrowserApi
    }
}
