/*
 * A rendered modal: its id and DOM element reference, header text, header, body and footer
 * fragments with their CSS classes, and where focus lands first.
 */
using System;
using DorvoVan.UI.Blazor.Components.Enums;
using Microsoft.AspNetCore.Components;

namespace DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;

public interface IModalInstance
{
    Guid? Id { get; }

    ElementReference ElementReference { get; }

    string HeaderText { get; set; }

    RenderFragment Header { get; set; }

    RenderFragment Body { get; set; }

    RenderFragment Footer { get; set; }

    string HeaderClass { get; set; }

    string BodyClass { get; set; }

    string FooterClass { get; set; }

    DefaultFocus? DefaultFocus { get; set; }
}
