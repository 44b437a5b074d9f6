/*
 * Checks the user service client: editing an individual and reading it back, refusing an unknown
 * time zone, and the invitation flow that gives a second signed-in user access. The invitation
 * test checks the agent's access before and after acceptance through three paths: the individual
 * record, the login link used to act as the individual, and the individual's transaction ledger.
 * Answering the same invitation twice is refused.
 */
using DorvoVan.UI.API.Clients.Exceptions;
using DorvoVan.UI.API.Clients.UserService;
using DorvoVan.UI.Tests.Support;
using Xunit;
using HttpStatusCode = System.Net.HttpStatusCode;
using SearchTransactionsQuery = DorvoVan.UI.API.Clients.TransactionsService.SearchTransactionsQuery;
using TransactionsServiceClient = DorvoVan.UI.API.Clients.TransactionsService.TransactionsServiceClient;

namespace DorvoVan.UI.Tests.Backend;

/// <summary>The user accounts stand-in as the 005 client meets it.</summary>
public class UserBackendTests(BackendFactory backend) : IClassFixture<BackendFactory>
{
    [Fact]
    public async Task Edited_individual_is_read_back_and_an_unknown_time_zone_is_refused()
    {
        var user = await backend.SignInAsync();
        var client = new UserServiceClient(user.Http);
        var individualId = user.IndividualId!.Value;

        // Sets names, home currency and an IANA time zone id in one edit, then reads them all back
        // below.
        await client.EditIndividualAsync(individualId, new EditIndividualCommand
        {
            FirstName = "Ada", LastName = "Lovelace", HomeCurrency = SupportedFiat.EUR, TimeZoneId = "Europe/Berlin",
        });

        var individual = await client.GetIndividualAsync(individualId);
        Assert.Equal(("Ada", "Lovelace", SupportedFiat.EUR, "Europe/Berlin"),
            (individual.FirstName, individual.LastName, individual.HomeCurrency, individual.TimeZoneId));
        // Email and user id are not part of the edit; they come from the signed-in user.
        Assert.Equal(user.Email, individual.Email);
        Assert.Equal(user.UserId.ToString(), individual.IndividualUserId);

        var refused = await Assert.ThrowsAsync<ApiException<ErrorModel>>(() =>
            client.EditIndividualAsync(individualId, new EditIndividualCommand { TimeZoneId = "Mars/Olympus" }));
        Assert.Equal(400, refused.StatusCode);
        Assert.Equal("'Mars/Olympus' is not a time zone.", refused.Result.LocalizedMessage);
        // The refused edit leaves the stored time zone unchanged.
        Assert.Equal("Europe/Berlin", (await client.GetIndividualAsync(individualId)).TimeZoneId);
    }

    [Fact]
    public async Task Accepted_invitation_opens_the_individual_and_its_ledger_to_the_agent()
    {
        var individual = await backend.SignInAsync();
        await individual.ImportCsvAsync("2024-01-05T10:00:00Z,buy,BTC,1,20000,,Client purchase");
        var agent = await backend.SignInAsync("agent");
        // The address the client's impersonation link (GetImpersonationUrl) leads an agent to.
        var operate = $"/bff/login?returnUrl=/&userId={individual.UserId}&individualId={individual.IndividualId}";
        var asIndividual = new UserServiceClient(individual.Http);
        var asAgent = new UserServiceClient(agent.Http);
        var individualId = individual.IndividualId!.Value;

        var before = await Assert.ThrowsAsync<ApiException<ErrorModel>>(() => asAgent.GetIndividualAsync(individualId));
        Assert.Equal(403, before.StatusCode);
        // Before any invitation the agent gets 403 on the individual, and the login link used to
        // act as the individual answers Forbidden.
        Assert.Equal(HttpStatusCode.Forbidden, (await agent.Http.GetAsync(operate)).StatusCode);

        // The individual invites the agent by email. The agent then sees exactly one Pending
        // invitation showing the sender's email and the individual it grants access to.
        var sent = await asIndividual.CreateInvitationAsync(individual.UserId.ToString(),
            new CreateInvitationCommand { FromName = "Ada", ToEmail = agent.Email, ToName = "Agent" });
        var pending = Assert.Single(await asAgent.GetInvitationsAllAsync(agent.UserId.ToString(), "Pending"));
        Assert.Equal((sent.Id, individual.Email, individualId), (pending.Id, pending.FromEmail, pending.AccessToId));

        var accepted = await asAgent.UpdateInvitationAsync(agent.UserId.ToString(), sent.Id,
            new UpdateInvitationCommand { Status = InvitationStatus.Accepted });

        // Once the agent accepts, the individual record opens, the pending list empties, and the
        // same login link now redirects instead of refusing.
        Assert.Equal(InvitationStatus.Accepted, accepted.Status);
        Assert.Equal(individual.Email, (await asAgent.GetIndividualAsync(individualId)).Email);
        Assert.Empty(await asAgent.GetInvitationsAllAsync(agent.UserId.ToString(), "Pending"));
        Assert.Equal(HttpStatusCode.Redirect, (await agent.Http.GetAsync(operate)).StatusCode);
        var ledger = await new TransactionsServiceClient(agent.Http).SearchTransactionsAsync(individualId,
            new SearchTransactionsQuery { PageSize = 50, PageStart = 1, PageEnd = 1 });
        // The agent can also search the individual's ledger and see the one imported purchase.
        Assert.Equal("Client purchase", Assert.Single(ledger.TransactionsList).Transaction.Description);

        var again = await Assert.ThrowsAsync<ApiException<ErrorModel>>(() => asAgent.UpdateInvitationAsync(agent.UserId.ToString(), sent.Id,
            new UpdateInvitationCommand { Status = InvitationStatus.Accepted }));
        // Accepting the same invitation a second time is refused with a typed error.
        Assert.Equal("The invitation was already answered.", again.Result.LocalizedMessage);
    }
}
