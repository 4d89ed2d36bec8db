// Stand-in for the package DevExpress.Blazor, which no registry serves: each component renders plain working HTML
// (buttons click, tabs switch, groups fold, columns describe the grid and list editors that hold them).
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace DevExpress.Blazor;

// The columns a grid or a list editor holds, gathered as they are initialised.
internal sealed class ColumnRegistry
{
    public List<ComponentBase> Columns { get; } = new();
    public int Version { get; private set; }
    public void Add(ComponentBase column) { Columns.Add(column); Version++; }
    public void Remove(ComponentBase column) { Columns.Remove(column); Version++; }
}

public abstract class RegisteredColumn : ComponentBase, IDisposable
{
    [CascadingParameter] internal ColumnRegistry Registry { get; set; }

    protected override void OnInitialized() => Registry?.Add(this);

    protected override void BuildRenderTree(RenderTreeBuilder builder) { }

    public void Dispose() => Registry?.Remove(this);
}

public class DxListEditorColumn : RegisteredColumn
{
    [Parameter] public string FieldName { get; set; }
    [Parameter] public string Caption { get; set; }
    [Parameter] public string Width { get; set; }
}

public class DxGridDataColumn : RegisteredColumn
{
    [Parameter] public string Caption { get; set; }
    [Parameter] public string FieldName { get; set; }
    [Parameter] public string Width { get; set; }
    [Parameter] public int SortIndex { get; set; } = -1;
    [Parameter] public GridColumnSortOrder SortOrder { get; set; }
    [Parameter] public string DisplayFormat { get; set; }
}

public class DxGridCommandColumn : RegisteredColumn
{
    [Parameter] public string Width { get; set; }
    [Parameter] public bool NewButtonVisible { get; set; } = true;
    [Parameter] public RenderFragment<GridCommandColumnHeaderTemplateContext> HeaderTemplate { get; set; }
    [Parameter] public RenderFragment<GridCommandColumnCellDisplayTemplateContext> CellDisplayTemplate { get; set; }
}

public class DxLoadingPanel : ComponentBase
{
    [Parameter] public bool Visible { get; set; }
    [Parameter] public string Text { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public bool IsContentVisible { get; set; } = true;
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", CssClass);
        if (Visible)
        {
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "dx-loading-panel");
            builder.AddContent(4, Text);
            builder.CloseElement();
        }
        if (!Visible || IsContentVisible) builder.AddContent(5, ChildContent);
        builder.CloseElement();
    }
}

public class DxStackLayout : ComponentBase
{
    [Parameter] public string CssClass { get; set; }
    [Parameter] public Orientation Orientation { get; set; }
    [Parameter] public RenderFragment Items { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", CssClass);
        builder.AddAttribute(2, "style", Orientation == Orientation.Horizontal ? "display:flex" : "display:block");
        builder.AddContent(3, Items);
        builder.CloseElement();
    }
}

public class DxButton : ComponentBase
{
    [Parameter] public EventCallback<MouseEventArgs> Click { get; set; }
    [Parameter] public ButtonRenderStyle RenderStyle { get; set; }
    [Parameter] public string IconCssClass { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "class", $"dx-btn dx-btn-{RenderStyle.ToString().ToLowerInvariant()} {IconCssClass}");
        builder.AddMultipleAttributes(3, Attributes);
        builder.AddAttribute(4, "onclick", Click);
        // The button's text comes from the captured title attribute. The real DxButton shows its
        // Text parameter or child content, and this stub has neither.
        builder.AddContent(5, Attributes?.GetValueOrDefault("title"));
        builder.CloseElement();
    }
}

public class DxFormLayout : ComponentBase
{
    [Parameter] public CaptionPosition CaptionPosition { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", $"dx-form-layout dx-caption-{CaptionPosition.ToString().ToLowerInvariant()} {CssClass}");
        builder.AddContent(2, ChildContent);
        builder.CloseElement();
    }
}

public class DxFormLayoutTabPages : ComponentBase
{
    private int _pages;

    /// <summary>
    /// RenderMode is ignored here, so only the active page's content is ever rendered, whatever
    /// mode is passed. The real component can keep every tab's content rendered.
    /// </summary>
    [Parameter] public TabsRenderMode RenderMode { get; set; }
    [Parameter] public int ActiveTabIndex { get; set; }
    [Parameter] public EventCallback<int> ActiveTabIndexChanged { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    internal int Registra() => _pages++;

    internal async Task ActivaAsync(int index)
    {
        ActiveTabIndex = index;
        await ActiveTabIndexChanged.InvokeAsync(index);
        StateHasChanged();
    }

    // The pages draw their own headers; flex order puts every header before the active page's content.
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "dx-tabs");
        builder.AddAttribute(2, "style", "display:flex;flex-wrap:wrap");
        builder.OpenComponent<CascadingValue<DxFormLayoutTabPages>>(3);
        builder.AddComponentParameter(4, "Value", this);
        builder.AddComponentParameter(5, "IsFixed", true);
        builder.AddComponentParameter(6, "ChildContent", ChildContent);
        builder.CloseComponent();
        builder.CloseElement();
    }
}

public class DxFormLayoutTabPage : ComponentBase
{
    private int _index;

    [CascadingParameter] private DxFormLayoutTabPages Owner { get; set; }

    [Parameter] public string Caption { get; set; }
    [Parameter] public string Id { get; set; }
    [Parameter] public bool Visible { get; set; } = true;
    [Parameter] public int ColSpanMd { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void OnInitialized() => _index = Owner.Registra();

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!Visible) return;
        var activa = Owner.ActiveTabIndex == _index;
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", "button");
        builder.AddAttribute(2, "id", Id);
        builder.AddAttribute(3, "class", activa ? "dx-tab dx-tab-active" : "dx-tab");
        builder.AddAttribute(4, "style", "order:0");
        builder.AddAttribute(5, "onclick", EventCallback.Factory.Create(this, () => Owner.ActivaAsync(_index)));
        builder.AddContent(6, Caption);
        builder.CloseElement();
        if (activa)
        {
            builder.OpenElement(7, "div");
            builder.AddAttribute(8, "class", "dx-tab-content");
            builder.AddAttribute(9, "style", "order:1;width:100%");
            builder.AddContent(10, ChildContent);
            builder.CloseElement();
        }
    }
}

public class DxFormLayoutGroup : ComponentBase
{
    [Parameter] public int ColSpanMd { get; set; }
    [Parameter] public string Caption { get; set; }
    [Parameter] public RenderFragment<IFormLayoutGroupInfo> HeaderTemplate { get; set; }
    [Parameter] public RenderFragment Items { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter] public GroupExpandButtonDisplayMode ExpandButtonDisplayMode { get; set; }
    [Parameter] public LayoutAnimationType AnimationType { get; set; }
    [Parameter] public bool Expanded { get; set; } = true;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "fieldset");
        builder.AddAttribute(1, "class", "dx-group");
        // Width is a fixed share of twelve columns: ColSpanMd 6 gives width:50%, and 5 gives 41%
        // by integer division. The real layout sizes column spans responsively to the screen
        // width.
        builder.AddAttribute(2, "style", $"width:{ColSpanMd * 100 / 12}%");
        // The header template gets null here, unlike the real group, which passes an
        // IFormLayoutGroupInfo. A template that reads its context therefore fails with this stub.
        if (HeaderTemplate is not null) builder.AddContent(3, HeaderTemplate(null));
        else if (Caption is not null)
        {
            builder.OpenElement(4, "legend");
            builder.AddContent(5, Caption);
            builder.CloseElement();
        }
        // No expand button is drawn and AnimationType is ignored. The group folds only when the
        // Expanded parameter is passed as false.
        if (Expanded)
        {
            builder.AddContent(6, Items);
            builder.AddContent(7, ChildContent);
        }
        builder.CloseElement();
    }
}

public class DxToolbarItem : ComponentBase
{
    [Parameter] public bool BeginGroup { get; set; }
    [Parameter] public string Name { get; set; }
    [Parameter] public string IconCssClass { get; set; }
    [Parameter] public string Tooltip { get; set; }
    [Parameter] public string AdaptiveText { get; set; }
    [Parameter] public ToolbarItemAlignment Alignment { get; set; }
    [Parameter] public EventCallback<ToolbarItemClickEventArgs> Click { get; set; }
    [Parameter] public string Id { get; set; }
    [Parameter] public ButtonRenderStyle RenderStyle { get; set; }
    [Parameter] public ToolbarItemRenderStyleMode RenderStyleMode { get; set; }
    [Parameter] public bool Visible { get; set; } = true;
    [Parameter] public string Text { get; set; }
    [Parameter] public bool Enabled { get; set; } = true;
    [Parameter] public bool SubmitFormOnClick { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (!Visible) return;
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "type", SubmitFormOnClick ? "submit" : "button");
        builder.AddAttribute(2, "id", Id);
        builder.AddAttribute(3, "name", Name);
        builder.AddAttribute(4, "title", Tooltip);
        builder.AddAttribute(5, "class", $"dx-toolbar-item dx-btn-{RenderStyle.ToString().ToLowerInvariant()} {IconCssClass}");
        builder.AddAttribute(6, "style", Alignment == ToolbarItemAlignment.Right ? "float:right" : null);
        builder.AddAttribute(7, "disabled", !Enabled);
        // Click always gets an empty ToolbarItemClickEventArgs, not one describing the clicked
        // item as the real toolbar gives.
        if (!SubmitFormOnClick)
            builder.AddAttribute(8, "onclick", EventCallback.Factory.Create(this, () => Click.InvokeAsync(new ToolbarItemClickEventArgs())));
        builder.AddContent(9, Text ?? AdaptiveText ?? Name);
        builder.CloseElement();
    }
}

/// <summary>
/// Mask settings are accepted and then ignored: nothing renders and no editor applies the mask,
/// unlike the real component.
/// </summary>
public class DxRegExMaskProperties : ComponentBase
{
    [Parameter] public char Placeholder { get; set; }
    [Parameter] public bool PlaceholdersVisible { get; set; }
    [Parameter] public MaskAutoCompleteMode MaskAutoCompleteMode { get; set; }
}
