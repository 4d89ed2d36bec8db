/*
 * Drives the grid of special prices shown for one article and the popup used to edit them. The
 * constructor reads the entity's key field names once. InitGridAsync asks the facade for a
 * queryable for IdArticle and wraps it in a new instant-feedback source keyed on those names.
 * ModificarModelAsync reads a clicked row's key values through GridRef, builds the popup's keys
 * and root model, and raises ShowPopupForm. When the popup closes, PopupFormIsClosedAsync hides it
 * and reloads the grid.
 */
using MyApp.Application.Infrastructure.Services;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Enums;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using MyApp.Proveidors.StdFormPlugin.Facades;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;
using DevExpress.Blazor;
using DevExpress.Data.Linq;
using Microsoft.Extensions.Localization;


namespace MyApp.Proveidors.StdFormPlugin.Controllers
{
    public class ProveidorPreuEspecialGridTabController : IProveidorPreuEspecialGridTabController
    {
        // INTERNATIONALIZATION
        private IStringLocalizer<ProveidorsTranslation> _trad { get; set; }
        // FACADES
        private IProveidorPreuEspecialGridTabFacade _facade { get; set; }

        // GRID
        public EntityInstantFeedbackSource DataSource { get; set; }
        /// <summary>
        /// Key of the special price the popup edits; ModificarModelAsync rebuilds it on each edit.
        /// </summary>
        public ProveidorPreuEspecialPkeysReq ProveidorPreuEspecialPkeys { get; set; }
        /// <summary>
        /// Set from the grid component; while it is null, GetPkeyValues returns an empty array.
        /// </summary>
        public IGrid GridRef { get; set; }
        public IReadOnlyList<string> KeyFieldNames { get; set; }

        // MODEL
        public bool IsLoadingGrid { get; set; } = false;
        /// <summary>
        /// Supplier root model handed to the popup, built per edit by ModificarModelAsync.
        /// </summary>
        public ProveidorRootModel RootModel { get; set; }
        public Guid IdArticle { get; set; }

        // FORM
        public bool ShowPopupForm { get; set; } = false;
        /// <summary>
        /// Only ModificarModelAsync sets this, to FormAction.modificar.
        /// </summary>
        public FormAction PopupFormAction { get; set; }


        // CONSTRUCTORS
        public ProveidorPreuEspecialGridTabController(
            IProveidorPreuEspecialGridTabFacade facade,
            IStringLocalizer<ProveidorsTranslation> trad,
            IEntityPkeysSvc entityPkeysSvc)
        {
            // A null dependency throws ArgumentNullException, with the given text as its parameter
            // name.
            _facade = facade ?? throw new ArgumentNullException("Facade not ijected");
            _trad = trad ?? throw new ArgumentNullException("ApTrad not ijected");
            if (entityPkeysSvc == null) throw new ArgumentNullException("EntityPkeysSvc not ijected");
            // Fixed for the controller's lifetime; InitGridAsync joins the names with ';', so keys
            // A and B give the key expression "A;B".
            KeyFieldNames = entityPkeysSvc.GetEntityPkeys("ProveidorPreuEspecial");
        }

        // INIT
        public async Task InitGridAsync()
        {
            IsLoadingGrid = true;
            // The query is awaited before the old source is disposed, so the previous source stays
            // in place until the new one is ready.
            IQueryable<ObtenirProveidorPreuEspecialPerArticleFormTabTabularRes> data = await _facade.LoadDataSourceAsync(IdArticle);
            DataSource?.Dispose();
            DataSource = new EntityInstantFeedbackSource(e =>
            {
                e.KeyExpression = String.Join(";", KeyFieldNames);
                e.QueryableSource = data;
            });
            IsLoadingGrid = false;
        }

        // BUTTONS
        public bool CanModificarRecord()
        {
            // Editing is allowed only when the tab has an article; with Guid.Empty this is false.
            return IdArticle != Guid.Empty;
        }

        /// <summary>
        /// Returns the row's values in the order of GridRef.KeyFieldNames, not of the KeyFieldNames
        /// property.
        /// </summary>
        private object[] GetPkeyValues(object model)
        {
            object[] pkeysValues = Array.Empty<object>();
            if (GridRef != null)
            {
                foreach (string pkeyName in GridRef.KeyFieldNames)
                {
                    pkeysValues = pkeysValues.Append(GridRef.GetDataItemValue(model, pkeyName)).ToArray();
                }
            }
            return pkeysValues;
        }

        /// <summary>
        /// Runs when the popup closes; the grid is rebuilt from a fresh query.
        /// </summary>
        public async Task PopupFormIsClosedAsync()
        {
            ShowPopupForm = false;
            await InitGridAsync();
        }

        public string BuscarTrad(string trad) => _trad[trad];

        /// <summary>
        /// A null row does nothing. Otherwise the grid's key fields must come as company (int),
        /// supplier (int), article (string), record number (int). Fewer than four keys throw
        /// IndexOutOfRangeException, and other types throw InvalidCastException. Every popup opened
        /// from here gets DecimalPreu 2.
        /// </summary>
        public async Task ModificarModelAsync(object model)
        {
            if (model != null)
            {
                PopupFormAction = FormAction.modificar;
                object[] pkeys = GetPkeyValues(model);
                ProveidorPreuEspecialPkeys = new ProveidorPreuEspecialPkeysReq
                {
                    CodiEmpresa = (int)pkeys[0],
                    CodiProveidor = (int)pkeys[1],
                    CodiArticle = (string)pkeys[2],
                    NumReg = (int)pkeys[3]
                };
                // the edit popup works on the price's supplier
                RootModel = new ProveidorRootModel
                {
                    PkeysDto = new ProveidorPkeysReq
                    {
                        CodiEmpresa = ProveidorPreuEspecialPkeys.CodiEmpresa,
                        CodiProveidor = ProveidorPreuEspecialPkeys.CodiProveidor
                    },
                    DecimalPreu = 2
                };
                // Raised last, after the keys and root model the popup reads are set.
                ShowPopupForm = true;
            }
            // No asynchronous work is done; awaiting a completed task only satisfies the async
            // signature.
            await Task.CompletedTask;
        }


        /// <summary>
        /// Releases the current grid source; the tab component calls this from its own Dispose.
        /// </summary>
        public void Dispose()
        {
            DataSource?.Dispose();
        }
    }
}
