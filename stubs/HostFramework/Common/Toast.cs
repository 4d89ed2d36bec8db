// Stand-in for the ERP host library MyApp.Common (toast service and its model); hands the toast on to Blazored.Toast.
using Blazored.Toast.Services;
using MyApp.Common.Services;
using MyApp.Common.Wrapper;

namespace MyApp.Common.Services
{
    public enum AdsToastLevel { Success, Error }

    public interface IAdsToastService
    {
        void ShowToast(string message, AdsToastLevel level);
    }

    public class AdsToastService : IAdsToastService
    {
        private readonly IToastService _toastService;

        public AdsToastService(IToastService toastService) => _toastService = toastService;

        public void ShowToast(string message, AdsToastLevel level)
        {
            if (level == AdsToastLevel.Success) _toastService.ShowSuccess(message);
            else _toastService.ShowError(message);
        }
    }
}

namespace MyApp.Common.Data.Models
{
    public class ResultToastModel
    {
        public ResultToastModel(Result<int> result)
        {
            ResultDescription = result.Messages.FirstOrDefault() ?? string.Empty;
            AdsToastLevel = result.Succeeded ? AdsToastLevel.Success : AdsToastLevel.Error;
        }

        public string ResultDescription { get; }
        public AdsToastLevel AdsToastLevel { get; }
    }
}
