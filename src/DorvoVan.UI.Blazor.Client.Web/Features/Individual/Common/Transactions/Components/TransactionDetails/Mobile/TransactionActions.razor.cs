/*
 * Renders the mobile action list as a vertical divided column of menu items. Each item appears
 * only when its TransactionActionEnabled entry is true. A frozen transaction gets a non-clickable
 * notice linking to tax settings, alongside the enabled actions rather than in place of them. The
 * taxability item takes its value from the override first, then from loaded
 * TransactionDetailsState, and shows skeletons while neither is available. The classifier popover
 * comes last. It reads the style and visibility fields set by the click handler and writes
 * visibility back when it closes itself.
 */
using System.Runtime.CompilerServices;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionClassifier;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Base;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionRow.Enums;
using static DorvoVan.UI.Blazor.Components.Common.Attributes;
using DorvoVan.UI.Blazor.Components.Common.Menu;
using DorvoVan.UI.Blazor.Components.Common.Popover;
using DorvoVan.UI.Blazor.Components.Common.Skeleton;
using DorvoVan.UI.Blazor.Components.Common.Typography;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Common.Constants;
using DorvoVan.UI.Common.Enums;
using DorvoVan.UI.Common.Extensions;
using DorvoVan.UI.State.Features.Individual.Review.Notes.Actions;
using DorvoVan.UI.State.Features.Individual.Transactions.Actions;
using DorvoVan.UI.State.Features.Individual.Transactions.Models;
using DorvoVan.UI.State.Infrastructure.Loading.Models;
using Fluxor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.Options;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Transactions.Components.TransactionDetails.Mobile;

public partial class TransactionActions
{
    /// <summary>
    /// Each frame carries a fixed sequence number tied to its position in the markup. Blazor's diff
    /// matches frames across renders by these numbers, so new items need numbers of their own
    /// rather than reused or shuffled ones.
    /// </summary>
    protected override void BuildRenderTree(RenderTreeBuilder __builder)
    {
        __builder.OpenElement(0, "div");
        __builder.AddAttribute(1, "class", WrapperClass);
        // Clickable is false on this item so only the inner tax-settings link reacts to taps.
        if (Transaction.IsFrozen)
        {
            __builder.OpenComponent<MenuItem>(2);
            __builder.AddComponentParameter(3, "DisplayType", DisplayType.BulletedList);
            __builder.AddComponentParameter(4, "Clickable", false);
            __builder.AddComponentParameter(5, "Class", $"{MenuItemClass} text-wrap");
            __builder.AddComponentParameter(6, "DisableBackground", true);
            __builder.AddAttribute(7, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenElement(8, "span");
                __builder2.AddContent(9, FrozenTransactionText);
                __builder2.AddContent(10, " If you are sure you need to make changes, go to the ");
                __builder2.OpenComponent<TextLink>(11);
                // GoToTaxSettings closes the modal before navigating, so the link leaves no modal
                // open over the settings page.
                __builder2.AddComponentParameter(12, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, GoToTaxSettings));
                __builder2.AddAttribute(13, "ChildContent", (RenderFragment)(__builder3 =>
                {
                    __builder3.AddContent(14, "tax settings page");
                }));
                __builder2.CloseComponent();
                __builder2.AddContent(15, " to unfreeze them");
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
        }

        if (TransactionActionEnabled[TransactionAction.ChangeClassification])
        {
            __builder.OpenComponent<MenuItem>(16);
            __builder.AddComponentParameter(17, "Class", MenuItemClass);
            __builder.AddComponentParameter(18, "Icon", IconType.Classification);
            // The handler measures the span captured below, then opens the popover at that height.
            __builder.AddComponentParameter(19, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ShowTransactionClassifier));
            __builder.AddAttribute(20, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenElement(21, "span");
                // This span is the position source for ShowTransactionClassifier; the field stays
                // unset until this item has rendered once.
                __builder2.AddElementReferenceCapture(22, __value => _changeClassificationRef = __value);
                __builder2.AddContent(23, "Change classification");
                __builder2.CloseElement();
            }));
            __builder.CloseComponent();
        }

        if (TransactionActionEnabled[TransactionAction.Edit])
        {
            __builder.OpenComponent<MenuItem>(24);
            __builder.AddComponentParameter(25, "Class", MenuItemClass);
            __builder.AddComponentParameter(26, "Icon", IconType.PencilSquareOutlined);
            __builder.AddComponentParameter(27, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, EditTransaction));
            __builder.AddAttribute(28, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(29, "Edit transaction");
            }));
            __builder.CloseComponent();
        }

        if (TransactionActionEnabled[TransactionAction.AddNote])
        {
            __builder.OpenComponent<MenuItem>(30);
            __builder.AddComponentParameter(31, "Class", MenuItemClass);
            __builder.AddComponentParameter(32, "Icon", IconType.Comment);
            __builder.AddComponentParameter(33, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, OpenNotesDrawer));
            __builder.AddAttribute(34, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(35, "Add note");
            }));
            __builder.CloseComponent();
        }
        
        if (TransactionActionEnabled[TransactionAction.Split])
        {
            __builder.OpenComponent<MenuItem>(36);
            __builder.AddComponentParameter(37, "Class", MenuItemClass);
            __builder.AddComponentParameter(38, "Icon", IconType.Split);
            __builder.AddComponentParameter(39, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, SplitTransaction));
            // The split icon gets a 16x16 view box, which the other items here do not set.
            __builder.AddComponentParameter(40, "IconViewBox", "0 0 16 16");
            __builder.AddAttribute(41, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(42, "Split");
            }));
            __builder.CloseComponent();
        }

        if (TransactionActionEnabled[TransactionAction.CopyLink])
        {
            __builder.OpenComponent<MenuItem>(43);
            // No Class is passed here, unlike the other items, so this one uses MenuItem's own
            // default styling.
            __builder.AddComponentParameter(44, "Icon", IconType.Link);
            __builder.AddComponentParameter(45, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, CopyTransactionLinkToClipboard));
            __builder.AddAttribute(46, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(47, "Copy link");
            }));
            __builder.CloseComponent();
        }

        // Local fragment factory in which taxable is the current state and the label and click
        // target are its opposite. Passing true renders "Mark as non-taxable", and clicking calls
        // ChangeTransactionTaxability(false).
        RenderFragment GetTransactionTaxableMenuItem(bool taxable) => __builder2 =>
        {
            __builder2.OpenComponent<MenuItem>(48);
            // The class string joins an entry from FadeInAnimation with the same padding that
            // MenuItemClass holds.
            __builder2.AddComponentParameter(49, "Class", FadeInAnimation[(AnimationDuration)TransactionClassifierHeight] + " py-2 !px-2");
            __builder2.AddComponentParameter(50, "Icon", IconType.Taxable);
            // The lambda captures taxable, so each built item toggles relative to the value it was
            // rendered with until the next render rebuilds it.
            __builder2.AddComponentParameter(51, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangeTransactionTaxability(!taxable)));
            __builder2.AddAttribute(52, "ChildContent", (RenderFragment)(__builder3 =>
            {
                __builder3.AddMarkupContent(53, "\n            Mark as ");
                __builder3.AddContent(54, taxable ? "non-taxable" : "taxable");
            }));
            __builder2.CloseComponent();
        };

        if (TransactionActionEnabled[TransactionAction.ChangeTaxability])
        {
            // The override wins even if a loaded value is also present in state.
            if (TransactionTaxableOverriden.HasValue)
            {
                __builder.AddContent(55, GetTransactionTaxableMenuItem(TransactionTaxableOverriden.Value));
            }
            else if (TransactionDetailsState.Value.Taxable.TryGetValue(Transaction.Id, out var taxable) && taxable.LoadingValue == LoadingValue.Loaded)
            {
                __builder.AddContent(56, GetTransactionTaxableMenuItem(taxable.Taxable));
            }
            else
            {
                // The placeholder pairs a circle and a text bar in the shape of the icon and label
                // until the taxable value arrives.
                __builder.OpenElement(57, "div");
                __builder.AddAttribute(58, "class", "px-3.5 flex items-center");
                __builder.OpenComponent<Skeleton>(59);
                __builder.AddComponentParameter(60, "SkeletonType", SkeletonType.Circle);
                __builder.AddComponentParameter(61, "Height", "h-5");
                __builder.AddComponentParameter(62, "Width", "w-6");
                __builder.CloseComponent();
                __builder.AddMarkupContent(63, "\n                ");
                __builder.OpenComponent<Skeleton>(64);
                __builder.AddComponentParameter(65, "SkeletonType", SkeletonType.Text);
                __builder.AddComponentParameter(66, "Height", "h-5");
                __builder.AddComponentParameter(67, "Class", "ml-1");
                __builder.CloseComponent();
                __builder.CloseElement();
            }
        }

        if (TransactionActionEnabled[TransactionAction.Ignore])
        {
            __builder.OpenComponent<MenuItem>(68);
            __builder.AddComponentParameter(69, "Class", MenuItemClass);
            __builder.AddComponentParameter(70, "Icon", IconType.Missing);
            // Ignore and Include share ToggleTransactionIgnored; which of the two appears depends
            // only on TransactionActionEnabled.
            __builder.AddComponentParameter(71, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleTransactionIgnored));
            __builder.AddComponentParameter(72, "DisplayType", DisplayType.Danger);
            __builder.AddAttribute(73, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(74, "Ignore");
            }));
            __builder.CloseComponent();
        }

        if (TransactionActionEnabled[TransactionAction.Include])
        {
            __builder.OpenComponent<MenuItem>(75);
            __builder.AddComponentParameter(76, "Class", MenuItemClass);
            __builder.AddComponentParameter(77, "Icon", IconType.Add);
            __builder.AddComponentParameter(78, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, ToggleTransactionIgnored));
            __builder.AddAttribute(79, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(80, "Include");
            }));
            __builder.CloseComponent();
        }

        if (TransactionActionEnabled[TransactionAction.Delete])
        {
            __builder.OpenComponent<MenuItem>(81);
            __builder.AddComponentParameter(82, "Class", MenuItemClass);
            __builder.AddComponentParameter(83, "Icon", IconType.Delete);
            __builder.AddComponentParameter(84, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, DeleteTransaction));
            __builder.AddComponentParameter(85, "DisplayType", DisplayType.Danger);
            __builder.AddAttribute(86, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.AddContent(87, "Delete");
            }));
            __builder.CloseComponent();
        }

        // This uses the same condition as the change-classification item, so the popover exists
        // exactly when that item can open it.
        if (TransactionActionEnabled[TransactionAction.ChangeClassification])
        {
            __builder.OpenComponent<Popover>(88);
            __builder.AddComponentParameter(89, "Class", TransactionClassifierClass);
            __builder.AddComponentParameter(90, "Style", _transactionClassifierStyle);
            __builder.AddComponentParameter(91, "Open", _transactionClassifierVisible);
            // Two-way binding for Open: when the popover closes itself, false is written back so
            // the next click starts from a closed state.
            __builder.AddComponentParameter(92, "OpenChanged", EventCallback.Factory.Create<bool>(this, __value => _transactionClassifierVisible = __value));
            __builder.AddAttribute(93, "ChildContent", (RenderFragment)(__builder2 =>
            {
                __builder2.OpenComponent<Features.Individual.Common.Transactions.Components.TransactionClassifier.TransactionClassifier>(94);
                __builder2.AddComponentParameter(95, "IsClassificationEnabled", true);
                __builder2.AddComponentParameter(96, "ShowCancelButton", true);
                // A classification save hides the popover; the bool supplied by the callback is
                // not read by HideTransactionClassifier.
                __builder2.AddComponentParameter(97, "OnClassificationSave", EventCallback.Factory.Create<bool>(this, HideTransactionClassifier));
                __builder2.CloseComponent();
            }));
            __builder.CloseComponent();
        }
        __builder.CloseElement();
    }
}
