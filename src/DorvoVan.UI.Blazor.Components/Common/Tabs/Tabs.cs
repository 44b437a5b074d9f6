/*
 * Renders a tab strip whose headers are built from the TabPanel children registered into it, and
 * tracks which panel is active. The component cascades itself to its children as a fixed value.
 * Each panel adds itself on initialization and removes itself on disposal, and the list order
 * gives the indexes. The active state is held both as an index, which is a two-way-bindable
 * parameter, and as the ActivePanel reference. The reference is derived from the index only after
 * the first render, because panels register during that render.
 */
using DorvoVan.UI.Blazor.Components.Base;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

// ReSharper disable InvertIf
namespace DorvoVan.UI.Blazor.Components.Common.Tabs
{
	public class Tabs : CLComponentBase, IDisposable
	{
		/// <summary>
		/// Shared by every header; GetTabHeaderClasses appends one status class to it.
		/// </summary>
		private const string CommonTabHeaderClasses = "tab relative cursor-pointer font-semibold pb-2.5 pt-2.5 pl-4 pr-7 h-10 text-lg whitespace-nowrap";

		/// <summary>
		/// Emitted after the tab markup. The .tabs:after rule draws a bottom line under the strip
		/// at z-index 11. The active tab sits at z-index 12 with a white bottom border, so it
		/// covers that line, and its ::before and ::after pseudo-elements draw its top-left corner
		/// and skewed right edge.
		/// </summary>
		private const string TabsStyle = """
			<style>
			    /** Display Tabs + Border **/
			    .tabs:before {
			      z-index: 11;
			    }

			    .tabs:after {
			      position: absolute;
			      content: "";
			      width: 100%;
			      bottom: 0;
			      left: 0;
			      border-bottom: 1px solid rgb(235, 239, 245);
			      z-index: 11;
			    }

			    .tabs .tab {
			        position: relative;
			        z-index: 10;
			    }

			    .tabs .tab.active {
			        z-index: 12;
			        border-bottom: 1px solid white;
			    }

			    /** Shape Tabs **/
			    .tab.active::before {
			        content: "";
			        position: absolute;
			        top: 0px;
			        bottom: -1px;
			        left: 0px;
			        width: 55%;
			        border-top-left-radius: 0.25rem;
			        border-top-width: 1px;
			        border-left-width: 1px;
			        border-color: rgba(235, 239, 245, var(--tw-border-opacity));
			        --tw-border-opacity: 1;
			        background-color: white;
			    }

			    .tab.active::after {
			        content: "";
			        position: absolute;
			        top: 0px;
			        right: 0.5rem;
			        bottom: -1px;
			        width: 50%;
			        transform: translateX(var(--tw-translate-x)) translateY(var(--tw-translate-y)) rotate(var(--tw-rotate)) skewX(var(--tw-skew-x)) skewY(var(--tw-skew-y)) scaleX(var(--tw-scale-x)) scaleY(var(--tw-scale-y));
			        border-top-right-radius: 0.5rem;
			        border-top-width: 1px;
			        border-right-width: 1px;
			        border-color: rgba(235, 239, 245, var(--tw-border-opacity));
			        --tw-border-opacity: 1;
			        --tw-translate-x: 0;
			        --tw-translate-y: 0;
			        --tw-rotate: 0;
			        --tw-skew-y: 0;
			        --tw-scale-x: 1;
			        --tw-scale-y: 1;
			        --tw-skew-x: 24deg;
			        background-color: white;
			    }
			</style>
			""";

		/// <summary>
		/// Registration order; a panel's position here is the index used by ActivePanelIndex.
		/// </summary>
		private readonly List<TabPanel> _panels;

		/// <summary>
		/// Can hold an index set as a parameter before any panel has registered.
		/// </summary>
		private int _activePanelIndex;

		/// <summary>
		/// Set at the end of the first OnAfterRender. Until then, changing the index leaves
		/// ActivePanel alone, because panels may still be registering.
		/// </summary>
		private bool _isRendered;

		/// <summary>
		/// Once set, RemovePanel returns at once, so panels disposed along with the tabs change no
		/// state.
		/// </summary>
		private bool _isDisposed;

		[Parameter]
		public bool Border { get; set; } = true;

		public Tabs()
		{
			_panels = new List<TabPanel>();
			// A read-only view over the same list, so it reflects later additions and removals.
			Panels = _panels.AsReadOnly();
		}

		[Parameter]
		public RenderFragment? ChildContent { get; set; }

		[Parameter]
		public RenderFragment? HeaderContent { get; set; }

		[Parameter]
		public string? HeaderContentClass { get; set; }

		[Parameter]
		public string? HeaderClass { get; set; }

		[Parameter]
		public string? BodyClass { get; set; }

		[Parameter]
		public bool RenderAllTabs { get; set; }
		
		/// <summary>
		/// Equal values are ignored and raise no change callback. Otherwise the index is stored
		/// and, after the first render, ActivePanel is read from the list, which throws for an
		/// index out of range. For example, with A, B and C rendered, setting 2 makes C active and
		/// raises ActivePanelIndexChanged(2).
		/// </summary>
		[Parameter]
		public int ActivePanelIndex
		{
			get => _activePanelIndex;
			set
			{
				if (_activePanelIndex == value)
				{
					return;
				}

				_activePanelIndex = value;
				if (_isRendered)
				{
					ActivePanel = _panels[_activePanelIndex];
				}

                ActivePanelIndexChanged.InvokeAsync(value);
			}
		}

		[Parameter]
		public EventCallback<int> ActivePanelIndexChanged { get; set; }

		public IReadOnlyList<TabPanel> Panels { get; }

		public TabPanel? ActivePanel { get; private set; }
		
		public void ActivatePanel(TabPanel panel) => ActivatePanel(panel, null);

		/// <summary>
		/// The list indexer throws for an index out of range. Passing no mouse arguments means the
		/// panel's OnClick is not raised.
		/// </summary>
		public void ActivatePanel(int index)
		{
			var panel = _panels[index];
			ActivatePanel(panel, null);
		}
		
		internal void AddPanel(TabPanel tabPanel)
		{
			_panels.Add(tabPanel);
			// The first panel becomes active so that something is selected before the first
			// OnAfterRender, which then re-resolves the active panel from the index.
			if (_panels.Count == 1)
			{
				ActivePanel = tabPanel;
			}

			StateHasChanged();
		}

		internal void SetPanelReference()
		{
			// Before the first render completes, OnAfterRender issues the redraw itself.
			if (_isRendered)
			{
				StateHasChanged();
			}
		}
		
		/// <summary>
		/// Keeps the same panel active when it can. For panels A, B and C: with C (2) active,
		/// removing C moves the index to 1 through the setter. With C active, removing A lowers the
		/// stored index to 1, so C stays active. With A (0) active, removing A leaves the index at
		/// 0, and B slides into it below.
		/// </summary>
		internal async Task RemovePanel(TabPanel tabPanel)
		{
			if (_isDisposed)
			{
				return;
			}

			var index = _panels.IndexOf(tabPanel);
			var newIndex = index;

			if (ActivePanelIndex == index && index == _panels.Count - 1)
			{
				// When the only panel is removed, newIndex stays 0 and the active reference is
				// cleared.
				newIndex = index > 0 ? index - 1 : 0;

				if (_panels.Count == 1)
				{
					ActivePanel = null;
				}
			}
			else if (_activePanelIndex > index)
			{
				// Later panels shift down by one. The field is lowered directly, bypassing the
				// setter, and bound callers are notified.
				_activePanelIndex--;
				await ActivePanelIndexChanged.InvokeAsync(_activePanelIndex);
			}

			if (index != newIndex)
			{
				// Goes through the setter so that ActivePanel follows after the first render and
				// the change is raised.
				ActivePanelIndex = newIndex;
			}

			_panels.Remove(tabPanel);
			// Handles removal of an active panel that was not last: the panel sliding into its
			// index becomes active.
			if (ActivePanel == tabPanel && _panels.Count > 0)
			{
				ActivePanel = _panels[_activePanelIndex];
			}

			StateHasChanged();
		}

		/// <summary>
		/// A disabled panel is ignored, with no callbacks and no change. OnActivated is raised only
		/// when the index actually changes. OnClick is raised on the now-active panel only for
		/// mouse clicks.
		/// </summary>
		private void ActivatePanel(TabPanel panel, MouseEventArgs? mouseEventArgs)
		{
			if (panel.Disabled)
			{
				return;
			}
			
			if (ActivePanelIndex != _panels.IndexOf(panel))
			{
				panel.OnActivated.InvokeAsync();
			}
			
			ActivePanelIndex = _panels.IndexOf(panel);

			if (mouseEventArgs is not null)
			{
				ActivePanel?.OnClick.InvokeAsync(mouseEventArgs);
			}
			
			StateHasChanged();
		}

		/// <summary>
		/// Resolves ActivePanel from an index that may have been set before any panel registered,
		/// then redraws so the headers show it.
		/// </summary>
		protected override void OnAfterRender(bool firstRender)
		{
			if (!firstRender)
			{
				return;
			}

			if (_panels.Count > 0)
			{
				ActivePanel = _panels[_activePanelIndex];
			}

			StateHasChanged();
			_isRendered = true;
		}

		public void Dispose()
		{
			if (_isDisposed)
			{
				return;
			}

			_isDisposed = true;
		}

		private string GetTabHeaderClasses(TabPanel panel)
		{
			var isSelected = panel == ActivePanel;
			var isDisabled = panel.Disabled;
			var isVisible = panel.Visible;

			// For a visible panel, disabled wins over selected: a disabled, selected, visible
			// panel gets "text-gray-600 cursor-not-allowed". Any invisible panel gets "hidden".
			var statusClass = (isDisabled, isSelected, isVisible) switch
			{
				(true, _, true) => "text-gray-600 cursor-not-allowed",
				(_, true, true) => "text-primary-400 active",
				(_, _, true) => "text-gray-700",
				(_, _, false) => "hidden",
			};

			return $"{CommonTabHeaderClasses} {statusClass}";
		}

		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			// Cascades this instance so that panels can reach their parent; IsFixed tells Blazor
			// the value never changes, so no change tracking is set up.
			builder.OpenComponent<CascadingValue<Tabs>>(0);
			builder.AddComponentParameter(1, "Value", this);
			builder.AddComponentParameter(2, "IsFixed", true);
			builder.AddComponentParameter(3, "ChildContent", (RenderFragment)BuildTabsContent);
			builder.CloseComponent();

			builder.AddMarkupContent(28, TabsStyle);
		}

		private void BuildTabsContent(RenderTreeBuilder builder)
		{
			builder.OpenElement(4, "div");
			builder.AddAttribute(5, "class", "flex flex-col " + Class);

			builder.OpenElement(6, "div");
			builder.AddAttribute(7, "class", "tabs relative flex " + HeaderClass);

			// One header div per panel, in registration order.
			foreach (var panel in _panels)
			{
				builder.OpenElement(8, "div");
				builder.AddAttribute(9, "class", GetTabHeaderClasses(panel));
				// Each lambda captures its own iteration's panel, so each header activates its own
				// panel.
				builder.AddAttribute(10, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, mouseEventArgs => ActivatePanel(panel, mouseEventArgs)));
				builder.AddElementReferenceCapture(11, reference => panel.TabPanelReference = reference);

				// The header content is rendered twice. An invisible span stays in flow and sizes
				// the header, and an absolutely positioned copy with the same padding is drawn
				// over it. A Title without HeaderContent is inserted as markup, not as encoded
				// text.
				builder.OpenElement(12, "span");
				builder.AddAttribute(13, "class", "opacity-0");
				if (panel.HeaderContent is not null)
				{
					builder.AddContent(14, panel.HeaderContent);
				}
				else
				{
					builder.AddContent(15, (MarkupString)panel.Title);
				}

				builder.CloseElement();

				builder.OpenElement(17, "div");
				builder.AddAttribute(18, "class", "absolute top-0 left-0 z-10 pb-2.5 pt-2.5 pl-4 pr-7 h-10");
				if (panel.HeaderContent is not null)
				{
					builder.AddContent(19, panel.HeaderContent);
				}
				else
				{
					builder.AddContent(20, (MarkupString)panel.Title);
				}

				builder.CloseElement();

				builder.CloseElement();
			}

			builder.CloseElement();

			if (HeaderContent is not null)
			{
				builder.OpenElement(21, "div");
				builder.AddAttribute(22, "class", HeaderContentClass);
				builder.AddContent(23, HeaderContent);
				builder.CloseElement();
			}

			builder.OpenElement(24, "div");
			// Border adds right, bottom and left borders only; the class list has no top border.
			builder.AddAttribute(25, "class", "w-full " + (Border ? "border-r border-b border-l border-gray-200" : null) + " " + BodyClass);
			builder.AddContent(26, ChildContent);
			builder.CloseElement();

			builder.CloseElement();
		}
	}
}
