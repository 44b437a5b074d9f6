/*
 * Renders one transaction as a row inside a virtual-scroll list and decides by hand when that row
 * may re-render. SetParametersAsync copies each incoming parameter itself and flags a change for
 * only some of them: the transaction's core properties, Selected, Ignored, Focused and some of the
 * cascaded row settings. It stores the verdict in _shouldRender, which ShouldRender returns.
 * Expansion is not held locally; it is read from the Fluxor transaction-details store and toggled
 * by dispatching actions. Click handlers open the details, missing-price and missing-cost-basis
 * modals through the modal service.
 */
namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow
{
    using static DorvoVan.UI.Blazor.Components.Common.Attributes;
    using DorvoVan.UI.Blazor.Components.Common.Tooltip;
    using DorvoVan.UI.Blazor.Components.Common.VirtualScroll;
    using DorvoVan.UI.Blazor.Components.Enums;
    using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
    using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
    using DorvoVan.UI.Blazor.Client.Web.Common.Components;
    using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Modals.TransactionDetailsModal;
    using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.MissingCostBasis;
    using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.MissingHistoricalPrice;
    using MissingCostBasis = DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.MissingCostBasis;
    using MissingHistoricalPrice = DorvoVan.UI.Blazor.Client.Web.Features.Individual.Review.Modals.MissingHistoricalPrice;
    using DorvoVan.UI.State.Features.Individual.Review.Notes.Store;
    using DorvoVan.UI.Common.Enums;
    using DorvoVan.UI.State.Features.Individual.Transactions.Actions.CloseAllTransactions;
    using DorvoVan.UI.State.Features.Individual.Transactions.Actions.CloseTransaction;
    using DorvoVan.UI.State.Features.Individual.Transactions.Actions.ExpandTransaction;
    using DorvoVan.UI.State.Features.Individual.Transactions.Store;
    using DorvoVan.UI.State.Features.Individual.Transactions.Models;
    using Microsoft.AspNetCore.Components;
    using Microsoft.AspNetCore.Components.Web;
    using Fluxor;

    public partial class TransactionRow : StatefulComponent
    {
        /// <summary>
        /// Stays false until the first SetParametersAsync finishes its checks, so the first
        /// parameter set always renders.
        /// </summary>
        private bool _initHasRun;
        /// <summary>
        /// Reset at the start of each SetParametersAsync and set when any tracked value differs
        /// from the one already held.
        /// </summary>
        private bool _actualParamChangeHappened;
        /// <summary>
        /// Returned from ShouldRender. It starts true so the first render is never suppressed, and
        /// only SetParametersAsync sets it back to false.
        /// </summary>
        private bool _shouldRender = true;

        /// <summary>
        /// Used as the names of the cascaded event callbacks built in BuildRenderTree, so a
        /// descendant's named cascading parameter must use this exact string.
        /// </summary>
        public const string OnMissingHistoricalPriceClick = nameof(OnMissingHistoricalPriceClick);
        public const string OnMissingCostBasisClick = nameof(OnMissingCostBasisClick);

        private const string RowBodyClass = "flex-grow";
        private const string IgnoredTooltipWrapperClass = "w-full";
        private const string IgnoredTooltipNamedGroup = "group-child-tooltip";
        private const string IgnoredTooltipHoverClass = "group-child-tooltip-hover:visible group-child-tooltip-hover:opacity-100 group-child-tooltip-hover:transition-opacity";

        /// <summary>
        /// Cascaded row settings from the virtual scroller. SetParametersAsync copies its fields
        /// into the private properties below, and rendering reads those copies rather than Props.
        /// </summary>
        [CascadingParameter]
        public RowParams<long> Props { get; set; } = default!;

        [Parameter]
        public string Key { get; set; } = Guid.NewGuid().ToString();

        [Inject]
        public required IDispatcher Dispatcher { get; set; }

        [Inject]
        public required IModalService ModalService { get; set; }

        [Inject]
        public required IState<TransactionDetailsState> TransactionDetailsState { get; set; }

        [Inject]
        public required IState<TransactionNotesState> TransactionNotesState { get; set; }

        [Parameter]
        public RenderFragment? Content { get; set; }

        [Parameter]
        public RenderFragment? Body { get; set; }

        [Parameter]
        public RenderFragment? Right { get; set; }

        [Parameter]
        public RenderFragment? Left { get; set; }

        [Parameter]
        public RenderFragment? Mobile { get; set; }

        [Parameter]
        public bool Selected { get; set; }

        [Parameter]
        public bool Ignored { get; set; }

        [Parameter]
        public global::DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction Transaction { get; set; } = default!;

        [Parameter]
        public EventCallback<(long TransactionId, bool IsSelected)> OnSelect { get; set; }

        [Parameter]
        public bool Focused { get; set; }

        /// <summary>
        /// Read from the store each time rather than cached, so it reflects the store's state at
        /// the moment of the read.
        /// </summary>
        private bool Expanded => TransactionDetailsState.Value.TransactionIsExpanded(Transaction.Id);

        private ElementReference RowRef { get; set; }

        /// <summary>
        /// These values are copied from Props in SetParametersAsync. Debug, PxHeight, ScrollTo, the
        /// display mode and, after the first call, ViewportSize flag a re-render when they change.
        /// PageNumber, RowIndex and OnExpandedToggled are updated silently.
        /// </summary>
        private bool Debug { get; set; }
        private int PxHeight { get; set; }
        private int PageNumber { get; set; }
        private int RowIndex { get; set; }
        private bool ScrollTo { get; set; }
        private ViewportSize ViewportSize { get; set; }
        private VirtualScrollDisplayMode TransactionDisplayMode { get; set; }
        private EventCallback<ExpandedToggledEventArgs> OnExpandedToggled { get; set; }
        [Parameter]
        public bool EnablePortfolioData { get; set; }
        [Parameter]
        public bool EnableTransactionNotes { get; set; }

        /// <summary>
        /// Forces this row to render once even if the last parameter set was judged unchanged. It
        /// then toggles expansion, dispatching close when the store says the row is expanded and
        /// expand otherwise.
        /// </summary>
        private async Task Rerender()
        {
            // Must be set before StateHasChanged, otherwise ShouldRender could return false and
            // drop the render.
            _shouldRender = true;
            await InvokeAsync(StateHasChanged);

            // Expanded is read after the render request but before either action is dispatched, so
            // this branch sees the pre-toggle value.
            if (Expanded)
            {
                Dispatcher.Dispatch(new CloseTransactionAction
                {
                    TransactionId = Transaction.Id
                });
            }
            else
            {
                Dispatcher.Dispatch(new ExpandTransactionAction
                {
                    Transaction = Transaction
                });
            }
        }

        /// <summary>
        /// A row without Content has no details to show, which disables desktop expansion along
        /// with its pointer cursor and hover style.
        /// </summary>
        private bool HasContent => Content is not null;
        private bool HasMobile => Mobile is not null;

        private bool MobileViewport => ViewportSize == ViewportSize.Mobile;
        /// <summary>
        /// Desktop click handler. It toggles expansion, then reports the page, the row index, the
        /// row element and the Expanded value read after the dispatch to the scroller's
        /// OnExpandedToggled callback.
        /// </summary>
        private async Task HandleExpandedToggled()
        {
            if (!HasContent)
            {
                return;
            }

            await Rerender();

            // If Props never supplied OnExpandedToggled, this is a default EventCallback and
            // invoking it does nothing.
            await OnExpandedToggled.InvokeAsync(new ExpandedToggledEventArgs
            {
                PageNumber = PageNumber,
                Expanded = Expanded,
                RowIndex = RowIndex,
                RowRef = RowRef
            });
        }

        /// <summary>
        /// Mobile tap handler, active only when a Mobile fragment exists and the viewport is
        /// Mobile.
        /// </summary>
        private async Task HandleMobileExpanded()
        {
            if (!HasMobile || !MobileViewport)
            {
                return;
            }

            // Closing every row first leaves this transaction as the only expanded one before the
            // fullscreen details modal opens.
            Dispatcher.Dispatch(new CloseAllTransactionsAction());
            Dispatcher.Dispatch(new ExpandTransactionAction
            {
                Transaction = Transaction
            });

            var transactionDetailsParams = new TransactionDetailsParameters(Transaction.Id, EnableTransactionNotes, EnablePortfolioData);

            var options = new ModalOptions
            {
                Fullscreen = true,
                HideCloseButton = true,
                AnimationDuration = AnimationDuration._500,
                TransitionInMode = TransitionMode.SlideDown,
                TransitionOutMode = TransitionMode.SlideDown,
                Padding = "py-8 px-4"
            };

            // The modal's Task result is awaited and discarded, and expansion state is not changed
            // here when the modal closes.
            await ModalService.Show<TransactionDetailsModal, TransactionDetailsParameters, Task>(transactionDetailsParams, options);
        }

        /// <summary>
        /// Opens the missing historical price modal for this transaction's id and timestamp. It is
        /// exposed to descendants as a cascaded callback, and the modal result is ignored.
        /// </summary>
        private async Task HandleMissingHistoricalPriceClicked()
        {
            var parameters = new MissingHistoricalPrice.Parameters
            {
                Timestamp = Transaction.Timestamp,
                TransactionId = Transaction.Id
            };

            await ModalService.Show<MissingHistoricalPriceModal, MissingHistoricalPrice.Parameters, MissingHistoricalPrice.Result>(parameters, new ModalOptions
            {
                Width = "w-full sm:w-96",
                Padding = "pt-3 pb-4 p-8"
            });
        }

        /// <summary>
        /// Opens the missing cost basis modal with the whole transaction. It is exposed to
        /// descendants as a cascaded callback, and the result is ignored.
        /// </summary>
        private async Task HandleMissingCostBasisClicked()
        {
            var parameters = new MissingCostBasis.Parameters
            {
                Transaction = Transaction
            };

            await ModalService.Show<MissingCostBasisModal, MissingCostBasis.Parameters, MissingCostBasis.Result>(parameters, new ModalOptions
            {
                Width = "w-full sm:w-96"
            });
        }

        /// <summary>
        /// Returns the flag set by SetParametersAsync or Rerender, so an unchanged parameter set
        /// skips rendering.
        /// </summary>
        protected override bool ShouldRender()
        {
            return _shouldRender;
        }

        /// <summary>
        /// Replaces the default parameter binding. Each known parameter is copied by hand, and only
        /// some of them count as a change.
        /// </summary>
        public override async Task SetParametersAsync(ParameterView parameters)
        {
            // Cleared on every call so a change flagged in an earlier call cannot force a render
            // now.
            _actualParamChangeHappened = false;

            if (parameters.TryGetValue<global::DorvoVan.UI.State.Features.Individual.Transactions.Models.Transaction>(nameof(Transaction), out var transaction))
            {
                // Compared against the previously held transaction before it is replaced;
                // CorePropertyIsDifferent decides which properties count.
                if (transaction.CorePropertyIsDifferent(Transaction))
                {
                    _actualParamChangeHappened = true;
                }

                Transaction = transaction;
            }

            // Render fragments, OnSelect and the two feature flags are replaced without flagging a
            // change, so a new fragment alone does not re-render an already initialised row.
            if (parameters.TryGetValue<RenderFragment>(nameof(Content), out var content))
            {
                Content = content;
            }

            if (parameters.TryGetValue<RenderFragment>(nameof(Body), out var body))
            {
                Body = body;
            }

            if (parameters.TryGetValue<RenderFragment>(nameof(Left), out var left))
            {
                Left = left;
            }

            if (parameters.TryGetValue<RenderFragment>(nameof(Right), out var right))
            {
                Right = right;
            }

            if (parameters.TryGetValue<RenderFragment>(nameof(Mobile), out var mobile))
            {
                Mobile = mobile;
            }

            if (parameters.TryGetValue<bool>(nameof(EnableTransactionNotes), out var enableTransactionNotes))
            {
                EnableTransactionNotes = enableTransactionNotes;
            }

            if (parameters.TryGetValue<bool>(nameof(EnablePortfolioData), out var enablePortfolioData))
            {
                EnablePortfolioData = enablePortfolioData;
            }

            // Example: Selected arrives as true while false is held, so the flag is set and the
            // row re-renders with the selected background.
            if (parameters.TryGetValue<bool>(nameof(Selected), out var selected))
            {
                if (Selected != selected)
                {
                    _actualParamChangeHappened = true;
                }

                Selected = selected;
            }

            if (parameters.TryGetValue<bool>(nameof(Ignored), out var ignored))
            {
                if (Ignored != ignored)
                {
                    _actualParamChangeHappened = true;
                }

                Ignored = ignored;
            }

            if (parameters.TryGetValue<EventCallback<(long TransactionId, bool IsSelected)>>(nameof(OnSelect), out var onSelect))
            {
                OnSelect = onSelect;
            }

            if (parameters.TryGetValue<bool>(nameof(Focused), out var focused))
            {
                if (Focused != focused)
                {
                    _actualParamChangeHappened = true;
                }

                Focused = focused;
            }

            if (parameters.TryGetValue<RowParams<long>>(nameof(Props), out var propsAsRowParams))
            {
                if (TransactionDisplayMode != propsAsRowParams.DisplayMode ||
                    Debug != propsAsRowParams.Debug ||
                    PxHeight != propsAsRowParams.PxHeight ||
                    ScrollTo != propsAsRowParams.ScrollTo)
                {
                    _actualParamChangeHappened = true;
                }

                // ViewportSize is ignored for change detection on the first call, which renders
                // anyway.
                if (_initHasRun && ViewportSize != propsAsRowParams.ViewportSize)
                {
                    _actualParamChangeHappened = true;
                }

                TransactionDisplayMode = propsAsRowParams.DisplayMode;
                Debug = propsAsRowParams.Debug;
                PxHeight = propsAsRowParams.PxHeight;
                PageNumber = propsAsRowParams.PageNumber;
                RowIndex = propsAsRowParams.RowIndex;
                OnExpandedToggled = propsAsRowParams.OnExpandedToggled;
                ViewportSize = propsAsRowParams.ViewportSize;
                ScrollTo = propsAsRowParams.ScrollTo;
            }

            // Renders on the first call or when a tracked value changed. Otherwise rendering is
            // suppressed until a later change or a Rerender.
            if ((_initHasRun && _actualParamChangeHappened) || !_initHasRun)
            {
                _shouldRender = true;
            }
            else
            {
                _shouldRender = false;
            }

            _initHasRun = true;

            // Passing ParameterView.Empty means the base call assigns no parameters, since all of
            // them were copied above.
            await base.SetParametersAsync(ParameterView.Empty);
        }
    }
}
