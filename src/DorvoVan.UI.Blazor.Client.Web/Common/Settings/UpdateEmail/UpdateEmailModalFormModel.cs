/*
 * Holds the edited email plus the flag that switches validation on once a submit starts.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateEmail;

public class UpdateEmailModalFormModel
{
    public UpdateEmailModalFormModel(string? email)
    {
        Email = email;
    }

    /// <summary>
    /// Copies only Email; SubmitInProgress starts false in the copy.
    /// </summary>
    public UpdateEmailModalFormModel(UpdateEmailModalFormModel formData)
    {
        Email = formData.Email;
    }

    public string? Email { get; set; }

    public bool SubmitInProgress { get; set; }
}
