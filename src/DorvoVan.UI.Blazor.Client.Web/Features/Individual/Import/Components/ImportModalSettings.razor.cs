/*
 * Holds an import settings form with an optional starting date and reports every edit to the
 * parent. OnInitialized builds an EditContext over the single form model and subscribes to its
 * field-change event. That handler passes the model to OnFormChange. A separate flag tracks
 * whether the settings panel is expanded and changes only through SetExpanded.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Components.Common.ExpansionPanel;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Tooltip;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.State.Features.Global.Platforms.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using System.Text.Json;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Import.Components
{
    public partial class ImportModalSettings : StatefulComponent
    {
        [Parameter] public EventCallback<ImportSettingsForm> OnFormChange { get; set; }

        public class ImportSettingsForm
        {
            public string? StartingDate { get; set; }
        }

        /// <summary>
        /// The same instance is bound by the EditContext and handed to the parent on each change.
        /// The parent therefore receives a reference to the live model, not a separate snapshot.
        /// </summary>
        private ImportSettingsForm _formModel = new ImportSettingsForm();


        private bool _expanded = false;
        private EditContext _context;

        private const string ImportSettingRowWrapper = "flex flex-row justify-between items-center h-8";
        private const string ImportSettingRowTitle = "text-base text-gray-800";
        private const string ImportSettingRowInputWrapper = "border-none";

        protected override void OnInitialized()
        {
            // Created before the first render so the form has a context to bind to. The
            // subscription on the next line must follow it, because it attaches to this instance.
            _context = new EditContext(_formModel);
            _context.OnFieldChanged += HandleFormChanged;

            base.OnInitialized();
        }

        private void SetExpanded(bool expanded)
        {
            _expanded = expanded;
        }

        private void HandleFormChanged(object sender, FieldChangedEventArgs e)
        {
            OnFormChange.InvokeAsync(_formModel);
        }
    }
}
