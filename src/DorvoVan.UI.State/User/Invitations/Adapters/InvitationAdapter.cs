/*
 * Builds the local invitation model from an invitation returned by the user-service client,
 * renaming its sender, recipient and access fields and converting the status and creation time.
 */
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.State.Abstractions;
using DorvoVan.UI.State.Features.User.Invitations.Enums;
using DorvoVan.UI.State.Features.User.Invitations.Models;

namespace DorvoVan.UI.State.Features.User.Invitations.Adapters;

/// <summary>
/// Maps only toward the local model. LoadingValue is not set, so it keeps its default.
/// </summary>
public class InvitationAdapter : IAdapter<Models.Invitation, API.Clients.UserService.Invitation>
{
    /// <summary>
    /// Nothing checks remote for null, so a null argument throws on the first property read.
    /// </summary>
    public Models.Invitation ToLocal(API.Clients.UserService.Invitation remote)
    {
        // Status is cast by numeric value, not by name, so both status enums must keep matching
        // numbers.
        return new Models.Invitation
        {
            Id = remote.Id,
            SenderId = remote.FromUserId,
            SenderEmail = remote.FromEmail,
            SenderName = remote.FromName,
            RecipientEmail = remote.ToEmail,
            RecipientName = remote.ToName,
            RecipientId = remote.ToUserId,
            IndividualId = remote.AccessToId,
            Status = (Enums.InvitationStatusType?)remote.Status,
            Sent = remote.Created.DateTime
        };
    }
}
