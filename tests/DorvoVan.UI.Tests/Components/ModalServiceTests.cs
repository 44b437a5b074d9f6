using Bunit;
using DorvoVan.UI.Blazor.Components.Enums;
using DorvoVan.UI.Blazor.Components.Services.Modal;
using DorvoVan.UI.Blazor.Components.Services.Modal.Abstractions;
using DorvoVan.UI.Blazor.Components.Services.Modal.Base;
using DorvoVan.UI.Blazor.Components.Services.Modal.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging.Abstractions;
using Microsoft.Extensions.Options;
using Xunit;

namespace DorvoVan.UI.Tests.Components;

public class ModalServiceTests
{
    public sealed record Question(string Text);

    /// <summary>A confirm dialog as the pages write them: the button answers true, closing answers false.</summary>
    public sealed class ConfirmModal : ModalParametersBase<Question, bool>
    {
        [Parameter]
        public override Question? Param { get; set; }

        public override void OnClose() => SetResult(false);

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetResult(true)));
            builder.AddContent(2, Param?.Text);
            builder.CloseElement();
        }
    }

    private static (BunitContext, ModalService) Context()
    {
        var context = new BunitContext();
        var service = new ModalService(Options.Create(new ModalOptions { AnimationDuration = AnimationDuration.ExtraShort }), NullLogger<ModalService>.Instance);
        context.Services.AddSingleton<IModalService>(service);
        return (context, service);
    }

    private static async Task Eventually(Func<bool> condition)
    {
        for (var i = 0; i < 250 && !condition(); i++)
        {
            await Task.Delay(20);
        }

        Assert.True(condition());
    }

    [Theory]
    [InlineData(true, true)]
    [InlineData(false, false)]
    public async Task Caller_gets_the_answer_or_false_on_close_and_the_modal_leaves(bool confirm, bool expected)
    {
        var (context, service) = Context();
        using var _ = context;
        var answer = service.Show<ConfirmModal, Question, bool>(new Question("Delete?"));
        var rendered = context.Render(service.ModalReference!.Render());

        if (confirm)
        {
            rendered.Find("button").Click();
        }
        else
        {
            await service.Close(handleOnClose: true);
        }

        Assert.Equal(expected, await answer.WaitAsync(TimeSpan.FromSeconds(5)));
        await Eventually(() => service.ModalReferenceCount == 0);
        Assert.Null(service.ModalReference);
    }

    [Fact]
    public async Task Queued_modals_are_shown_one_at_a_time_with_their_own_parameter()
    {
        var (context, service) = Context();
        using var _ = context;
        var first = service.Show<ConfirmModal, Question, bool>(new Question("First?"));
        var second = service.Show<ConfirmModal, Question, bool>(new Question("Second?"));
        Assert.Equal(2, service.ModalReferenceCount);

        var rendered = context.Render(service.ModalReference!.Render());
        Assert.Equal("First?", rendered.Find("button").TextContent);
        rendered.Find("button").Click();
        Assert.True(await first.WaitAsync(TimeSpan.FromSeconds(5)));
        await Eventually(() => service.ModalReferenceCount == 1);

        rendered = context.Render(service.ModalReference!.Render());
        Assert.Equal("Second?", rendered.Find("button").TextContent);
        Assert.False(second.IsCompleted);
    }

    [Fact]
    public async Task Two_closes_at_once_close_only_the_modal_on_screen_and_the_next_one_stays()
    {
        var (context, service) = Context();
        using var _ = context;
        var first = service.Show<ConfirmModal, Question, bool>(new Question("First?"));
        var second = service.Show<ConfirmModal, Question, bool>(new Question("Second?"));

        await Task.WhenAll(service.Close().AsTask(), service.Close().AsTask());

        Assert.Equal(1, service.ModalReferenceCount);
        var rendered = context.Render(service.ModalReference!.Render());
        Assert.Equal("Second?", rendered.Find("button").TextContent);
        rendered.Find("button").Click();
        Assert.True(await second.WaitAsync(TimeSpan.FromSeconds(5)));
    }
}
