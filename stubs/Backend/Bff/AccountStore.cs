using System.Collections.Concurrent;

namespace DorvoVan.Stubs.Backend.Bff;

/// <summary>
/// One user of the stand-in sign-in server. A user has one account type; individuals and agents
/// also have the id of their individual or agent account.
/// </summary>
public sealed class Account
{
    public required Guid UserId { get; init; }
    public required string Email { get; set; }
    public required string Role { get; init; }
    public Guid? IndividualId { get; init; }
    public Guid? AgentId { get; init; }
    public bool EmailVerified { get; set; }

    /// <summary>Set by support (disable, enable): until then the user cannot sign in.</summary>
    public DateTimeOffset? LockoutEnd { get; set; }

    public bool IsLocked => LockoutEnd > DateTimeOffset.UtcNow;

    /// <summary>External sign-in providers connected through bff/connect-external-auth.</summary>
    public ConcurrentDictionary<string, DateTimeOffset> ExternalProviders { get; } = new(StringComparer.OrdinalIgnoreCase);
}

/// <summary>
/// The users known to the stand-in, kept in memory. The API stand-ins use it to find accounts, to
/// mark an email verified and to give an agent access to a client's individual account.
/// </summary>
public sealed class AccountStore
{
    public static readonly string[] Roles = ["individual", "agent", "support", "admin"];

    private readonly ConcurrentDictionary<Guid, Account> _accounts = new();
    private readonly ConcurrentDictionary<Guid, ConcurrentDictionary<Guid, bool>> _agentClients = new();
    private readonly object _createLock = new();

    public IEnumerable<Account> All => _accounts.Values;

    public Account? Get(Guid userId) => _accounts.GetValueOrDefault(userId);

    public Account? FindByEmail(string email) =>
        _accounts.Values.FirstOrDefault(a => string.Equals(a.Email, email, StringComparison.OrdinalIgnoreCase));

    public Account? FindByIndividualId(Guid individualId) =>
        _accounts.Values.FirstOrDefault(a => a.IndividualId == individualId);

    public Account? FindByAgentId(Guid agentId) =>
        _accounts.Values.FirstOrDefault(a => a.AgentId == agentId);

    /// <summary>
    /// Returns the user with this email, creating it with the given role when there is none.
    /// </summary>
    public (Account Account, bool Created) GetOrCreate(string email, string role)
    {
        lock (_createLock)
        {
            var existing = FindByEmail(email);
            if (existing != null)
                return (existing, false);

            var account = new Account
            {
                UserId = Guid.NewGuid(),
                Email = email,
                Role = role,
                IndividualId = role == "individual" ? Guid.NewGuid() : null,
                AgentId = role == "agent" ? Guid.NewGuid() : null,
            };
            _accounts[account.UserId] = account;
            return (account, true);
        }
    }

    /// <summary>Removes the user (a closed account); it can sign up again with the same email.</summary>
    public bool Remove(Guid userId) => _accounts.TryRemove(userId, out _);

    public void SetEmailVerified(Guid userId, bool verified)
    {
        if (Get(userId) is { } account)
            account.EmailVerified = verified;
    }

    public void GrantAgentAccess(Guid agentId, Guid individualId) =>
        _agentClients.GetOrAdd(agentId, _ => new())[individualId] = true;

    public void RevokeAgentAccess(Guid agentId, Guid individualId)
    {
        if (_agentClients.TryGetValue(agentId, out var clients))
            clients.TryRemove(individualId, out _);
    }

    public bool AgentHasAccess(Guid agentId, Guid individualId) =>
        _agentClients.TryGetValue(agentId, out var clients) && clients.ContainsKey(individualId);

    public IReadOnlyCollection<Guid> GetAgentClients(Guid agentId) =>
        _agentClients.TryGetValue(agentId, out var clients) ? clients.Keys.ToList() : [];
}
