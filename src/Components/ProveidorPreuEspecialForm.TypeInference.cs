/*
 * Static helpers that each open one component on a RenderTreeBuilder, add its parameters by name
 * and close it. The parameter values arrive as typed method arguments, so C# can infer the
 * component's generic type arguments from them. The caller passes the component's sequence number
 * and one sequence number per parameter, which keeps frame positions stable across renders. The
 * helpers share no state, and each call emits one complete open, parameters, close block.
 */
using DevExpress.Blazor;
using DevExpress.Data;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MyApp.BlazorComponents;
using MyApp.Domain;
using MyApp.Facade.UI;
using MyApp.Proveidors.StdFormPlugin.Controllers;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using System.Collections;
using System.ComponentModel;

namespace __Blazor.MyApp.Proveidors.StdFormPlugin.Components.ProveidorPreuEspecialForm
{
    /// <summary>
    /// Each method name pairs a component with a numeric suffix, so the same component shape can
    /// have several identical helpers, such as the four AdsSpinEdit ones.
    /// </summary>
    internal static class TypeInference
    {
        /// <summary>
        /// TData is inferred from Data and SelectedItemChanged, and TValue from Value, ValueChanged
        /// and ValueExpression. If these arguments disagree, the call does not compile. For
        /// example, an IEnumerable&lt;Foo&gt; with a Guid? value yields AdsComboBox&lt;Foo,
        /// Guid?&gt;.
        /// </summary>
        public static void CreateAdsComboBox_0<TData, TValue>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, global::System.Collections.Generic.IEnumerable<TData> __arg1, int __seq2, global::Microsoft.AspNetCore.Components.EventCallback<System.Boolean> __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<TData> __arg3, int __seq4, global::System.String __arg4, int __seq5, global::System.Boolean __arg5, int __seq6, TValue __arg6, int __seq7, global::Microsoft.AspNetCore.Components.EventCallback<TValue> __arg7, int __seq8, global::System.Linq.Expressions.Expression<global::System.Func<TValue>> __arg8, int __seq9, global::Microsoft.AspNetCore.Components.RenderFragment __arg9)
        {
            // OpenComponent must come first and CloseComponent last, because parameters added
            // outside this pair would attach to a different frame.
            __builder.OpenComponent<global::MyApp.BlazorComponents.AdsComboBox<TData, TValue>>(seq);
            // "name" is typed object, so it plays no part in type inference and value types are
            // boxed.
            __builder.AddComponentParameter(__seq0, "name", __arg0);
            __builder.AddComponentParameter(__seq1, "Data", __arg1);
            __builder.AddComponentParameter(__seq2, "DropDownVisibleChanged", __arg2);
            __builder.AddComponentParameter(__seq3, "SelectedItemChanged", __arg3);
            __builder.AddComponentParameter(__seq4, "EditFormat", __arg4);
            __builder.AddComponentParameter(__seq5, "ReadOnly", __arg5);
            __builder.AddComponentParameter(__seq6, "Value", __arg6);
            __builder.AddComponentParameter(__seq7, "ValueChanged", __arg7);
            // ValueExpression tells the component which member Value came from, completing the
            // usual Blazor Value, ValueChanged and ValueExpression binding triple.
            __builder.AddComponentParameter(__seq8, "ValueExpression", __arg8);
            // Columns is a render fragment rendered inside the combo box rather than a data value,
            // so it does not affect TData or TValue.
            __builder.AddComponentParameter(__seq9, "Columns", __arg9);
            __builder.CloseComponent();
        }
        /// <summary>
        /// T is inferred from Value, ValueChanged and ValueExpression together. A decimal value
        /// gives AdsSpinEdit&lt;decimal&gt;. Mask is a plain string passed through unchanged.
        /// </summary>
        public static void CreateAdsSpinEdit_1<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, global::System.String __arg1, int __seq2, T __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg4)
        {
            __builder.OpenComponent<global::MyApp.BlazorComponents.AdsSpinEdit<T>>(seq);
            __builder.AddComponentParameter(__seq0, "name", __arg0);
            __builder.AddComponentParameter(__seq1, "Mask", __arg1);
            __builder.AddComponentParameter(__seq2, "Value", __arg2);
            __builder.AddComponentParameter(__seq3, "ValueChanged", __arg3);
            __builder.AddComponentParameter(__seq4, "ValueExpression", __arg4);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Same body as CreateAdsSpinEdit_1; each copy serves its own call, so each can be inferred
        /// with a different T.
        /// </summary>
        public static void CreateAdsSpinEdit_2<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, global::System.String __arg1, int __seq2, T __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg4)
        {
            __builder.OpenComponent<global::MyApp.BlazorComponents.AdsSpinEdit<T>>(seq);
            __builder.AddComponentParameter(__seq0, "name", __arg0);
            __builder.AddComponentParameter(__seq1, "Mask", __arg1);
            __builder.AddComponentParameter(__seq2, "Value", __arg2);
            __builder.AddComponentParameter(__seq3, "ValueChanged", __arg3);
            __builder.AddComponentParameter(__seq4, "ValueExpression", __arg4);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Same body as CreateAdsSpinEdit_1, with its own T inferred at its call.
        /// </summary>
        public static void CreateAdsSpinEdit_3<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, global::System.String __arg1, int __seq2, T __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg4)
        {
            __builder.OpenComponent<global::MyApp.BlazorComponents.AdsSpinEdit<T>>(seq);
            __builder.AddComponentParameter(__seq0, "name", __arg0);
            __builder.AddComponentParameter(__seq1, "Mask", __arg1);
            __builder.AddComponentParameter(__seq2, "Value", __arg2);
            __builder.AddComponentParameter(__seq3, "ValueChanged", __arg3);
            __builder.AddComponentParameter(__seq4, "ValueExpression", __arg4);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Same body as CreateAdsSpinEdit_1, with its own T inferred at its call.
        /// </summary>
        public static void CreateAdsSpinEdit_4<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, global::System.String __arg1, int __seq2, T __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg4)
        {
            __builder.OpenComponent<global::MyApp.BlazorComponents.AdsSpinEdit<T>>(seq);
            __builder.AddComponentParameter(__seq0, "name", __arg0);
            __builder.AddComponentParameter(__seq1, "Mask", __arg1);
            __builder.AddComponentParameter(__seq2, "Value", __arg2);
            __builder.AddComponentParameter(__seq3, "ValueChanged", __arg3);
            __builder.AddComponentParameter(__seq4, "ValueExpression", __arg4);
            __builder.CloseComponent();
        }
        /// <summary>
        /// AdsDateEdit binds through Date, DateChanged and DateExpression instead of Value, so T is
        /// inferred from those three. A DateTime? field yields AdsDateEdit&lt;DateTime?&gt;.
        /// </summary>
        public static void CreateAdsDateEdit_5<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, global::System.String __arg1, int __seq2, T __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg4)
        {
            __builder.OpenComponent<global::MyApp.BlazorComponents.AdsDateEdit<T>>(seq);
            __builder.AddComponentParameter(__seq0, "name", __arg0);
            __builder.AddComponentParameter(__seq1, "Mask", __arg1);
            __builder.AddComponentParameter(__seq2, "Date", __arg2);
            __builder.AddComponentParameter(__seq3, "DateChanged", __arg3);
            __builder.AddComponentParameter(__seq4, "DateExpression", __arg4);
            __builder.CloseComponent();
        }
        /// <summary>
        /// Identical to CreateAdsDateEdit_5; it serves a separate call with its own inferred T.
        /// </summary>
        public static void CreateAdsDateEdit_6<T>(global::Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder, int seq, int __seq0, object __arg0, int __seq1, global::System.String __arg1, int __seq2, T __arg2, int __seq3, global::Microsoft.AspNetCore.Components.EventCallback<T> __arg3, int __seq4, global::System.Linq.Expressions.Expression<global::System.Func<T>> __arg4)
        {
            __builder.OpenComponent<global::MyApp.BlazorComponents.AdsDateEdit<T>>(seq);
            __builder.AddComponentParameter(__seq0, "name", __arg0);
            __builder.AddComponentParameter(__seq1, "Mask", __arg1);
            __builder.AddComponentParameter(__seq2, "Date", __arg2);
            __builder.AddComponentParameter(__seq3, "DateChanged", __arg3);
            __builder.AddComponentParameter(__seq4, "DateExpression", __arg4);
            __builder.CloseComponent();
        }
    }
}
