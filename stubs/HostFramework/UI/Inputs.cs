// Stand-in for the ERP host's UI kit (MyApp.BlazorComponents): plain HTML inputs that bind their value.
using System.Globalization;
using System.Linq.Expressions;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MyApp.BlazorComponents;

public abstract class AdsInputBase : ComponentBase
{
    [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

    protected void RenderInput(RenderTreeBuilder builder, string type, string id, object value, Func<ChangeEventArgs, Task> changed, bool readOnly = false)
    {
        builder.OpenElement(0, "input");
        builder.AddAttribute(1, "type", type);
        builder.AddAttribute(2, "id", id);
        builder.AddMultipleAttributes(3, Attributes);
        builder.AddAttribute(4, type == "checkbox" ? "checked" : "value", value);
        builder.AddAttribute(5, "readonly", readOnly);
        if (type == "number") builder.AddAttribute(6, "step", "any");
        builder.AddAttribute(7, "onchange", EventCallback.Factory.Create(this, changed));
        builder.CloseElement();
    }

    protected static T Converteix<T>(object value)
    {
        var text = value?.ToString();
        if (string.IsNullOrEmpty(text)) return default;
        var type = Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T);
        return (T)Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }
}

public class AdsTextBox : AdsInputBase
{
    [Parameter] public string Text { get; set; }
    [Parameter] public EventCallback<string> TextChanged { get; set; }
    [Parameter] public Expression<Func<string>> TextExpression { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
        => RenderInput(builder, "text", null, Text, e => TextChanged.InvokeAsync(e.Value?.ToString()));
}

public class AdsMemo : AdsInputBase
{
    [Parameter] public MemoResizeMode ResizeMode { get; set; }
    [Parameter] public int Rows { get; set; }
    [Parameter] public string Text { get; set; }
    [Parameter] public EventCallback<string> TextChanged { get; set; }
    [Parameter] public Expression<Func<string>> TextExpression { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "textarea");
        builder.AddMultipleAttributes(1, Attributes);
        builder.AddAttribute(2, "rows", Rows);
        builder.AddAttribute(3, "value", Text);
        builder.AddAttribute(4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, e => TextChanged.InvokeAsync(e.Value?.ToString())));
        builder.CloseElement();
    }
}

public class AdsSpinEdit<T> : AdsInputBase
{
    [Parameter] public string Id { get; set; }
    [Parameter] public string DisplayFormat { get; set; }
    [Parameter] public string Mask { get; set; }
    [Parameter] public bool AllowNull { get; set; }
    [Parameter] public bool ReadOnly { get; set; }
    [Parameter] public int MaxLength { get; set; }
    [Parameter] public T Value { get; set; }
    [Parameter] public EventCallback<T> ValueChanged { get; set; }
    [Parameter] public Expression<Func<T>> Expression { get; set; }
    [Parameter] public Expression<Func<T>> ValueExpression { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
        => RenderInput(builder, "number", Id, Convert.ToString(Value, CultureInfo.InvariantCulture), e => ValueChanged.InvokeAsync(Converteix<T>(e.Value)), ReadOnly);
}

public class AdsDateEdit<T> : AdsInputBase
{
    [Parameter] public string DisplayFormat { get; set; }
    [Parameter] public string Mask { get; set; }
    [Parameter] public T Date { get; set; }
    [Parameter] public EventCallback<T> DateChanged { get; set; }
    [Parameter] public Expression<Func<T>> DateExpression { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
        => RenderInput(builder, "date", null, (Date as DateTime?)?.ToString("yyyy-MM-dd"), e => DateChanged.InvokeAsync(Converteix<T>(e.Value)));
}

public class AdsMaskedInput<T> : AdsInputBase
{
    [Parameter] public string Id { get; set; }
    [Parameter] public string Mask { get; set; }
    [Parameter] public MaskMode MaskMode { get; set; }
    [Parameter] public string MaskExpression { get; set; }
    [Parameter] public bool AllowIncrementalFiltering { get; set; }
    [Parameter] public T Value { get; set; }
    [Parameter] public EventCallback<T> ValueChanged { get; set; }
    [Parameter] public Expression<Func<T>> Expression { get; set; }
    [Parameter] public RenderFragment CultureSpecificProperties { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        RenderInput(builder, "text", Id, Value, e => ValueChanged.InvokeAsync(Converteix<T>(e.Value)));
        builder.AddContent(8, CultureSpecificProperties);
    }
}

public class AdsCheckBox<T> : AdsInputBase
{
    [Parameter] public string Id { get; set; }
    [Parameter] public T Checked { get; set; }
    [Parameter] public EventCallback<T> CheckedChanged { get; set; }
    [Parameter] public Expression<Func<T>> CheckedExpression { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
        => RenderInput(builder, "checkbox", Id, Checked, e => CheckedChanged.InvokeAsync(Converteix<T>(e.Value)));
}

public class AdsFormLayoutItem : ComponentBase
{
    [Parameter] public string Caption { get; set; }
    [Parameter] public int ColSpanMd { get; set; }
    [Parameter] public string CaptionCssClass { get; set; }
    [Parameter] public RenderFragment<object> ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "ads-form-item");
        builder.AddAttribute(2, "style", $"display:inline-block;vertical-align:top;width:{ColSpanMd * 100 / 12}%");
        builder.OpenElement(3, "label");
        builder.AddAttribute(4, "class", CaptionCssClass);
        builder.AddContent(5, Caption);
        builder.CloseElement();
        if (ChildContent is not null) builder.AddContent(6, ChildContent(null));
        builder.CloseElement();
    }
}
