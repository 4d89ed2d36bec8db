/*
 * Backs the special-price grid of the supplier held in RootModel and opens the popup form for it.
 * InitGridAsync loads the supplier's rows through the facade and wraps them in a DevExpress
 * instant-feedback source keyed by the entity's primary-key fields. The create, edit and clone
 * buttons store the form action and, for existing rows, the row keys read from the grid, then set
 * ShowPopupForm. A delete goes through a confirmation flag first. When the form closes or a delete
 * is accepted, the grid reloads and the parent form is notified through _refreshParentForm.
 */
using MyApp.Application.Infrastructure.Services;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Data.Models;
using MyApp.Common.Enums;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using MyApp.Proveidors.StdFormPlugin.Facades;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;
using DevExpress.Blazor;
using DevExpress.Data.Linq;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;


namespace MyApp.Proveidors.StdFormPlugin.Controllers
{
    public class ProveidorPreuEspecialGridController : IProveidorPreuEspecialGridController
    {
        // INTERNATIONALIZATION
        private IStringLocalizer<ProveidorsTranslation> _trad { get; set; }
        // FACADES
        private IProveidorPreuEspecialGridFacade _facade { get; set; }
        // SERVICES
        private IAdsToastService _toastService { get; set; }

        // GRID
        public EntityInstantFeedbackSource DataSource { get; set; }
        /// <summary>
        /// Raised after each grid load so that the view can render again.
        /// </summary>
        public event Action OnStateChanged;
        /// <summary>
        /// Keys of the row last picked for edit, clone or delete; DeleteItemAsync reads them.
        /// </summary>
        public ProveidorPreuEspecialPkeysReq? ProveidorPreuEspecialPkeys { get; set; }
        private EventCallback _refreshParentForm { get; set; }

        /// <summary>
        /// Set from the view; until it is, GetPkeyValues returns no keys.
        /// </summary>
        public IGrid GridRef { get; set; }
        public IReadOnlyList<string> KeyFieldNames { get; set; }

        // MODEL
        public bool IsLoadingGrid { get; set; } = false;
        public ProveidorRootModel RootModel { get; set; }
        public bool MostrarEliminarModelPopupVisible { get; set; } = false;



        // FORM
        public bool ShowPopupForm { get; set; } = false;
        /// <summary>
        /// Tells the popup form whether to create, edit or clone.
        /// </summary>
        public FormAction PopupFormAction { get; set; }


        // CONSTRUCTORS
        public ProveidorPreuEspecialGridController(
            IProveidorPreuEspecialGridFacade facade,
            IStringLocalizer<ProveidorsTranslation> trad,
            IAdsToastService toastService,
            IEntityPkeysSvc entityPkeysSvc)
        {
            _facade = facade ?? throw new ArgumentNullException("Facade not ijected");
            _trad = trad ?? throw new ArgumentNullException("ApTrad not ijected");
            _toastService = toastService ?? throw new ArgumentNullException("ToastService not ijected");
            if (entityPkeysSvc == null) throw new ArgumentNullException("EntityPkeysSvc not ijected");
            // Key field names of the entity; InitGridAsync joins them into the source's key
            // expression.
            KeyFieldNames = entityPkeysSvc.GetEntityPkeys("ProveidorPreuEspecial");
        }
        private void SetUIFlags(bool isLoadingGrid,bool mostrarEliminarModelPopupVisible, bool showPopupForm)
        {
            IsLoadingGrid = isLoadingGrid;
            MostrarEliminarModelPopupVisible = mostrarEliminarModelPopupVisible;
            ShowPopupForm = showPopupForm;
        }

        // INIT
        public async Task InitGridAsync()
        {
            // Nothing loads until the root carries its keys, and the grid and its flags stay as
            // they were.
            if (RootModel == null || RootModel.PkeysDto == null) return;
            SetUIFlags(isLoadingGrid: true, MostrarEliminarModelPopupVisible, ShowPopupForm);
            IQueryable<ObtenirProveidorPreuEspecialTabularRes> data = await _facade.LoadDataSourceAsync(
                RootModel.PkeysDto.CodiEmpresa,
                RootModel.PkeysDto.CodiProveidor);
            // The previous source is disposed before a new one replaces it.
            DataSource?.Dispose();
            DataSource = new EntityInstantFeedbackSource(e =>
            {
                // Composite key: the names X and Y give the expression X;Y.
                e.KeyExpression = String.Join(";", KeyFieldNames);
                e.QueryableSource = data;
            });
            SetUIFlags(isLoadingGrid: false, MostrarEliminarModelPopupVisible, ShowPopupForm);
            if (OnStateChanged != null) OnStateChanged();
        }


        // BUTTONS
        public bool CanAltaRecord()
        {
            // Creating needs a root whose key array holds at least one value, while the other
            // actions only need a root.
            return RootModel != null && RootModel.PkeysDto != null && RootModel.PkeysDto.GetPksArray().Count() != 0;
        }
        public bool CanModificarRecord()
        {
            return RootModel != null;
        }
        public bool CanEliminarRecord()
        {
            return RootModel != null;
        }
        public bool CanClonarRecord()
        {
            return RootModel != null;
        }


        #region WORK WITH ENTITY AND OBJECTS      

        // METHODS
        private object[] GetPkeyValues(object model)
        {
            object[] pkeysValues = Array.Empty<object>();
            if (GridRef != null)
            {
                // Values are read in the grid's own key field order. Callers index them as
                // CodiEmpresa, CodiProveidor, CodiArticle and NumReg with the types int, int,
                // string and int, so that order and those types must hold.
                IReadOnlyList<string> keyFieldNames = GridRef.KeyFieldNames;
                foreach (string pkeyName in keyFieldNames)
                {
                    pkeysValues = pkeysValues.Append(GridRef.GetDataItemValue(model, pkeyName)).ToArray();
                }
            }
            return pkeysValues;
        }

        // SAVE DATA TO DATABASE
        private async Task<Result<int>> DeleteItemAsync()
        {

            // With no row selected, a translated failure is returned without calling the facade.
            if (ProveidorPreuEspecialPkeys == null) return await Result<int>.FailAsync(0, BuscarTrad("No s'ha trobat cap registre."));
            Result<EliminarProveidorPreuEspecialRes> response = await _facade.EliminarModelAsync(
                ProveidorPreuEspecialPkeys.CodiEmpresa,
                ProveidorPreuEspecialPkeys.CodiProveidor,
                ProveidorPreuEspecialPkeys.CodiArticle,
                ProveidorPreuEspecialPkeys.NumReg);

            // The confirmation is hidden and the parent is refreshed whatever the outcome; only
            // after that is the response turned into a result.
            SetUIFlags(IsLoadingGrid, mostrarEliminarModelPopupVisible: false, ShowPopupForm);

            // gererate instant feedback event

            await _refreshParentForm.InvokeAsync();


            // Failure carries 0 and success carries 1, each with the facade's first message.
            if (!response.Succeeded) return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault());
            return await Result<int>.SuccessAsync(result: 1, description: response.Messages.FirstOrDefault());
        }
        private void DisplayToast(Result<int> result)
        {
            ResultToastModel resultToast = new ResultToastModel(result);
            _toastService.ShowToast(resultToast.ResultDescription, resultToast.AdsToastLevel);
        }

        #endregion



        // BUTTONS
        public async Task PopupFormIsClosedAsync()
        {
            // Hides the popup, then reloads the grid and refreshes the parent so that changes
            // saved in the form appear in both.
            SetUIFlags(IsLoadingGrid, MostrarEliminarModelPopupVisible, showPopupForm: false);
            await InitGridAsync();
            await _refreshParentForm.InvokeAsync();
        }
        public string BuscarTrad(string trad) => _trad[trad];
        public async Task AltaModelAsync()
        {
            // No row keys are set for a new record, so ProveidorPreuEspecialPkeys keeps whatever
            // an earlier action left.
            PopupFormAction = FormAction.alta;
            SetUIFlags(IsLoadingGrid, MostrarEliminarModelPopupVisible, showPopupForm: true);
            await Task.CompletedTask;
        }
        public async Task ModificarModelAsync(object model)
        {
            // A null row is ignored and the popup stays closed.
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
                SetUIFlags(IsLoadingGrid, MostrarEliminarModelPopupVisible, showPopupForm: true);
            }
            await Task.CompletedTask;
        }
        public async Task EliminarModelAsync(object model)
        {
            // Stores the row keys and only shows the confirmation; OnAcceptEliminarModelAsync does
            // the delete.
            object[] pkeys = GetPkeyValues(model);
            ProveidorPreuEspecialPkeys = new ProveidorPreuEspecialPkeysReq
            {
                CodiEmpresa = (int)pkeys[0],
                CodiProveidor = (int)pkeys[1],
                CodiArticle = (string)pkeys[2],
                NumReg = (int)pkeys[3]
            };
            SetUIFlags(IsLoadingGrid, mostrarEliminarModelPopupVisible: true, ShowPopupForm);
            await Task.CompletedTask;
        }
        public async Task OnAcceptEliminarModelAsync()
        {
            // The toast shows the outcome, and the grid reloads in both cases.
            Result<int> result = await DeleteItemAsync();
            DisplayToast(result);
            await InitGridAsync();
        }
        public async Task OnRejectEliminarModelAsync()
        {
            SetUIFlags(IsLoadingGrid, mostrarEliminarModelPopupVisible: false, ShowPopupForm);
            await Task.CompletedTask;
        }
        public async Task ClonarModelAsync(object model)
        {
            if (model != null)
            {
                // Uses the same keys as edit, but the form takes the row as a template for a new
                // record.
                PopupFormAction = FormAction.clonar;
                object[] pkeys = GetPkeyValues(model);
                ProveidorPreuEspecialPkeys = new ProveidorPreuEspecialPkeysReq
                {
                    CodiEmpresa = (int)pkeys[0],
                    CodiProveidor = (int)pkeys[1],
                    CodiArticle = (string)pkeys[2],
                    NumReg = (int)pkeys[3]
                };
                SetUIFlags(IsLoadingGrid, MostrarEliminarModelPopupVisible, showPopupForm: true);
            }
            await Task.CompletedTask;
        }


        #region DISPOSABLE

        /// <summary>
        /// Track whether Dispose has been called.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Finalizer
        /// </summary>
        ~ProveidorPreuEspecialGridController()
        {
            // The object went out of scope and finalized is called.
            // Lets free the unmanaged resources by calling dispose.
            Dispose(false);
        }

        /// <summary>
        /// Dispose(bool disposing) executes in two distinct scenarios.
        /// If disposing equals true, the method has been called directly
        /// or indirectly by a user's code. Managed and unmanaged resources
        /// can be disposed.
        /// If disposing equals false, the method has been called by the
        /// runtime from inside the finalizer and you should not reference
        /// other objects. Only unmanaged resources can be disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // Check to see if Dispose has already been called.
            if (!this._disposed)
            {
                // If disposing equals true, dispose all managed
                // and unmanaged resources.
                if (disposing)
                {
                    // Dispose managed resources.
                    DataSource?.Dispose();
                }

                // Note disposing has been done.
                _disposed = true;
            }
        }

        /// <summary>
        /// Call Dispose to free resources explicitly
        /// </summary>
        public void Dispose()
        {
            // Disposes the data source, then suppresses the finalizer since nothing is left for it
            // to do.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
