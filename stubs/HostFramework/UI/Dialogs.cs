// Stand-in for the ERP host's UI kit (MyApp.BlazorComponents: dialogs, toolbars, validation flyout, toast, account selector).
using Blazored.Toast;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MyApp.Application.Features.CompteFeatures.Projections;

namespace MyApp.BlazorComponents.DialogsWindows
{
    public abstract class AdsMessagePopupBase : ComponentBase
    {
        [Parameter] public bool Visible { get; set; }
        [Parameter] public string HeaderText { get; set; }
        [Parameter] public string BodyText { get; set; }
        [Parameter] public string PrimaryText { get; set; }
        [Parameter] public string SecondaryText { get; set; }
        [Parameter] public EventCallback<bool> OnClickPrimary { get; set; }
        [Parameter] public EventCallback<bool> OnClickSecondary { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Visible) return;
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ads-popup ads-message-popup");
            builder.AddAttribute(2, "role", "dialog");
            builder.OpenElement(3, "h4");
            builder.AddContent(4, HeaderText);
            builder.CloseElement();
            builder.OpenElement(5, "p");
            builder.AddContent(6, BodyText);
            builder.CloseElement();
            Boto(builder, 7, "primary", PrimaryText, OnClickPrimary, true);
            Boto(builder, 12, "secondary", SecondaryText, OnClickSecondary, false);
            builder.CloseElement();
        }

        private void Boto(RenderTreeBuilder builder, int sequence, string name, string text, EventCallback<bool> click, bool value)
        {
            builder.OpenElement(sequence, "button");
            builder.AddAttribute(sequence + 1, "type", "button");
            builder.AddAttribute(sequence + 2, "name", name);
            builder.AddAttribute(sequence + 3, "onclick", EventCallback.Factory.Create(this, () => click.InvokeAsync(value)));
            builder.AddContent(sequence + 4, text);
            builder.CloseElement();
        }
    }

    public class AdsMessagePopup : AdsMessagePopupBase { }

    public class AdsDeleteMessagePopup : AdsMessagePopupBase { }

    public class AdsFormPopup : ComponentBase
    {
        [Parameter] public bool Visible { get; set; }
        [Parameter] public string HeaderText { get; set; }
        [Parameter] public EventCallback<PopupClosingEventArgs> OnClosing { get; set; }
        [Parameter] public EventCallback<bool> OnSaving { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!Visible) return;
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ads-popup ads-form-popup");
            builder.AddAttribute(2, "role", "dialog");
            builder.OpenElement(3, "h4");
            builder.AddContent(4, HeaderText);
            builder.OpenElement(5, "button");
            builder.AddAttribute(6, "type", "button");
            builder.AddAttribute(7, "name", "close-popup");
            builder.AddAttribute(8, "onclick", EventCallback.Factory.Create(this, () => OnClosing.InvokeAsync(new PopupClosingEventArgs())));
            builder.AddContent(9, "×");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddContent(10, ChildContent);
            builder.CloseElement();
        }
    }
}

namespace MyApp.BlazorComponents.Navigation
{
    public class AdsPageToolbar : ComponentBase
    {
        [Parameter] public string Title { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ads-toolbar");
            builder.OpenElement(2, "strong");
            builder.AddContent(3, Title);
            builder.CloseElement();
            builder.AddContent(4, ChildContent);
            builder.CloseElement();
        }
    }

    public class AdsPopupToolbar : ComponentBase
    {
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ads-toolbar");
            builder.AddContent(2, ChildContent);
            builder.CloseElement();
        }
    }
}

namespace MyApp.BlazorComponents
{
    public class ValidationFlyout : ComponentBase
    {
        [Parameter] public bool IsOpen { get; set; }
        [Parameter] public EventCallback FlyoutIsClosed { get; set; }
        [Parameter] public RenderFragment ChildContent { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            if (!IsOpen) return;
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ads-validation-flyout");
            builder.AddContent(2, ChildContent);
            builder.OpenElement(3, "button");
            builder.AddAttribute(4, "type", "button");
            builder.AddAttribute(5, "name", "close-flyout");
            builder.AddAttribute(6, "onclick", FlyoutIsClosed);
            builder.AddContent(7, "×");
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}

namespace MyApp.BlazorComponents.AdsToast
{
    public class AdsToast : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<BlazoredToasts>(0);
            builder.CloseComponent();
        }
    }
}

namespace MyApp.CBComponents.Compte
{
    // Shows the chosen account; its button lists the accounts the delegate gives, one click chooses one.
    public class AdsCompteSelector : ComponentBase
    {
        public delegate Task<IEnumerable<CompteMinimalRes>> MyDropDownDelegate();

        private IEnumerable<CompteMinimalRes> _comptes;

        [Parameter] public string PopupTitle { get; set; }
        [Parameter] public bool ReadOnly { get; set; }
        [Parameter] public MyDropDownDelegate MyDropDownAsync { get; set; }
        [Parameter] public CompteMinimalRes Value { get; set; }
        [Parameter] public EventCallback<CompteMinimalRes> ValueChanged { get; set; }
        [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

        private async Task ObreAsync() => _comptes = await MyDropDownAsync();

        private async Task TriaAsync(CompteMinimalRes compte)
        {
            _comptes = null;
            await ValueChanged.InvokeAsync(compte);
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "ads-compte-selector");
            builder.AddMultipleAttributes(2, Attributes);
            builder.OpenElement(3, "input");
            builder.AddAttribute(4, "readonly", true);
            builder.AddAttribute(5, "value", Value is null ? string.Empty : $"{Value.CodiCompte} {Value.NomCompte}");
            builder.CloseElement();
            builder.OpenElement(6, "button");
            builder.AddAttribute(7, "type", "button");
            builder.AddAttribute(8, "name", "obrir-comptes");
            builder.AddAttribute(9, "disabled", ReadOnly);
            builder.AddAttribute(10, "onclick", EventCallback.Factory.Create(this, ObreAsync));
            builder.AddContent(11, "…");
            builder.CloseElement();
            if (_comptes is not null)
            {
                builder.OpenElement(12, "div");
                builder.AddAttribute(13, "class", "ads-popup");
                builder.OpenElement(14, "h4");
                builder.AddContent(15, PopupTitle);
                builder.CloseElement();
                foreach (var compte in _comptes)
                {
                    builder.OpenElement(16, "button");
                    builder.AddAttribute(17, "type", "button");
                    builder.AddAttribute(18, "name", $"compte-{compte.CodiCompte}");
                    builder.AddAttribute(19, "onclick", EventCallback.Factory.Create(this, () => TriaAsync(compte)));
                    builder.AddContent(20, $"{compte.CodiCompte} {compte.NomCompte}");
                    builder.CloseElement();
                }
                builder.CloseElement();
            }
            builder.CloseElement();
        }
    }
}
