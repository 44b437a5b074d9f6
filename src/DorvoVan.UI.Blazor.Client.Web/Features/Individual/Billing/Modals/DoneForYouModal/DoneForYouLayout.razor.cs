/*
 * Renders a long marketing page for a paid assisted service. It starts with an intro header and
 * checkmark points. Over a full-width background image it then shows four alternating
 * image-and-text steps, a sign-up card with a questionnaire button and a list of team tasks, an
 * FAQ component, and a testimonial with a review showcase. BuildRenderTree lays out the page and
 * calls two static helpers, RenderStep and RenderTeamTask, for the repeated blocks. Each helper
 * call is wrapped in its own render region because the helpers restart their sequence numbers at
 * zero. The component holds no mutable state of its own, so every render emits the same tree.
 */
using DorvoVan.UI.Blazor.Client.Web.Common.Components;
using DorvoVan.UI.Blazor.Client.Web.Features.Individual.Common.Checkout.Components;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using ButtonComponent = DorvoVan.UI.Blazor.Components.Common.Buttons.Button;
using DisplayType = DorvoVan.UI.Common.Enums.DisplayType;
using IconComponent = DorvoVan.UI.Blazor.Components.Common.Icon.Icon;
using IconType = DorvoVan.UI.Common.Enums.IconType;
using Size = DorvoVan.UI.Blazor.Components.Enums.Size;
using Target = DorvoVan.UI.Blazor.Components.Enums.Target;

namespace DorvoVan.UI.Blazor.Client.Web.Features.Individual.Billing.Modals.DoneForYouModal;

public class DoneForYouLayout : StatefulComponent
{
	/// <summary>
	/// External questionnaire link, passed to the sign-up button as its Link along with
	/// Target.Blank.
	/// </summary>
	private const string QuestionnaireURL = "https://form.typeform.com/to/NqUjFzVP";

	/// <summary>
	/// Shared style strings for each step card built by RenderStep; the first step replaces the
	/// header class with its own string.
	/// </summary>
	private const string CardClass = "grid grid-cols-1 md:grid-cols-2 gap-x-12 items-center py-16 md:py-32 px-4 md:px-12";
	private const string CardContentClass = "flex flex-col gap-y-6 max-w-112";
	private const string CardHeaderClass = "text-3xl md:text-4xl text-gray-950 font-medium pt-4";
	private const string CardTextClass = "text-lg md:text-xl !leading-8 text-gray-900 font-normal pb-4";
	private const string CardImageClass = "object-fill mx-auto pb-4";

	/// <summary>
	/// Styles the round check icon beside each row drawn by RenderTeamTask.
	/// </summary>
	private const string TeamTaskIconClass = "bg-success-600 border border-success-600 rounded-full text-white mr-2.5";

	/// <summary>
	/// Short points shown beside check icons under the intro text; adding an entry adds one more
	/// icon-and-text pair to the same row.
	/// </summary>
	private readonly string[] _checkmarkItems =
		new[]
			{
				"$300/hr",
				"The average client takes between 2-8 hours to complete"
			};

	protected override void BuildRenderTree(RenderTreeBuilder builder)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", "flex flex-col items-center text-center max-w-178 mb-1 pb-8 md:pb-16");

		builder.OpenElement(2, "h3");
		builder.AddAttribute(3, "class", "font-semibold text-lg text-gray-600 uppercase text-neutral-1200 leading-none");
		builder.AddContent(4, "DorvoVan Done for You");
		builder.CloseElement();

		builder.OpenElement(5, "h2");
		builder.AddAttribute(6, "class", "font-medium text-5xl text-gray-950 pt-4.5 pb-3 text-neutral-1200");
		builder.AddContent(7, "Need a helping hand?");
		builder.CloseElement();

		builder.OpenElement(8, "div");
		builder.AddAttribute(9, "class", "pb-4 font-normal text-2xl text-gray-900 leading-8 text-neutral-1100");
		builder.AddContent(10, "Work 1-on-1 with a dedicated DorvoVan expert who will import and classify your data for you.");
		builder.CloseElement();

		builder.OpenElement(11, "div");
		builder.AddAttribute(12, "class", "flex flex-col md:flex-row text-xl text-neutral-1100 text-left leading-none items-start md:items-center mb-1 gap-y-2 md:gap-x-5");
		// Every item reuses sequence numbers 13 to 20, so the diff matches these rows by position.
		foreach (var item in _checkmarkItems)
		{
			builder.OpenElement(13, "div");
			builder.AddAttribute(14, "class", "flex flex-row items-center gap-x-3 md:gap-x-1");
			builder.OpenComponent<IconComponent>(15);
			builder.AddComponentParameter(16, "Type", IconType.Check);
			builder.AddComponentParameter(17, "Size", (Size?)Size.Large);
			builder.AddComponentParameter(18, "Class", "bg-success-600 border border-success-600 rounded-full text-white flex-shrink-0");
			builder.CloseComponent();
			builder.OpenElement(19, "span");
			builder.AddContent(20, item);
			builder.CloseElement();
			builder.CloseElement();
		}
		builder.CloseElement();

		// Closes the intro container opened at sequence 0; everything after it belongs to the
		// separate relative container.
		builder.CloseElement();

		// The relative wrapper holds the background image, and the absolutely positioned div
		// inside it lays all the remaining content over that image.
		builder.OpenElement(21, "div");
		builder.AddAttribute(22, "class", "relative h-full");
		builder.AddMarkupContent(23, "<div class=\"w-screen\"><img src=\"/assets/individual/done_for_you/row.svg\" alt class=\"w-full\"></div>");

		builder.OpenElement(24, "div");
		builder.AddAttribute(25, "class", "absolute");
		builder.OpenElement(26, "div");
		builder.AddAttribute(27, "class", "flex flex-col pt-1 mt-20 pb-20 items-center px-4 md:px-16");

		builder.OpenElement(28, "h2");
		builder.AddAttribute(29, "class", CardHeaderClass);
		builder.AddContent(30, "How it Works");
		builder.CloseElement();

		// RenderStep numbers its frames from 0, so this region gives the call its own sequence
		// scope. Without it, those numbers would clash with this method's numbers or with another
		// step's during diffing.
		builder.OpenRegion(31);
		// The steps pass true, false, true, false for imageFirst, so the image switches sides from
		// one card to the next. This first step also uses a header class that adds max-w-xs.
		RenderStep(
			builder,
			"Fill Out Our Questionnaire",
			"text-3xl md:text-4xl text-gray-950 font-medium pt-4 max-w-xs",
			"After signing up for DorvoVan Done For You, our team will send you a questionnaire to learn more about your crypto transaction history and to confirm if it is a good fit to work together (users with certain transaction history types we cannot support). ",
			"/assets/individual/expert_review/questionnaire.svg",
			true);
		builder.CloseRegion();

		builder.OpenRegion(32);
		RenderStep(
			builder,
			"Get a Custom Quote",
			CardHeaderClass,
			"Our team of experts will evaluate your crypto transaction history and provide you with a custom quote for your case.",
			"/assets/individual/done_for_you/morgan_quote.svg",
			false);
		builder.CloseRegion();

		builder.OpenRegion(33);
		RenderStep(
			builder,
			"Import Your Data",
			CardHeaderClass,
			"Once you complete an initial $500 prepayment (which goes towards the first 2 hours of work), our team will begin importing and classifying your data on your behalf. At any point during this process you can sit for up to two 30 minute consultation calls with our team.",
			"/assets/individual/done_for_you/transactions.svg",
			true);
		builder.CloseRegion();

		builder.OpenRegion(34);
		RenderStep(
			builder,
			"Receive Your Crypto Tax Reports",
			CardHeaderClass,
			"Once we have finished reconciling your data, we will prepare your crypto tax reports and discuss them with you. Our team can send your tax reports to a tax professional of your choice or advise you on importing your tax documents into a service like TurboTax.",
			"/assets/individual/done_for_you/chart.svg",
			false);
		builder.CloseRegion();

		// Sign-up block: a heading and text, then a card split into a questionnaire half and a
		// team-task half. The halves stack on small screens and sit side by side from md up.
		builder.OpenElement(35, "div");
		builder.AddAttribute(36, "class", "flex flex-col items-center py-12 mb-4");
		builder.AddMarkupContent(37, "<div class=\"text-[42px] text-gray-950 font-medium leading-snug pt-4\">Sign Up Now</div>");
		builder.AddMarkupContent(38, "<div class=\"md:w-170 text-xl text-neutral-1100 text-center font-normal leading-7 pt-8 pb-11 px-4\">Purchasing our Done For You program provides you with all the standard benefits of our other pricing plans, PLUS the peace of mind that comes from knowing a qualified expert is handling your data.</div>");

		builder.OpenElement(39, "div");
		builder.AddAttribute(40, "class", "bg-white flex flex-col md:flex-row items-center border rounded-lg max-w-[53rem] shadow-lg");

		builder.OpenElement(41, "div");
		builder.AddAttribute(42, "class", "basis-1/2 md:border-r border-b md:border-b-0 border-gray-200 p-6 md:p-16 text-center");
		builder.AddMarkupContent(43, "<div class=\"text-[1.5rem] font-medium\">Fill out our Done For You questionnaire</div>");
		builder.AddMarkupContent(44, "<div class=\"text-lg pt-3.5 pb-6\">If you’re feeling overwhelmed this tax season, let us help! Fill out our Done For You questionnaire and get a custom quote for your account from our team</div>");
		// The button receives the questionnaire link with Target.Blank, and its label comes
		// through the ChildContent fragment.
		builder.OpenComponent<ButtonComponent>(45);
		builder.AddComponentParameter(46, "DisplayType", (DisplayType?)DisplayType.Primary);
		builder.AddComponentParameter(47, "Size", (Size?)Size.Large);
		builder.AddComponentParameter(48, "Target", Target.Blank);
		builder.AddComponentParameter(49, "Link", QuestionnaireURL);
		builder.AddComponentParameter(50, "Class", "mt-6");
		builder.AddComponentParameter(51, "ChildContent", (RenderFragment)(content => content.AddContent(52, "Fill out questionnaire")));
		builder.CloseComponent();
		builder.CloseElement();

		builder.OpenElement(53, "div");
		builder.AddAttribute(54, "class", "basis-1/2 flex flex-col p-16");
		builder.AddMarkupContent(55, "<div class=\"pb-4 font-semibold\">Our team will:</div>");

		// Each task row is wrapped in a region for the same reason as the step cards. The first
		// three rows add bottom padding and the last does not, so the list ends flush.
		builder.OpenRegion(56);
		RenderTeamTask(builder, "Import your data", "flex flex-row pb-4.5");
		builder.CloseRegion();

		builder.OpenRegion(57);
		RenderTeamTask(builder, "Clean up your transactions", "flex flex-row pb-4.5");
		builder.CloseRegion();

		builder.OpenRegion(58);
		RenderTeamTask(builder, "Categorize your transactions", "flex flex-row pb-4.5");
		builder.CloseRegion();

		builder.OpenRegion(59);
		RenderTeamTask(builder, "Provide finalized tax reports", "flex flex-row");
		builder.CloseRegion();

		// These three closes end, in order, the team-task half, the split card and the sign-up
		// block.
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();

		// The FAQ component is added with no parameters.
		builder.OpenComponent<DoneForYouFAQ>(60);
		builder.CloseComponent();

		// Testimonial block with a fixed quote, its author line and a review showcase below them.
		builder.OpenElement(61, "div");
		builder.AddAttribute(62, "class", "flex flex-col items-center bg-primary-100 p-4 md:p-16 max-w-[77.375rem]");
		builder.AddMarkupContent(63, "<img src=\"/assets/individual/expert_review/customer.png\" alt class=\"w-[5.75rem] h-[5.75rem]\">");
		builder.AddMarkupContent(64, "<div class=\"text-[1.25rem] text-neutral-1200 text-center font-medium leading-9 pt-10 pb-6 max-w-[54.75rem]\">I was at such a loss when it came to my 2021 taxes so I decided to purchase the expert review and it was worth every single dime! They save me so much moneyon my tax bill and Morgan was so knowledgeable and helpful throughout the process. Highly recommend this if you are overwhelmed with your crypto transactions!</div>");
		builder.AddMarkupContent(65, "<div class=\"text-xl leading-8 pb-8\">T.R. Hollis</div>");
		builder.OpenComponent<TrustpilotShowcase>(66);
		builder.AddComponentParameter(67, "TextLinkClass", "text-xl pt-4");
		builder.CloseComponent();
		builder.CloseElement();

		// Closes, in order, the inner column, the absolute overlay and the relative wrapper opened
		// after the intro.
		builder.CloseElement();
		builder.CloseElement();
		builder.CloseElement();
	}

	/// <summary>
	/// Emits one step card: an image and a text column inside a two-column grid. imageFirst decides
	/// whether the image is emitted before or after the text. The two image branches use distinct
	/// sequence numbers (2 to 5 and 14 to 17), so flipping the flag on an existing card is seen by
	/// the diff as removing one image and adding another, not as moving it. The alt attribute is
	/// added with no value, as in the fixed image markup elsewhere on the page.
	/// </summary>
	private static void RenderStep(RenderTreeBuilder builder, string header, string headerClass, string text, string image, bool imageFirst)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", CardClass);

		if (imageFirst)
		{
			builder.OpenElement(2, "img");
			builder.AddAttribute(3, "class", CardImageClass);
			builder.AddAttribute(4, "src", image);
			builder.AddAttribute(5, "alt");
			builder.CloseElement();
		}

		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", CardContentClass);
		builder.OpenElement(8, "h3");
		builder.AddAttribute(9, "class", headerClass);
		builder.AddContent(10, header);
		builder.CloseElement();
		builder.OpenElement(11, "p");
		builder.AddAttribute(12, "class", CardTextClass);
		builder.AddContent(13, text);
		builder.CloseElement();
		builder.CloseElement();

		if (!imageFirst)
		{
			builder.OpenElement(14, "img");
			builder.AddAttribute(15, "class", CardImageClass);
			builder.AddAttribute(16, "src", image);
			builder.AddAttribute(17, "alt");
			builder.CloseElement();
		}

		builder.CloseElement();
	}

	/// <summary>
	/// Emits one row with a medium check icon and the task text; rowClass lets the caller drop the
	/// bottom padding on the last row. Sequence numbers start at 0, so each call must sit in its
	/// own region.
	/// </summary>
	private static void RenderTeamTask(RenderTreeBuilder builder, string task, string rowClass)
	{
		builder.OpenElement(0, "div");
		builder.AddAttribute(1, "class", rowClass);
		builder.OpenComponent<IconComponent>(2);
		builder.AddComponentParameter(3, "Type", IconType.Check);
		builder.AddComponentParameter(4, "Size", (Size?)Size.Medium);
		builder.AddComponentParameter(5, "Class", TeamTaskIconClass);
		builder.CloseComponent();
		builder.OpenElement(6, "div");
		builder.AddAttribute(7, "class", "text-lg text-neutral-1200 leading-none");
		builder.AddContent(8, task);
		builder.CloseElement();
		builder.CloseElement();
	}
}
