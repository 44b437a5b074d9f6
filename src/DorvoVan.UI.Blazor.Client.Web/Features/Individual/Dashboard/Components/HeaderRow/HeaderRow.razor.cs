/*
 * Renders the individual dashboard header: a tax-year menu built from the report state, the
 * selected year's date range, and a button that invites a tax professional. Choosing a menu item
 * dispatches a selected-report request through Fluxor. The invite flow shows a modal, then
 * dispatches a save-invitation action built from the modal's values and awaits a result task
 * carried on that action before showing a success snackbar. Rendering branches on the report
 * state's loading value, so the menu appears only once reports are loaded and at least one exists,
 * and the expander reads the Menu instance captured by reference.
 */
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Invitations.Modals.InviteAgent;
using DorvoVan.UI.Blazor.Components.Common.Buttons;
using DorvoVan.UI.Blazor.Components.Common.Icon;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Snackbar;
using DorvoVan.UI.Infrastructure.Security.Abstractions;
using DorvoVan.UI.State.Features.Individual.Core.Store;
using DorvoVan.UI.State.Features.Individual.Report.Actions.SetSelectedReport;
using DorvoVan.UI.State.Features.Individual.Report.Store;
using DorvoVan.UI.State.Features.Individual.Settings.Core.Store;
using DorvoVan.UI.State.Features.User.Core.Store;
using DorvoVan.UI.State.Features.User.Invitations.Actions.SaveInvitation;
using DorvoVan.UI.State.Helpers;
using DorvoVan.UI.State.Infrastructure.Loading.Abstractions;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Dashboard.Components.HeaderRow
{
    public class HeaderRow : StatefulComponent
    {
        [Inject]
        public IStateLoader<ReportState> ReportState { get; set; } = null!;

        [Inject]
        public IStateLoader<UserState> UserState { get; set; } = null!;

        [Inject]
        public IStateLoader<IndividualState> IndividualState { get; set; } = null!;

        [Inject]
        public IUserIdentityResolver IdentityResolver { get; set; } = null!;

        [Inject]
        public IModalService ModalService { get; set; } = null!;

        [Inject]
        public IDispatcher Dispatcher { get; set; } = null!;

        [Inject]
        public ISnackbarService SnackbarService { get; set; } = null!;

        [Inject]
        public IStateLoader<SettingsState> SettingsState { get; set; } = null!;

        /// <summary>
        /// Assigned by the reference capture in BuildRenderTree; the expander reads its Expanded
        /// flag and binds its ToggleExpand method.
        /// </summary>
        private Menu _menuRef = null!;

        /// <summary>
        /// Resolved on each access from the current claims, so it reflects whatever UserState holds
        /// when the invitation is built.
        /// </summary>
        private string UserId => IdentityResolver.GetUserId(UserState.Value.Claims);
        /// <summary>
        /// Null when no report is selected, in which case no menu item matches and none is marked
        /// selected.
        /// </summary>
        private Guid? ReportId => ReportState.Value.SelectedReportId;

        private void OnSelectedYearChanged(Guid value)
        {
            // The selection is not set here; the menu and header read it back from ReportState.
            Dispatcher.Dispatch(new SetSelectedReportRequestAction
            {
                SelectedReportId = value
            });
        }

        private async Task OpenInviteAgentModal()
        {
            // Prefills the sender name with the individual's full name; the other two values start
            // as empty strings.
            var modalParameters = new Parameters(IndividualState.Value.FullName, string.Empty, string.Empty);
            // Width is a set of responsive CSS classes: two thirds by default, narrowing to a
            // third and then a quarter at larger breakpoints.
            var modalOptions = new Blazor.Components.Services.Modal.Configuration.ModalOptions
            {
                Width = "w-2/3 lg:w-1/3 2xl:w-1/4"
            };

            var modalResult = await ModalService.Show<InviteAgentModal, Parameters, Result>(modalParameters, modalOptions);
            // A cancelled modal ends the flow before anything is dispatched.
            if (modalResult.Canceled)
            {
                return;
            }

            // Each invitation gets a fresh Guid; names and email come from the modal, and the
            // sender id comes from the current claims.
            var request = new SaveInvitationActionRequest
            {
                Id = Guid.NewGuid(),
                RecipientEmail = modalResult.RecipientEmail,
                RecipientName = modalResult.RecipientName,
                SenderName = modalResult.SenderName,
                SenderId = UserId
            };
            Dispatcher.Dispatch(request);
            // The action carries its own result task, so this method waits until the save reports
            // back; a false result shows no snackbar.
            var saveInvitationResult = await request.Result.Task;
            if (saveInvitationResult)
            {
                SnackbarService.Add("Invite successfully sent", DisplayType.Success);
            }
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "flex flex-col md:flex-row md:flex-wrap md:items-center md:justify-between");
            // Three cases: any value other than Loaded shows a loading message, Loaded with no
            // reports shows an empty message, and otherwise the year menu is shown. The button
            // below renders in every case.
            if (ReportState.Value.LoadingValue != LoadingValue.Loaded)
            {
                builder.AddMarkupContent(2, "<div class=\"flex flex-row items-center justify-between\"><div class=\"flex text-3xl font-bold items-center\">Loading available reports...</div></div>");
            }
            else if (!ReportState.Value.HasReportsAvailable)
            {
                builder.AddMarkupContent(3, "<div class=\"flex flex-row items-center justify-between\"><div class=\"flex text-3xl font-bold items-center\">No Tax Reports Available</div></div>");
            }
            else
            {
                builder.OpenElement(4, "div");
                builder.AddAttribute(5, "class", "flex flex-row items-center justify-between");
                builder.OpenElement(6, "span");
                builder.OpenComponent<Menu>(7);
                builder.AddComponentParameter(8, "Origin", (Origin?)Origin.BottomLeft);
                builder.AddComponentParameter(9, "Class", "w-32 md:w-auto");
                // The Menu's bool argument is ignored; BuildExpander reads Expanded from the
                // captured reference instead.
                builder.AddComponentParameter(10, "Expander", (RenderFragment<bool>)(_ => BuildExpander));
                // Numbers 11 to 25 are used inside BuildExpander and 27 to 34 inside
                // BuildMenuItems, which is why the numbering here skips.
                builder.AddComponentParameter(26, "Items", (RenderFragment)BuildMenuItems);
                builder.AddComponentReferenceCapture(35, value => _menuRef = (Menu)value);
                builder.CloseComponent();
                builder.CloseElement();
                // A null selected report makes the left side null, which is not equal to Loaded,
                // so the range line is hidden until that report has loaded.
                if (ReportState.Value.SelectedReport?.LoadingValue == LoadingValue.Loaded)
                {
                    builder.OpenElement(36, "div");
                    builder.AddAttribute(37, "class", "md:ml-5 text-xl font-medium text-right md:text-left text-gray-700");
                    builder.AddContent(38, ReportDisplayHelpers.GetTaxYearRange(SettingsState.Value.Country.Value, ReportState.Value.SelectedReport.Year));
                    builder.CloseElement();
                }
                builder.CloseElement();
            }

            builder.OpenComponent<Button>(39);
            builder.AddComponentParameter(40, "class", "mt-4 md:m-0");
            builder.AddComponentParameter(41, "PrefixIcon", (IconType?)IconType.UserPlus);
            builder.AddComponentParameter(42, "Size", (Size?)Size.Medium);
            builder.AddComponentParameter(43, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenInviteAgentModal));
            builder.AddComponentParameter(44, "DisplayType", (DisplayType?)DisplayType.Primary);
            builder.AddComponentParameter(45, "ChildContent", (RenderFragment)(childBuilder => childBuilder.AddContent(46, "Add Tax Professional")));
            builder.CloseComponent();
            // Closes the outer flex container; the button sits inside it but outside the three-way
            // branch.
            builder.CloseElement();
        }

        private void BuildExpander(RenderTreeBuilder builder)
        {
            // A null selected report or any value other than Loaded shows a loading message in
            // place of the year header.
            if (ReportState.Value.SelectedReport?.LoadingValue != LoadingValue.Loaded)
            {
                builder.AddMarkupContent(11, "<div class=\"flex flex-row items-center justify-between\"><div class=\"flex text-3xl font-bold items-center\">Loading report...</div></div>");
                return;
            }

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "flex cursor-pointer text-3xl font-bold items-center text-gray-950");
            // Clicking the header toggles the captured Menu; because this component is the
            // receiver, it re-renders, so the chevron follows Expanded.
            builder.AddAttribute(14, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, _menuRef.ToggleExpand));
            builder.OpenElement(15, "div");
            builder.AddAttribute(16, "class", "w-28 xs:w-auto");
            builder.AddContent(17, ReportDisplayHelpers.GetTaxHeader(SettingsState.Value.Country.Value, ReportState.Value.SelectedReport.Year));
            builder.CloseElement();
            // Expanded is read when this fragment renders, so the chevron points up when the menu
            // is open and down when it is closed.
            if (_menuRef.Expanded)
            {
                builder.OpenComponent<Icon>(18);
                builder.AddComponentParameter(19, "Type", IconType.ChevronUp);
                builder.AddComponentParameter(20, "Size", (Size?)Size.Large);
                builder.AddComponentParameter(21, "Class", "text-gray-700 sm:ml-2.5");
                builder.CloseComponent();
            }
            else
            {
                builder.OpenComponent<Icon>(22);
                builder.AddComponentParameter(23, "Type", IconType.ChevronDown);
                builder.AddComponentParameter(24, "Size", (Size?)Size.Large);
                builder.AddComponentParameter(25, "Class", "text-gray-700 sm:ml-2.5");
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        private void BuildMenuItems(RenderTreeBuilder builder)
        {
            // Items are ordered by year, newest first: reports for 2021, 2023 and 2022 are listed
            // as 2023, 2022, 2021.
            foreach (var (reportId, reportData) in ReportState.Value.ReportData.OrderByDescending(x => x.Value.Year))
            {
                // Compares a Guid with a Guid?, which is false for every item when nothing is
                // selected.
                var isSelected = reportId == ReportId;
                builder.OpenComponent<MenuItem>(27);
                builder.AddComponentParameter(28, "IsSelectedColorOverride", isSelected ? "text-primary-400" : string.Empty);
                builder.AddComponentParameter(29, "ShowIconsOnRight", true);
                builder.AddComponentParameter(30, "Icon", isSelected ? IconType.Check : (IconType?)null);
                builder.AddComponentParameter(31, "HighlightType", isSelected ? DisplayType.Primary : (DisplayType?)null);
                // reportId is a new variable on each foreach pass, so each item's lambda captures
                // its own id.
                builder.AddComponentParameter(32, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, _ => OnSelectedYearChanged(reportId)));
                builder.AddComponentParameter(33, "ChildContent", (RenderFragment)(childBuilder =>
                    childBuilder.AddContent(34, ReportDisplayHelpers.GetTaxHeader(SettingsState.Value.Country.Value, reportData.Year))));
                builder.CloseComponent();
            }
        }
    }
}
