/*
 * A support action record that adds the type of user to create to the fields it inherits from
 * SupportAction.
 */
using DorvoVan.UI.State.Features.Support.Core.Enums;
using DorvoVan.UI.State.Features.Support.Core.Models;

namespace DorvoVan.UI.State.Features.Support.Core.Actions.CreateUser;

public record CreateUserActionRequest : SupportAction { public UserType UserType { get; init; } }
