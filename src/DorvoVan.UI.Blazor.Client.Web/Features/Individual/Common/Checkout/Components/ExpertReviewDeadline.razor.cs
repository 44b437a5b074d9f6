namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;

public partial class ExpertReviewDeadline : ComponentBase;
