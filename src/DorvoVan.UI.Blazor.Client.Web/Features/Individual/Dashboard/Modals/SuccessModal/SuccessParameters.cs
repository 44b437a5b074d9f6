/*
 * Carries the header, body text, confirm button title and confirm button display type that
 * SuccessModal renders.
 */
using DorvoVan.UI.Common.Enums;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Modals.SuccessModal;

public record SuccessParameters(
    string Header,
    string Body,
    string ConfirmButtonTitle,
    DisplayType ConfirmButtonType
);
