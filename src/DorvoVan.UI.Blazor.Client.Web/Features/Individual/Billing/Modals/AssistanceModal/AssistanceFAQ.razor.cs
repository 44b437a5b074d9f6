/*
 * Renders a fixed set of question-and-answer pairs as collapsible panels under a centred heading,
 * in a one-column grid that becomes two columns at the md breakpoint. The list is built once in
 * the constructor and only read while rendering, where each entry becomes one expansion panel
 * whose header and body are passed in as render fragments.
 */
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ExpansionPanelComponent = DorvoVan.UI.Blazor.Components.Common.ExpansionPanel.ExpansionPanel;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.AssistanceModal;

public class AssistanceFAQ : ComponentBase
{
	/// <summary>
	/// Filled in the constructor and never changed afterwards, so every render produces the same
	/// four panels in the same order.
	/// </summary>
	private List<Question> _questions;

	public AssistanceFAQ()
	{
		_questions =
			new List<Question>
				{
					new Question
						{
							Header = "Can you help me import my transactions?",
							Body = "Yes. With DorvoVan Done For You ($300/hr), our team will work with you to get the transactions needed to complete your taxes. We will handle importing your data.",
						},
					new Question
						{
							Header = "Can you review everything to make sure I did things correctly?",
							Body = "Yes. The Expert Review is a 1:1 check of your account. You will be assigned a DorvoVan expert who will do a complete review of your account.",
						},
					new Question
						{
							Header = "Do you offer a white glove service?",
							Body = "Yes. DorvoVan’s Done For You offering ($300/hr) is a white glove service in which our team will handle importing your data, classifying your transactions, and generating finalized tax reports.",
						},
					new Question
						{
							Header = "Can you file my taxes for me?",
							Body = "Yes! DorvoVan tax professionals can handle filing your full tax return, including non-crypto related income.",
						},
				};
	}

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.AddMarkupContent(0, "<h3 class=\"text-[2rem] text-gray-950 font-medium pb-8 text-center\">Frequently Asked Questions</h3>");
		builder.OpenElement(1, "div");
		builder.AddAttribute(2, "class", "grid grid-cols-1 md:grid-cols-2 gap-6 pb-44");

		// Each pass reuses sequence numbers 3 to 14, and no key is set, so panels are matched to
		// earlier renders by position.
		foreach (var question in _questions)
		{
			builder.OpenComponent<ExpansionPanelComponent>(3);
			builder.AddComponentParameter(4, "ShowDivisor", false);
			builder.AddComponentParameter(5, "HeaderClass", "p-8");
			builder.AddComponentParameter(6, "Class", "h-min");
			// The lambda captures the foreach variable, which is a fresh variable on each
			// iteration, so each fragment shows its own question.
			builder.AddComponentParameter(7, "Header", (RenderFragment)(header =>
			{
				header.OpenElement(8, "div");
				header.AddAttribute(9, "class", "text-[1.25rem] text-gray-950 font-medium");
				header.AddContent(10, question.Header);
				header.CloseElement();
			}));
			builder.AddComponentParameter(11, "Body", (RenderFragment)(body =>
			{
				body.OpenElement(12, "div");
				body.AddAttribute(13, "class", "text-lg leading-[1.44rem] text-gray-950 font-normal px-8 pb-8");
				// The cast makes the body render as raw markup rather than encoded text, unlike
				// the header, which goes in as a plain string.
				body.AddContent(14, (MarkupString)question.Body);
				body.CloseElement();
			}));
			builder.CloseComponent();
		}

		builder.CloseElement();
	}
}

/// <summary>
/// Init-only properties default to empty strings, so an entry built without one of them renders
/// blank rather than null.
/// </summary>
class Question
{
	public string Header { get; init; } = string.Empty;
	public string Body { get; init; } = string.Empty;
}
