/*
 * Copies the form's names and adds a Canceled flag; ToResult is the factory the name modal uses.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateName;

public class UpdateNameResult : UpdateNameModalForm
{
    public bool Canceled { get; private set; }

    /// <summary>
    /// This constructor leaves Canceled false.
    /// </summary>
    public UpdateNameResult(UpdateNameModalForm form) : base(form)
    {}

    public UpdateNameResult(UpdateNameModalForm form, bool canceled) : base(form)
    {
        Canceled = canceled;
    }

    public static UpdateNameResult ToResult(UpdateNameModalForm form, bool canceled) => new(form, canceled);
}
