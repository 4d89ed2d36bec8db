// Stand-in for the package DevExpress.Blazor / DevExpress.Data, which no registry serves: the enums, event arguments,
// template contexts and data source that the plug-in names.
using System.Linq;

namespace DevExpress.Blazor
{
    public enum CaptionPosition { Vertical, Horizontal }
    public enum ToolbarItemAlignment { Default, Left, Right }
    /// <summary>
    /// DevExpress's enum has more values, such as Info and Warning; this stub has four.
    /// </summary>
    public enum ButtonRenderStyle { Primary, Secondary, Success, Danger }
    public enum ToolbarItemRenderStyleMode { Contained, Plain }
    public enum TabsRenderMode { OnDemand }
    public enum GroupExpandButtonDisplayMode { Never }
    public enum LayoutAnimationType { Auto }
    public enum MaskAutoCompleteMode { Strong }
    public enum MaskMode { RegEx }
    public enum MemoResizeMode { Disabled }
    public enum Orientation { Vertical, Horizontal }
    public enum GridColumnSortOrder { None, Ascending }

    public class PopupClosingEventArgs : EventArgs
    {
        public bool Cancel { get; set; }
    }

    public class ToolbarItemClickEventArgs : EventArgs { }

    public interface IFormLayoutGroupInfo { }

    public class GridCommandColumnHeaderTemplateContext { }

    public class GridCommandColumnCellDisplayTemplateContext
    {
        public GridCommandColumnCellDisplayTemplateContext(object dataItem) => DataItem = dataItem;
        public object DataItem { get; }
    }

    public interface IGrid
    {
        IReadOnlyList<string> KeyFieldNames { get; }
        object GetDataItemValue(object dataItem, string fieldName);
    }
}

namespace DevExpress.Data.Linq
{
    public class GetQueryableEventArgs : EventArgs
    {
        public string KeyExpression { get; set; }
        public IQueryable QueryableSource { get; set; }
    }

    public class EntityInstantFeedbackSource : IDisposable
    {
        /// <summary>
        /// Runs the handler once, at once; DevExpress's source raises it itself when the grid needs
        /// data.
        /// </summary>
        public EntityInstantFeedbackSource(Action<GetQueryableEventArgs> getQueryable)
        {
            var args = new GetQueryableEventArgs();
            getQueryable(args);
            KeyExpression = args.KeyExpression;
            QueryableSource = args.QueryableSource;
        }

        public string KeyExpression { get; }
        public IQueryable QueryableSource { get; private set; }

        // The source lets its queryable go when it is disposed.
        public void Dispose() => QueryableSource = null;
    }
}
