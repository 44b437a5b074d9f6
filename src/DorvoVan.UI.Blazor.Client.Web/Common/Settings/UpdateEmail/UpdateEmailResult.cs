/*
 * Wraps whether the email dialog was cancelled; Canceled can only be set through ToResult because
 * its init accessor is private.
 */
#nullable disable

using System.Diagnostics.CodeAnalysis;

namespace DorvoVan.UI.Blazor.Client.Web.Common.Settings.UpdateEmail;

public class UpdateEmailResult
{
    public bool Canceled { get; private init; }

    [SuppressMessage(
        "Microsoft.Design",
        "CA1062:Validate arguments of public methods",
        Justification = "Only simple data modifications of construction arguments"
    )]
    public static UpdateEmailResult ToResult(bool canceled) => new() { Canceled = canceled };
}
