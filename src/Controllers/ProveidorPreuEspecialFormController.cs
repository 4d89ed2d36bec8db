/*
 * Drives a popup edit form for one special-price record of a supplier, and holds the edit model
 * and every UI flag the view reads. InitFormAsync loads the article list and builds the model for
 * create, edit or clone. From then on the model's PropertyChanged marks the form dirty.
 * HandleValidSubmitAsync inserts or updates through the facade, shows a toast and reloads the
 * stored record, while deleting and closing go through confirmation flags that the view shows as
 * popups. All flag changes pass through SetUIFlags, and each way out of the form ends in
 * CloseFormAsync, which hides the popup and invokes the caller's OnFormIsClosing callback.
 */
using MyApp.Application.Features.ArticleFeatures.Projections;
using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Data.Models;
using MyApp.Common.Enums;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;
using MyApp.Facade.UI.Abstractions.Infrastructure;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using MyApp.Proveidors.StdFormPlugin.Facades;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;
using DevExpress.Blazor;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace MyApp.Proveidors.StdFormPlugin.Controllers
{
    /// <summary>
    /// Holds the state of a single form session; most members read _formAction, RootModel or
    /// EditModel, so InitFormAsync must run before they give meaningful results.
    /// </summary>
    public class ProveidorPreuEspecialFormController : IProveidorPreuEspecialFormController
    {
        // SERVICES
        private IAdsToastService _toastService { get; set; }
        // FACADES
        private IProveidorPreuEspecialFormFacade _facade { get; set; }
        // INTERNATIONALIZATION
        private IStringLocalizer<ProveidorsTranslation> _trad { get; set; }

        /// <summary>
        /// Articles offered in the article combo; filled in InitFormAsync and filled again each
        /// time the dropdown opens.
        /// </summary>
        public IEnumerable<ArticleMinimalRes> ArticlesDataSource { get; private set; }

        // NOTIFY
        public event Action OnFormStateChanged;
        // MODEL
        private FormAction _formAction { get; set; } = FormAction.none;
        /// <summary>
        /// Backs GetPopupVisible; only SetUIFlags writes it, with true from InitFormAsync and false
        /// from CloseFormAsync.
        /// </summary>
        private bool _showPopupForm { get; set; } = false;
        /// <summary>
        /// Numeric display mask for prices, built from the root model's price decimals; for
        /// example, DecimalPreu 2 gives N2.
        /// </summary>
        public string DecimalsPreuMask { get; set; }
        public bool IsLoadingForm { get; set; } = false;
        public int ActiveTabIndex { get; set; } = 0;
        public bool ExpandGroups { get; set; } = false;
        public ProveidorPreuEspecialModel EditModel { get; set; }
        public ProveidorRootModel RootModel { get; set; }
        public bool MostrarSortirPopupVisible { get; set; }
        public EventCallback OnFormIsClosing { get; set; }
        public bool IsValidationFlyoutButtonVisible { get; set; } = false;
        public bool IsValidationFlyoutOpen { get; set; } = false;
        /// <summary>
        /// Set by any change to the edit model and cleared only after a successful save; it gates
        /// saving through GetCanSave and HandleValidSubmitAsync, and it decides whether closing
        /// asks for confirmation.
        /// </summary>
        public bool IsDirty { get; set; }
        /// <summary>
        /// Turned on when a stored record is loaded for editing or after a successful save, and
        /// turned off again by any unsaved change to the model.
        /// </summary>
        public bool IsEliminarModelButtonEnabled { get; set; }
        public bool MostrarEliminarModelPopupVisible { get; set; }

        // CONSTRUCTORS
        public ProveidorPreuEspecialFormController(IAdsToastService toastService,
            IProveidorPreuEspecialFormFacade facade,
            IStringLocalizer<ProveidorsTranslation> trad)
        {
            // Each dependency is required, so a null one makes construction fail at once.
            _toastService = toastService ?? throw new ArgumentNullException("ToastService not ijected");
            _facade = facade ?? throw new ArgumentNullException("Facade not ijected");
            _trad = trad ?? throw new ArgumentNullException("Trad not ijected");

            // Starts with an empty model so EditModel is not null before InitFormAsync supplies
            // the real one.
            EditModel = new ProveidorPreuEspecialModel();
        }
        /// <summary>
        /// Assigns all nine UI flags at once. Callers pass the current property for each flag they
        /// keep and a named argument for each one they change, so reordering these parameters would
        /// swap flags without a compile error.
        /// </summary>
        private void SetUIFlags(
            bool mostrarSortirPopupVisible,
            bool mostrarEliminarModelPopupVisible,
            bool isEliminarModelButtonEnabled,
            bool isDirty,
            bool expandGroups,
            bool isLoadingForm,
            bool isValidationFlyoutOpen,
            bool isValidationFlyoutButtonVisible,
            bool showPopup)
        {
            MostrarSortirPopupVisible = mostrarSortirPopupVisible;
            MostrarEliminarModelPopupVisible = mostrarEliminarModelPopupVisible;
            IsEliminarModelButtonEnabled = isEliminarModelButtonEnabled;
            IsDirty = isDirty;
            ExpandGroups = expandGroups;
            IsLoadingForm = isLoadingForm;
            IsValidationFlyoutOpen = isValidationFlyoutOpen;
            IsValidationFlyoutButtonVisible = isValidationFlyoutButtonVisible;
            _showPopupForm = showPopup;
        }
        /// <summary>
        /// The key field is locked only when editing an existing record; create and clone leave it
        /// editable.
        /// </summary>
        public bool GetIsCodiReadOnly() => _formAction == FormAction.modificar;
        public bool GetIsFormReadOnly() => false;
        public bool GetPopupVisible() => _showPopupForm;
        public bool GetCanSave() => IsDirty;
        /// <summary>
        /// Tabs that depend on a stored record show only in edit mode, which AltaModelHandlerAsync
        /// also switches to after a successful insert.
        /// </summary>
        public bool GetDependentTabsVisible() => _formAction == FormAction.modificar;
        public bool GetTancarPopupVisible() => MostrarSortirPopupVisible;
        /// <summary>
        /// Records the root, the callback and the action, shows the popup in a loading state with
        /// groups expanded, loads the article combo and then builds the model for the action. If no
        /// model comes back, for example for FormAction.none or a lookup that finds nothing, the
        /// form closes itself and the caller's OnFormIsClosing runs.
        /// </summary>
        public async Task InitFormAsync(ProveidorRootModel rootModel, FormAction formAction, ProveidorPreuEspecialPkeysReq pkeys, EventCallback onFormIsClosing)
        {
            RootModel = rootModel;
            OnFormIsClosing = onFormIsClosing;
            _formAction = formAction;
            DecimalsPreuMask = $"N{RootModel.DecimalPreu}";
            // The popup and loading flags are turned on before the awaits, so the popup is already
            // up and busy while the data loads.
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, expandGroups: true, isLoadingForm: true, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, showPopup: true);
            // CMB DATASOURCES
            ArticlesDataSource = await _facade.ArticleCmbDataAsync();
            // EDIT MODEL
            ProveidorPreuEspecialModel? model = null;
            // At most one of these three branches runs; any other action leaves model null.
            if (formAction == FormAction.alta) model = await InitAltaModelAsync();
            if (formAction == FormAction.modificar) model = await InitModificarModelAsync(pkeys);
            if (formAction == FormAction.clonar) model = await InitClonarModelAsync(pkeys);
            if (model != null)
            {
                EditModel = model;
                // Loading ends here only when a model was built; on the null path CloseFormAsync
                // clears it instead.
                SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, isLoadingForm: false, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
            }
            else
            {
                // model null, close form popup
                await CloseFormAsync();
            }
        }

        // INIT
        private async Task<ProveidorPreuEspecialModel?> InitAltaModelAsync()
        {
            ProveidorPreuEspecialModel? model = null;
            // Without root keys there is no supplier to attach a new price to, so null is returned
            // and InitFormAsync closes the form.
            if (RootModel != null && RootModel.PkeysDto != null)
            {
                model = await _facade.InitAltaModelAsync(RootModel.PkeysDto, RootModel.CodiMoneda);
                // This subscription is what makes later edits set IsDirty.
                model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
            }
            return model;
        }
        private async Task<ProveidorPreuEspecialModel?> InitModificarModelAsync(ProveidorPreuEspecialPkeysReq pkeys)
        {
            ProveidorPreuEspecialModel? model = await _facade.InitModificarModelAsync(pkeys.CodiEmpresa, pkeys.CodiProveidor, pkeys.CodiArticle, pkeys.NumReg);
            if (model != null)
            {
                model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
                // An existing record can be deleted, so the delete button is enabled right away.
                CanEliminarModel();
            }
            return model;
        }
        private void CanEliminarModel() => SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, isEliminarModelButtonEnabled: true, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
        /// <summary>
        /// Loads the chosen record as the template for a new one; unlike edit mode, the delete
        /// button is not enabled, since the copy is not stored yet.
        /// </summary>
        private async Task<ProveidorPreuEspecialModel?> InitClonarModelAsync(ProveidorPreuEspecialPkeysReq pkeys)
        {
            ProveidorPreuEspecialModel? model = await _facade.InitClonarModelAsync(pkeys.CodiEmpresa, pkeys.CodiProveidor, pkeys.CodiArticle, pkeys.NumReg);
            if (model != null)
            {
                model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
            }
            return model;
        }
        /// <summary>
        /// Any property change of the edit model marks the form dirty and disables delete until the
        /// changes are saved; neither the sender nor the property name is looked at.
        /// </summary>
        private async void OnViewModelPropertyChangedEventHandler(object? sender, PropertyChangedEventArgs e)
        {
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, isEliminarModelButtonEnabled: false, isDirty: true, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
        }

        // CRUD
        private async Task<Result<int>> AltaModelHandlerAsync()
        {
            // Clone sessions also come here, so a clone is saved as a new record.
            Result<AltaProveidorPreuEspecialRes> response = await _facade.AltaModelAsync(EditModel);
            // On failure the form keeps its alta or clonar action, and the caller leaves IsDirty
            // set, so the user can correct the fields and submit again.
            if (!response.Succeeded) return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault());
            // After a successful insert the session becomes an edit, so the next submit updates
            // the record and the key field locks.
            _formAction = FormAction.modificar;
            if (response.Data.PkeysReq != null)
            {
                // Reloads the stored record by the keys the insert returned, replacing EditModel
                // with what the database now holds.
                await RefreshModelModificatAsync(response.Data.PkeysReq.CodiEmpresa, response.Data.PkeysReq.CodiProveidor, response.Data.PkeysReq.CodiArticle, response.Data.PkeysReq.NumReg);
            }
            // Success carries result 1 and failure carries 0, each with the facade's first message
            // as description.
            return await Result<int>.SuccessAsync(result: 1, description: response.Messages.FirstOrDefault());
        }
        private async Task<Result<int>> ModificarModelHandlerAsync()
        {
            Result<ModificarProveidorPreuEspecialRes> response = await _facade.ModificarModelAsync(EditModel);
            if (!response.Succeeded) return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault());
            // Reloads by the model's own keys so the form shows the stored values after the
            // update.
            await RefreshModelModificatAsync(EditModel.CodiEmpresa, EditModel.CodiProveidor, EditModel.CodiArticle, EditModel.NumReg);
            return await Result<int>.SuccessAsync(result: 1, description: response.Messages.FirstOrDefault());
        }
        /// <summary>
        /// Replaces EditModel with a fresh load and subscribes to its PropertyChanged so that edits
        /// keep setting IsDirty.
        /// </summary>
        private async Task RefreshModelModificatAsync(int codiEmpresa, int codiProveidor, string codiArticle, int numReg)
        {
            EditModel = await _facade.InitModificarModelAsync(codiEmpresa, codiProveidor, codiArticle, numReg);
            if (EditModel != null)
            {
                EditModel.PropertyChanged += OnViewModelPropertyChangedEventHandler;
            }
        }
        private async Task<Result<int>> EliminarModelHandlerAsync()
        {
            Result<EliminarProveidorPreuEspecialRes> response = await _facade.EliminarModelAsync(EditModel);
            if (!response.Succeeded) return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault());
            return await Result<int>.SuccessAsync(result: 1, description: response.Messages.FirstOrDefault());
        }

        // POPUP
        private void DisplayToast(Result<int> result)
        {
            // ResultToastModel turns the result into the text and the level of the toast.
            ResultToastModel resultToast = new ResultToastModel(result);
            _toastService.ShowToast(resultToast.ResultDescription, resultToast.AdsToastLevel);
        }
        public async Task PopupClosingAsync(PopupClosingEventArgs args)
        {
            // The popup's own close is cancelled so that every close goes through TancarFormAsync
            // and its unsaved-changes check.
            args.Cancel = true;
            await TancarFormAsync();
        }
        /// <summary>
        /// Hides the popup and clears loading, then tells the owner through OnFormIsClosing; the
        /// other flags keep their values.
        /// </summary>
        private async Task CloseFormAsync()
        {
            SetUIFlags(
                MostrarSortirPopupVisible,
                MostrarEliminarModelPopupVisible,
                IsEliminarModelButtonEnabled,
                IsDirty,
                ExpandGroups,
                isLoadingForm: false,
                IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible,
                showPopup: false);
            await OnFormIsClosing.InvokeAsync();
        }


        
        // COMMON
        public string BuscarTrad(string trad) => _trad[trad];
        /// <summary>
        /// Toggles the groups between expanded and collapsed.
        /// </summary>
        public void CanviarEstatGroups() => SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, expandGroups: !ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
        /// <summary>
        /// Opens or closes the validation flyout, whereas TancarValidationFlyout only closes it.
        /// </summary>
        public void CanviarEstatValidationFlyout() => SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, isValidationFlyoutOpen: !IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
        public void TancarValidationFlyout() => SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, isValidationFlyoutOpen: false, IsValidationFlyoutButtonVisible, _showPopupForm);
        /// <summary>
        /// Saves only when there are changes: create and clone insert, and any other action
        /// updates. The result is shown as a toast; on success the form becomes clean and delete is
        /// enabled, while on failure IsDirty stays set so the user can retry.
        /// </summary>
        public async Task HandleValidSubmitAsync() 
        {
            if (!IsDirty) return;
            // The validation flyout and its button, left over from an earlier invalid submit, are
            // hidden before saving.
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, isValidationFlyoutOpen: false, isValidationFlyoutButtonVisible: false, _showPopupForm);
            Result<int> dbResult = new Result<int>();
            if (_formAction == FormAction.alta || _formAction == FormAction.clonar)
            {
                dbResult = await AltaModelHandlerAsync();
            }
            else
            {
                dbResult = await ModificarModelHandlerAsync();
            }
            DisplayToast(dbResult);
            if (dbResult.Succeeded)
            {
                SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, isEliminarModelButtonEnabled: true, isDirty: false, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
            }
        }
        public async Task HandleInvalidSubmitAsync()
        {
            // The failed result carries code -1 and a translated message, which feed the toast.
            Result<int> result = await Result<int>.FailAsync(-1, _trad["Registre invàlid, revisa els camps!"]);
            DisplayToast(result);
            // Expands all groups and shows the validation flyout button so the invalid fields are
            // reachable.
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, expandGroups: true, IsLoadingForm, IsValidationFlyoutOpen, isValidationFlyoutButtonVisible: true, _showPopupForm);
        }
        /// <summary>
        /// Only raises the delete confirmation; the record is removed in
        /// OnAcceptEliminarModelAsync.
        /// </summary>
        public async Task EliminarModelAsync()
        {
            SetUIFlags(MostrarSortirPopupVisible, mostrarEliminarModelPopupVisible: true, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
            // wait user anwsers popup
            await Task.CompletedTask;
        }
        public async Task OnAcceptEliminarModelAsync()
        {
            Result<int> result = await EliminarModelHandlerAsync();
            DisplayToast(result);
            // On failure the confirmation stays visible and the form stays open; on success the
            // confirmation hides and the form closes.
            if (result.Succeeded)
            {
                SetUIFlags(MostrarSortirPopupVisible, mostrarEliminarModelPopupVisible: false, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
                await CloseFormAsync();
            }
        }
        public async Task OnRejectEliminarModelAsync()
        {
            SetUIFlags(MostrarSortirPopupVisible, mostrarEliminarModelPopupVisible: false, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
            await Task.CompletedTask;
        }
        /// <summary>
        /// With unsaved changes this shows the leave confirmation, which OnAcceptTancarAsync or
        /// OnRejectTancarAsync answers; otherwise the form closes straight away.
        /// </summary>
        public async Task TancarFormAsync()
        {
            if (IsDirty)
            {
                SetUIFlags(mostrarSortirPopupVisible: true, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm,IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
                // wait user anwsers popup
                await Task.CompletedTask;
            }
            else
            {
                // no changes, close form
                await CloseFormAsync();
            }
        }
        /// <summary>
        /// Closes without saving, so the pending changes are not stored.
        /// </summary>
        public async Task OnAcceptTancarAsync()
        {
            // close popup, and tab
            await CloseFormAsync();
        }
        public async Task OnRejectTancarAsync()
        {
            // close popup
            SetUIFlags(mostrarSortirPopupVisible: false, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible, _showPopupForm);
            await Task.CompletedTask;
        }
        /// <summary>
        /// Copies the chosen article code into the model; a null selection, as when the combo is
        /// cleared, leaves the code unchanged.
        /// </summary>
        public async Task OnSelectedArticleEventHandlerAsync(ArticleMinimalRes? selectedArticle)
        {
            if (selectedArticle == null) return;
            EditModel.CodiArticle = selectedArticle.CodiArticle;
            await Task.CompletedTask;
        }
        /// <summary>
        /// Closing the dropdown keeps the last loaded list.
        /// </summary>
        public async Task OnDropDownArticleVisibleChangedAsync(bool value)
        {
            // load datasource only when dropdown becomes visible
            // this is necessary if datasource has many rows, this avoids loading than only when dropdown Visible 
            if (value)
            {
                ArticlesDataSource = await _facade.ArticleCmbDataAsync();
            }
        }

        #region DISPOSABLE

        /// <summary>
        /// Track whether Dispose has been called.
        /// </summary>
        private bool _disposed = false;

        /// <summary>
        /// Finalizer
        /// </summary>
        ~ProveidorPreuEspecialFormController()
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
                    if(EditModel!=null) 
                    {
                        // The model holds a reference to this controller through the handler, and
                        // unsubscribing releases that reference.
                        EditModel.PropertyChanged -= OnViewModelPropertyChangedEventHandler;
                    }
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
            Dispose(true);
            // After an explicit dispose the finalizer has nothing left to do, so it is suppressed.
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
