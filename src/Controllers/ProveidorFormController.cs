/*
 * Drives a Blazor supplier edit form. It holds the edited model, the dropdown lists and a set of
 * UI flags that the view reads, and it sends create, update, clone and delete work through a
 * facade. InitFormAsync must run first: it loads a parameter, fills every dropdown source, then
 * builds the model for the requested form action and attaches a change handler that marks the form
 * dirty. The submit, delete and close handlers change screen state only through SetUIFlags and
 * show a toast built from the facade result. They navigate back to the list on close, after a
 * successful delete, or when initialization produces no model.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Localization;
using MyApp.Application.Features.BancEmpreFeatures.Projections;
using MyApp.Application.Features.BancFeatures.Projections;
using MyApp.Application.Features.CompteFeatures.Projections;
using MyApp.Application.Features.CreditorFeatures.Projections;
using MyApp.Application.Features.FormaPagoFeatures.Projections;
using MyApp.Application.Features.ModalitatIvaFeatures.Projections;
using MyApp.Application.Features.MonedaFeatures.Projections;
using MyApp.Application.Features.PaisFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.Application.Features.IdiomaFeatures.Projections;

using MyApp.BlazorServer.Abstractions.ViewControllers;
using MyApp.Common.Data.Models;
using MyApp.Common.Enums;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Facades;
using MyApp.Proveidors.StdFormPlugin.Data.Responses;
using MyApp.Proveidors.StdSharedPlugin.App.Translations;
using MyApp.Proveidors.StdSharedPlugin.Data.Requests;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MyApp.Application.Features.ParametreFeatures.Projections;

namespace MyApp.Proveidors.StdFormPlugin.Controllers
{
    /// <summary>
    /// One instance holds the state of one open form; the view binds to its public properties and
    /// calls its handlers, so the properties are only meaningful after InitFormAsync has completed.
    /// </summary>
    public class ProveidorFormController : IProveidorFormController, IBaseFormController<ProveidorModel, ProveidorRootModel>, IGuardarFormController, IEliminarFormController, IDisposable
    {
        private IAdsToastService _toastService { get; set; }
        private IProveidorFormFacade _facade { get; set; }
        private IStringLocalizer<ProveidorsTranslation> _trad { get; set; }
        private NavigationManager _navigationManager { get; set; }
        /// <summary>
        /// All dropdown sources are null until InitFormAsync fills them, and the VisibleChanged
        /// handlers later replace each list wholesale. The country list is loaded twice into
        /// separate properties so the main and bank country dropdowns can refresh independently.
        /// </summary>
        public List<PaisMinimalRes> PaisosDataSource { get; private set; }
        public List<MonedaMinimalRes> MonedesDataSource { get; private set; }
        public List<FormaPagoMinimalRes> FormesPagoDataSource { get; private set; }
        public IEnumerable<CreditorMinimalRes> CreditorsDataSource { get; private set; }
        public List<ModalitatIvaMinimalRes> ModIvesDataSource { get; private set; }
        public List<BancEmpreMinimalRes> BancsEmpreDataSource { get; private set; }
        public List<BancMinimalRes> BancsDataSource { get; private set; }
        public List<PaisMinimalRes> PaisosBancDataSource { get; private set; }
        public List<SiiIdTypeMinimalRes> SiiIdTypeDataSource { get; private set; }
        public List<IdiomaMinimalRes> IdiomesDataSource { get; private set; }
        public List<ClasseTercerTypeWrapper> ClasseTercerEnumDataSource { get; private set; }
        public List<PortTypeWrapper> PortsEnumDataSource { get; private set; }

        public event Action OnFormStateChanged;

        /// <summary>
        /// Set by InitFormAsync. It decides whether a submit creates (Create, Clone) or updates,
        /// and whether the code field is locked and the dependent tabs are shown.
        /// </summary>
        private FormAction _formAction { get; set; }
        /// <summary>
        /// Parameter fetched with id 400 at init. GetMostrarModulSII and the SII dropdown handler
        /// read it, so it must be loaded before the form renders.
        /// </summary>
        private ParametreMinimalRes _paramModulSII { get; set; }

        public bool IsLoadingForm { get; set; }
        public int ActiveTabIndex { get; set; }
        public bool ExpandGroups { get; set; }
        /// <summary>
        /// The constructor gives this an empty model so bindings and the toolbar title have an
        /// object before init; InitFormAsync and RefreshModelModificatAsync replace it.
        /// </summary>
        public ProveidorModel EditModel { get; set; }
        /// <summary>
        /// Stays null until RefreshRootModel builds it from EditModel after init or after a
        /// successful update.
        /// </summary>
        public ProveidorRootModel RootModel { get; set; }

        public bool MostrarSortirPopupVisible { get; set; }

        public EventCallback OnFormIsClosing { get; set; }
        public bool IsValidationFlyoutButtonVisible { get; set; }
        public bool IsValidationFlyoutOpen { get; set; }
        /// <summary>
        /// Set true by the model's PropertyChanged handler and reset to false only after a
        /// successful save; GetCanSave, HandleValidSubmitAsync and TancarFormAsync all depend on
        /// it.
        /// </summary>
        public bool IsDirty { get; set; }
        public bool IsEliminarModelButtonEnabled { get; set; }
        public bool MostrarEliminarModelPopupVisible { get; set; }
        private bool _disposed = false;
        public char IbanPlaceHolder { get; set; } = '0';

        public ProveidorFormController(
            IAdsToastService toastService,
            IProveidorFormFacade facade,
            IStringLocalizer<ProveidorsTranslation> trad,
            NavigationManager navigationManager
        )
        {
            // Each dependency is required: a null one throws ArgumentNullException at construction
            // instead of failing later inside a handler.
            _toastService = toastService ?? throw new ArgumentNullException("ToastService not injected");
            _facade = facade ?? throw new ArgumentNullException("Facade not injected");
            _trad = trad ?? throw new ArgumentNullException("Trad not ijected");
            _navigationManager = navigationManager ?? throw new ArgumentNullException("NavigationManager not ijected");

            EditModel = new ProveidorModel();
        }
        /// <summary>
        /// Writes all eight flags together. Callers pass the current value for each flag they keep
        /// and a literal for each flag they change, so argument order matters: exit popup, delete
        /// popup, delete enabled, dirty, expand groups, loading, flyout open, flyout button
        /// visible. Swapping two arguments silently swaps those flags.
        /// </summary>
        private void SetUIFlags(
            bool mostrarSortirPopupVisible,
            bool mostrarEliminarModelPopupVisible,
            bool isEliminarModelButtonEnabled,
            bool isDirty,
            bool expandGroups,
            bool isLoadingForm,
            bool isValidationFlyoutOpen,
            bool isValidationFlyoutButtonVisible
        )
        {
            MostrarSortirPopupVisible = mostrarSortirPopupVisible;
            MostrarEliminarModelPopupVisible = mostrarEliminarModelPopupVisible;
            IsEliminarModelButtonEnabled = isEliminarModelButtonEnabled;
            IsDirty = isDirty;
            ExpandGroups = expandGroups;
            IsLoadingForm = isLoadingForm;
            IsValidationFlyoutOpen = isValidationFlyoutOpen;
            IsValidationFlyoutButtonVisible = isValidationFlyoutButtonVisible;
        }

        public bool GetIsFormReadOnly()
            => false;

        /// <summary>
        /// True only when the parameter exists and its Valor equals SNEnum.S as text; a missing
        /// parameter hides the SII section.
        /// </summary>
        public bool GetMostrarModulSII()
            => (_paramModulSII != null 
                && _paramModulSII.Valor == SNEnum.S.ToString()
                ) ? true : false;

        /// <summary>
        /// Only an existing record (ReadModificable) has its code locked; Create and Clone leave it
        /// editable so a new code can be entered.
        /// </summary>
        public bool GetIsCodiReadOnly()
            => _formAction == Common.Enums.FormAction.ReadModificable;

        public bool GetCanSave()
            => IsDirty;

        public bool GetDependentTabsVisible()
            => _formAction == Common.Enums.FormAction.ReadModificable;

        public bool GetTancarPopupVisible()
            => MostrarSortirPopupVisible;

        /// <summary>
        /// With code 100 and fiscal name Example, this yields the translated label followed by ":
        /// 100 - Example"; if EditModel is null, both parts come out empty rather than throwing.
        /// </summary>
        public string SetejaToolbarTitle()
            => $"{BuscarTrad("Proveïdor")}: {EditModel?.CodiProveidor} - {EditModel?.NomFiscal}";

        public async Task<bool> ValidaRegistreExisteixPerSessioAsync(Guid id)
        {
            return await _facade.ValidaRegistreExisteixPerSessioAsync(id);
        }

        /// <summary>
        /// Order is fixed: parameter, then flags marking loading and expanded groups, then all
        /// dropdown lists, then the model. Loading is cleared only at the end, either on success or
        /// through CloseFormAsync.
        /// </summary>
        public async Task InitFormAsync(Common.Enums.FormAction formAction, Guid id)
        {
            // Loaded before anything else so the SII visibility check is already valid when the
            // dropdowns and model appear.
            _paramModulSII = await _facade.ParametreDataAsync(400);
            
            _formAction = formAction;

            // SetUIFlags
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, true, true, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);

            // ugly. abans d'inicialitzar el model cal inicialitzar tots els dropdowns
            // per a que els datasources ja estiguin emplenats quan s'inicialitzi el model
            PaisosDataSource = await _facade.PaisCmbDataAsync();
            MonedesDataSource = await _facade.MonedaCmbDataAsync();
            FormesPagoDataSource = await _facade.FormaPagoCmbDataAsync();
            CreditorsDataSource = await _facade.CreditorCmbDataAsync();
            ModIvesDataSource = await _facade.ModalitatIvaCmbDataAsync();
            BancsEmpreDataSource = await _facade.BancEmpreCmbDataAsync();
            BancsDataSource = await _facade.BancCmbDataAsync();
            PaisosBancDataSource = await _facade.PaisCmbDataAsync();
            SiiIdTypeDataSource = await _facade.SiiIdTypeCmbDataAsync();
            IdiomesDataSource = await _facade.IdiomaCmbDataAsync();
            ClasseTercerEnumDataSource = await _facade.ProveidorClasseIdEnumCmbDataAsync();
            PortsEnumDataSource = await _facade.PortCmbDataAsync();

            // Alta
            ProveidorModel model = null;
            // At most one of the three branches assigns the model. Any other FormAction, or a
            // facade that returns null (for example an id with no record), leaves it null and
            // closes the form.
            if (formAction == MyApp.Common.Enums.FormAction.Create) model = await InitAltaModelAsync();

            // Modificar
            if (formAction == MyApp.Common.Enums.FormAction.ReadModificable) model = await InitModificarModelAsync(id);

            // Clonar
            if (formAction == MyApp.Common.Enums.FormAction.Clone) model = await InitClonarModelAsync(id);

            // On success only the loading flag changes; ExpandGroups stays true from the earlier
            // call, and RefreshRootModel must follow the EditModel assignment because it reads it.
            if (model != null)
            {
                EditModel = model;
                RefreshRootModel();
                SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, false, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
            }
            else
            {
                await CloseFormAsync();
            }
        }

        /// <summary>
        /// Subscribing the change handler here means the first edit on a new record marks the form
        /// dirty and enables saving.
        /// </summary>
        private async Task<ProveidorModel> InitAltaModelAsync()
        {
            ProveidorModel model = await _facade.InitAltaModelAsync();
            if (model != null) model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
            return model;
        }

        /// <summary>
        /// Only the modify path enables the delete button; Create and Clone leave it at its current
        /// value, which is false on a fresh controller.
        /// </summary>
        private async Task<ProveidorModel> InitModificarModelAsync(Guid id)
        {
            ProveidorModel model = await _facade.InitModificarModelAsync(id);
            if (model != null)
            {
                model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
                CanEliminarModel();
            }
            return model;
        }
        private void CanEliminarModel()
        {
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, true, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
        }

        private async Task<ProveidorModel> InitClonarModelAsync(Guid id)
        {
            ProveidorModel model = await _facade.InitClonarModelAsync(id);
            if (model != null)
            {
                model.PropertyChanged += OnViewModelPropertyChangedEventHandler;
            }
            return model;
        }

        /// <summary>
        /// Runs synchronously despite being async void, with no awaits. Any property change marks
        /// the form dirty and disables delete, so an edited record must be saved before it can be
        /// deleted; a successful save re-enables delete.
        /// </summary>
        private async void OnViewModelPropertyChangedEventHandler(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, false, true, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
        }


        /// <summary>
        /// Reads EditModel, so it must run after the model is assigned. DecimalPreu falls back to 2
        /// when no currency is loaded; with a currency whose DecimalPreu is 4, the root model gets
        /// 4.
        /// </summary>
        private void RefreshRootModel()
        {
            RootModel = new ProveidorRootModel
            {
                PkeysDto = new ProveidorPkeysReq
                {
                    CodiEmpresa = EditModel.CodiEmpresa,
                    CodiProveidor = EditModel.CodiProveidor
                },
                CodiPais = EditModel.CodiPais,
                CodiMoneda = EditModel.CodiMonedaFac,
                DecimalPreu = (EditModel.Moneda != null) ? EditModel.Moneda.DecimalPreu : 2
            };
        }

        /// <summary>
        /// On failure it returns code 0 with the first message, which is null if there are none. On
        /// success it navigates to the new record's URL and reruns InitFormAsync in modify mode, so
        /// the form now edits the saved record, then returns 1.
        /// </summary>
        private async Task<Result<int>> AltaModelHandlerAsync()
        {
            Result<AltaProveidorRes> response = await _facade.AltaModelAsync(EditModel);
            if (!response.Succeeded) return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault());
            _navigationManager.NavigateTo($"/proveidor_form/{response.Data.Id}");
            await InitFormAsync(Common.Enums.FormAction.ReadModificable, response.Data.Id);
            return await Result<int>.SuccessAsync(1, response.Messages.FirstOrDefault());
        }
        /// <summary>
        /// Maps the facade result to 0 or 1 in the same way as creation, without navigating;
        /// HandleValidSubmitAsync reloads the model after success.
        /// </summary>
        private async Task<Result<int>> ModificarModelHandlerAsync()
        {
            Result<ModificarProveidorRes> response = await _facade.ModificarModelAsync(EditModel);
            if (!response.Succeeded) return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault());
            return await Result<int>.SuccessAsync(1, response.Messages.FirstOrDefault());
        }

        /// <summary>
        /// Replaces EditModel with a fresh copy from the store and subscribes the change handler
        /// again, so later edits still mark the form dirty.
        /// </summary>
        private async Task RefreshModelModificatAsync(Guid id)
        {
            EditModel = await _facade.InitModificarModelAsync(id);
            if (EditModel != null)
            {
                EditModel.PropertyChanged += OnViewModelPropertyChangedEventHandler;
            }
        }

        private async Task<Result<int>> EliminarModelHandlerAsync()
        {
            Result<EliminarProveidorRes> response = await _facade.EliminarModelAsync(EditModel);
            if (!response.Succeeded) return await Result<int>.FailAsync(0, response.Messages.FirstOrDefault());
            return await Result<int>.SuccessAsync(1, response.Messages.FirstOrDefault());
        }

        /// <summary>
        /// ResultToastModel derives both the text and the severity level from the result, so
        /// success and failure toasts share this one path.
        /// </summary>
        private void DisplayToast(Result<int> result)
        {
            ResultToastModel resultToast = new ResultToastModel(result);
            _toastService.ShowToast(resultToast.ResultDescription, resultToast.AdsToastLevel);
        }

        /// <summary>
        /// Navigates to the list with reloadSettings=true and does not check IsDirty itself;
        /// TancarFormAsync decides whether to confirm first.
        /// </summary>
        private async Task CloseFormAsync()
        {
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, false, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
            _navigationManager.NavigateTo("/proveidors?reloadSettings=true");
            await Task.CompletedTask;
        }

        public string BuscarTrad(string trad) => _trad[trad];

        /// <summary>
        /// Toggles only the expand-groups flag and keeps every other flag.
        /// </summary>
        public void CanviarEstatGroups()
            => SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, !ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);

        public void CanviarEstatValidationFlyout()
            => SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, !IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);

        public void TancarValidationFlyout()
            => SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, false, IsValidationFlyoutButtonVisible);

        /// <summary>
        /// Creation and cloning both go through AltaModelHandlerAsync; every other action updates.
        /// The toast shows on both success and failure.
        /// </summary>
        public async Task HandleValidSubmitAsync()
        {
            // Només en cas que el model sigui "sucio"
            if (!IsDirty) return;

            // tanquem el flyout de validació i n'ocultem el botó durant el submit
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, false, false);

            // submit
            Result<int> dbResult = new Result<int>();

            // A cloned record is saved as a new record, exactly like Create.
            if (_formAction == Common.Enums.FormAction.Create || _formAction == Common.Enums.FormAction.Clone)
            {
                dbResult = await AltaModelHandlerAsync();
            }
            else
            {
                dbResult = await ModificarModelHandlerAsync();
                // The model is reloaded only on success, so a failed update keeps the user's
                // unsaved edits on screen.
                if (dbResult.Succeeded)
                {
                    await RefreshModelModificatAsync(EditModel.Id);
                    RefreshRootModel();
                }
            }

            // informem del resultat
            DisplayToast(dbResult);

            // només en cas de desar correctament
            if (dbResult.Succeeded)
            {
                // After a successful save the form is clean again and delete is enabled. On the
                // create path, InitFormAsync has already rebuilt the form by this point.
                SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, true, false, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
            }

        }
        /// <summary>
        /// Shows a toast with code -1, expands all groups, and makes the validation flyout button
        /// visible again after HandleValidSubmitAsync hid it.
        /// </summary>
        public async Task HandleInvalidSubmitAsync()
        {
            Result<int> result = await Result<int>.FailAsync(-1, _trad["Registre invàlid, revisa els camps!"]);
            DisplayToast(result);

            // Reactivo el FlyoutButtonValidation que es va desactivar en HandleValidSubmit
            SetUIFlags(MostrarSortirPopupVisible, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, true, IsLoadingForm, IsValidationFlyoutOpen, true);
        }
        public async Task EliminarModelAsync()
        {
            // Aquest mètode només mostra el popup per confirmar l'eliminació del model
            // L'eliminació es dona en el mètode OnAcceptEliminarModelAsync. El qual és cridat per l'esdeveniment OnAccept del popup de confirmació
            SetUIFlags(MostrarSortirPopupVisible, true, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
            await Task.CompletedTask;
        }
        /// <summary>
        /// On failure the confirmation popup stays open and the form remains; on success the popup
        /// is hidden and the form closes to the list.
        /// </summary>
        public async Task OnAcceptEliminarModelAsync()
        {
            Result<int> result = await EliminarModelHandlerAsync();
            DisplayToast(result);
            if (result.Succeeded)
            {
                SetUIFlags(MostrarSortirPopupVisible, false, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
                await CloseFormAsync();
            }
        }
        public async Task OnRejectEliminarModelAsync()
        {
            // ocultar popup
            SetUIFlags(MostrarSortirPopupVisible, false, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
            await Task.CompletedTask;
        }
        /// <summary>
        /// With unsaved changes this opens the exit confirmation popup; OnAcceptTancarAsync then
        /// closes without saving and OnRejectTancarAsync hides the popup and keeps the edits. A
        /// clean form closes at once.
        /// </summary>
        public async Task TancarFormAsync()
        {
            if (IsDirty)
            {
                SetUIFlags(true, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
                await Task.CompletedTask;
            }
            else
            {
                await CloseFormAsync();
            }
        }
        public async Task OnAcceptTancarAsync()
        {
            await CloseFormAsync();
        }
        public async Task OnRejectTancarAsync()
        {
            // Clears only the exit popup flag, leaving IsDirty true so a later close asks again.
            SetUIFlags(false, MostrarEliminarModelPopupVisible, IsEliminarModelButtonEnabled, IsDirty, ExpandGroups, IsLoadingForm, IsValidationFlyoutOpen, IsValidationFlyoutButtonVisible);
            await Task.CompletedTask;
        }

        /// <summary>
        /// A null selection, such as a cleared dropdown, leaves the previous bank country in place.
        /// </summary>
        public async Task OnSelectedPaisEventHandlerAsync(PaisMinimalRes pais)
        {
            await Task.CompletedTask;
            if (pais != null)
            {
                EditModel.PaisBanc = pais;
            }
        }

        /// <summary>
        /// Copies only the selected bank's BIC into the model; a null selection keeps the current
        /// BIC.
        /// </summary>
        public async Task OnSelectedBancEventHandlerAsync(BancMinimalRes banc)
        {
            await Task.CompletedTask;
            if (banc != null)
            {
                EditModel.BicSepa = banc.BicSepa;
            }
        }
        /// <summary>
        /// SII id types are re-queried only when the dropdown opens and the SII section is enabled
        /// by the parameter; otherwise the list loaded at init stays.
        /// </summary>
        public async Task OnDropDownSiiIdTypeVisibleChangedAsync(bool value)
        {
            if (value && GetMostrarModulSII()) 
            {
                SiiIdTypeDataSource = await _facade.SiiIdTypeCmbDataAsync();
            }
        }
        /// <summary>
        /// Unlike the other dropdown handlers, this one returns the account list to the caller
        /// instead of storing it, and it passes an empty filter string.
        /// </summary>
        public async Task<IEnumerable<CompteMinimalRes>> OnDropDownCompteVisibleChangedAsync()
        {
            return await _facade.ComptesProveidorsCmbDataAsync(String.Empty);
        }

        /// <summary>
        /// Here and in the handlers below, value true means the dropdown opened and triggers a
        /// fresh query; closing (false) does nothing.
        /// </summary>
        public async Task OnDropDownModalitatIvaVisibleChangedAsync(bool value)
        {
            if (value)
            {
                ModIvesDataSource = await _facade.ModalitatIvaCmbDataAsync();
            }
        }
        public async Task OnDropDownPaisVisibleChangedAsync(bool value)
        {
            if (value)
            {
                PaisosDataSource = await _facade.PaisCmbDataAsync();
            }
        }
        public async Task OnDropDownMonedaVisibleChangedAsync(bool value)
        {
            if (value)
            {
                MonedesDataSource = await _facade.MonedaCmbDataAsync();
            }
        }
        public async Task OnDropDownCreditorVisibleChangedAsync(bool value)
        {
            if (value)
            {
                CreditorsDataSource = await _facade.CreditorCmbDataAsync();
            }
        }
        public async Task OnDropDownFormaPagoVisibleChangedAsync(bool value)
        {
            if (value)
            {
                FormesPagoDataSource = await _facade.FormaPagoCmbDataAsync();
            }
        }
        public async Task OnDropDownBancVisibleChangedAsync(bool value)
        {
            if (value)
            {
                BancsDataSource = await _facade.BancCmbDataAsync();
            }
        }
        public async Task OnDropDownPaisBancVisibleChangedAsync(bool value)
        {
            if (value)
            {
                PaisosBancDataSource = await _facade.PaisCmbDataAsync();
            }
        }
        public async Task OnDropDownBancEmpreVisibleChangedAsync(bool value)
        {
            if (value)
            {
                BancsEmpreDataSource = await _facade.BancEmpreCmbDataAsync();
            }
        }
        public async Task OnDropDownIdiomaVisibleChangedAsync(bool value)
        {
            if (value)
            {
                IdiomesDataSource = await _facade.IdiomaCmbDataAsync();
            }
        }
        public async Task OnDropDownClasseVisibleChangedAsync(bool value)
        {
            if (value)
            {
                ClasseTercerEnumDataSource = await _facade.ProveidorClasseIdEnumCmbDataAsync();
            }
        }
        public async Task OnDropDownPortVisibleChangedAsync(bool value)
        {
            if (value)
            {
                PortsEnumDataSource = await _facade.PortCmbDataAsync();
            }
        }

        #region dispose
        /// <summary>
        /// The finalizer passes false, so it only marks the object disposed and does not touch
        /// EditModel.
        /// </summary>
        ~ProveidorFormController()
        {
            Dispose(false);
        }
        /// <summary>
        /// Runs its body once, guarded by _disposed. When called from Dispose it detaches the
        /// change handler from the current EditModel so that model no longer calls back into this
        /// controller.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if(disposing)
                {
                    if (EditModel != null)
                    {
                        EditModel.PropertyChanged -= OnViewModelPropertyChangedEventHandler;
                    }
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Explicit disposal does the full cleanup, so the finalizer is suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        
    }
}
