// Stand-in for the ERP host's UI kit (MyApp.BlazorComponents): the grid lists its rows with the columns it holds,
// the combo box lists its data as a <select> and shows each item with its columns and format.
using System.Collections;
using System.Globalization;
using System.Linq.Expressions;
using DevExpress.Blazor;
using DevExpress.Data.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MyApp.BlazorComponents;

public abstract class AdsColumnsHostBase : ComponentBase
{
    private int _version;
    internal ColumnRegistry Registry { get; } = new();

    protected void RenderColumns(RenderTreeBuilder builder, int sequence, RenderFragment columns)
    {
        builder.OpenComponent<CascadingValue<ColumnRegistry>>(sequence);
        builder.AddComponentParameter(sequence + 1, "Value", Registry);
        builder.AddComponentParameter(sequence + 2, "IsFixed", true);
        builder.AddComponentParameter(sequence + 3, "ChildContent", columns);
        builder.CloseComponent();
    }

    // Columns register while they render: draw again once they are known.
    protected override void OnAfterRender(bool firstRender)
    {
        if (_version == Registry.Version) return;
        _version = Registry.Version;
        StateHasChanged();
    }

    protected static object Valor(object item, string fieldName)
        => item?.GetType().GetProperty(fieldName)?.GetValue(item);
}

public class AdsGrid : AdsColumnsHostBase, IGrid
{
    [Parameter] public object Data { get; set; }
    [Parameter] public IReadOnlyList<string> KeyFieldNames { get; set; }
    [Parameter] public string CssClass { get; set; }
    [Parameter] public RenderFragment Columns { get; set; }

    public object GetDataItemValue(object dataItem, string fieldName) => Valor(dataItem, fieldName);

    private List<object> Files()
    {
        var source = Data is EntityInstantFeedbackSource feedback ? feedback.QueryableSource : Data as IEnumerable;
        var files = source?.Cast<object>().ToList() ?? new List<object>();
        var ordre = Registry.Columns.OfType<DxGridDataColumn>()
            .Where(c => c.SortIndex >= 0 && c.SortOrder == GridColumnSortOrder.Ascending).OrderBy(c => c.SortIndex).ToList();
        if (ordre.Count == 0) return files;
        var ordenat = files.OrderBy(f => Valor(f, ordre[0].FieldName));
        foreach (var columna in ordre.Skip(1)) ordenat = ordenat.ThenBy(f => Valor(f, columna.FieldName));
        return ordenat.ToList();
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        RenderColumns(builder, 0, Columns);
        var columnes = Registry.Columns;
        builder.OpenElement(4, "table");
        builder.AddAttribute(5, "class", $"ads-grid {CssClass}");
        builder.OpenElement(6, "thead");
        builder.OpenElement(7, "tr");
        foreach (var columna in columnes)
        {
            builder.OpenElement(8, "th");
            if (columna is DxGridCommandColumn comandes)
            {
                builder.AddAttribute(9, "style", $"width:{comandes.Width}");
                builder.AddContent(10, comandes.HeaderTemplate?.Invoke(new GridCommandColumnHeaderTemplateContext()));
            }
            else if (columna is DxGridDataColumn dades)
            {
                builder.AddAttribute(11, "style", $"width:{dades.Width}");
                builder.AddContent(12, dades.Caption);
            }
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
        builder.OpenElement(13, "tbody");
        foreach (var fila in Files())
        {
            builder.OpenElement(14, "tr");
            foreach (var columna in columnes)
            {
                builder.OpenElement(15, "td");
                if (columna is DxGridCommandColumn comandes)
                    builder.AddContent(16, comandes.CellDisplayTemplate?.Invoke(new GridCommandColumnCellDisplayTemplateContext(fila)));
                else if (columna is DxGridDataColumn dades)
                    builder.AddContent(17, string.Format(CultureInfo.CurrentCulture, $"{{0:{dades.DisplayFormat}}}", Valor(fila, dades.FieldName)));
                builder.CloseElement();
            }
            builder.CloseElement();
        }
        builder.CloseElement();
        builder.CloseElement();
    }
}

public class AdsComboBox<TData, TValue> : AdsColumnsHostBase
{
    [Parameter] public string Id { get; set; }
    [Parameter] public IEnumerable<TData> Data { get; set; }
    [Parameter] public string TextField { get; set; }
    [Parameter] public string TextFieldFormatString { get; set; }
    [Parameter] public string EditFormat { get; set; }
    [Parameter] public bool ReadOnly { get; set; }
    [Parameter] public EventCallback<bool> DropDownVisibleChanged { get; set; }
    [Parameter] public EventCallback<TData> SelectedItemChanged { get; set; }
    [Parameter] public TValue Value { get; set; }
    [Parameter] public EventCallback<TValue> ValueChanged { get; set; }
    [Parameter] public Expression<Func<TValue>> Expression { get; set; }
    [Parameter] public Expression<Func<TValue>> ValueExpression { get; set; }
    [Parameter] public RenderFragment Columns { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }
    [Parameter(CaptureUnmatchedValues = true)] public Dictionary<string, object> Attributes { get; set; }

    private string Text(object item)
    {
        if (item is null) return string.Empty;
        if (TextField is not null) return Valor(item, TextField)?.ToString();
        var valors = Registry.Columns.OfType<DxListEditorColumn>().Select(c => Valor(item, c.FieldName)).ToArray();
        if (valors.Length == 0) return item.ToString();
        var format = TextFieldFormatString ?? EditFormat;
        return format is null ? string.Join(" ", valors) : string.Format(format, valors);
    }

    private async Task TriaAsync(ChangeEventArgs e)
    {
        var index = int.Parse(e.Value?.ToString() ?? "-1");
        var items = Data?.ToList() ?? new List<TData>();
        var item = index >= 0 && index < items.Count ? items[index] : default;
        await ValueChanged.InvokeAsync((TValue)(object)item);
        if (item is not null) await SelectedItemChanged.InvokeAsync(item);
    }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        RenderColumns(builder, 0, Columns);
        RenderColumns(builder, 4, ChildContent);
        var actual = Text(Value);
        var trobat = false;
        builder.OpenElement(8, "select");
        builder.AddAttribute(9, "id", Id);
        builder.AddMultipleAttributes(10, Attributes);
        builder.AddAttribute(11, "disabled", ReadOnly);
        builder.AddAttribute(12, "onfocus", EventCallback.Factory.Create(this, () => DropDownVisibleChanged.InvokeAsync(true)));
        builder.AddAttribute(13, "onblur", EventCallback.Factory.Create(this, () => DropDownVisibleChanged.InvokeAsync(false)));
        builder.AddAttribute(14, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, TriaAsync));
        builder.OpenElement(15, "option");
        builder.AddAttribute(16, "value", "-1");
        builder.CloseElement();
        var index = 0;
        foreach (var item in Data ?? Enumerable.Empty<TData>())
        {
            var text = Text(item);
            var seleccionat = Value is not null && !trobat && text == actual;
            trobat |= seleccionat;
            builder.OpenElement(17, "option");
            builder.AddAttribute(18, "value", index++);
            builder.AddAttribute(19, "selected", seleccionat);
            builder.AddContent(20, text);
            builder.CloseElement();
        }
        if (Value is not null && !trobat)
        {
            builder.OpenElement(21, "option");
            builder.AddAttribute(22, "value", "-2");
            builder.AddAttribute(23, "selected", true);
            builder.AddContent(24, actual);
            builder.CloseElement();
        }
        builder.CloseElement();
    }
}
