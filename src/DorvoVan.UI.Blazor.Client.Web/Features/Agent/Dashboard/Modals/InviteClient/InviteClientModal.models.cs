namespace DorvoVan.UI.Blazor.Client.Web.Features.Agent.Dashboard.Modals.InviteClient;

/// <summary>
/// Contains the input parameters for the <see cref="InviteClientModal"/>.
/// </summary>
/// <param name="SenderName">The name of the sender.</param>
/// <param name="RecipientName">The name of the client.</param>
/// <param name="RecipientEmail">The email of the client.</param>
public record Parameters(string SenderName, string RecipientName, string RecipientEmail);

/// <summary>
/// Contains the result of the <see cref="InviteClientModal"/>.
/// </summary>
public class Result : InviteClientModalForm
{
    /// <summary>
    /// The result of the dialog. If true, the dialog was canceled.
    /// </summary>
    public bool Canceled { get; private set; }

    /// <inheritdoc cref="Result"/>
    public Result(InviteClientModalForm form) : base(form)
    {
    }

    /// <inheritdoc cref="Result"/>
    public Result(InviteClientModalForm form, bool canceled) : base(form)
    {
        // The single-argument constructor leaves Canceled at false, so only this overload can mark
        // a dialog as canceled.
        Canceled = canceled;
    }

    /// <summary>
    /// Helper method to create a <see cref="Result"/> object.
    /// </summary>
    /// <param name="form"> Form parameters (<see cref="InviteClientModalForm"/>). </param>
    /// <param name="canceled"> The result of the dialog. If true, the dialog was canceled. </param>
    /// <returns> <see cref="Result"/> </returns>
    public static Result ToResult(InviteClientModalForm form, bool canceled)
    {
        // Equivalent to the two-argument constructor; the form values are passed to the base
        // InviteClientModalForm constructor either way, so a canceled result still carries them.
        return new Result(form, canceled);
    }
}
