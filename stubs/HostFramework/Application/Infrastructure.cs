// Stand-in for the ERP host library MyApp.Application (infrastructure): the model base, the request and response
// markers, the session, the entity keys and the message map of the database results.
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.EntityFrameworkCore;
using MyAppExt.Db.Contexts;

namespace MyApp.Application.Infrastructure.Models
{
    public abstract class BaseModel : INotifyPropertyChanged
    {
        private bool _isNew;
        private bool _isClean;

        public event PropertyChangedEventHandler PropertyChanged;

        protected bool SetField<T>(ref T field, T value, [CallerMemberName] string propertyName = null)
        {
            if (EqualityComparer<T>.Default.Equals(field, value)) return false;
            field = value;
            _isClean = false;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
            return true;
        }

        public void SetIsNew() => _isNew = true;

        public void SetIsClean() => _isClean = true;
    }
}

namespace MyApp.Application.Infrastructure.Interfaces.Commands
{
    public interface IFeatureReq { }
    public interface IAltaRes { }
    public interface IModificarRes { }
    public interface IEliminarRes { }
}

namespace MyApp.Application.Abstractions.Dtos
{
    public interface IDtoData { }
}

namespace MyApp.Application.Infrastructure.Auth
{
    public class SessioInfoDto
    {
        public int CodiEmpresa { get; init; }
    }

    public interface ISessioInfoService
    {
        SessioInfoDto GetSessioInfo();
    }

    // The host signs every request in as one local user of one company, given by its settings.
    public class SessioInfoService : ISessioInfoService
    {
        private readonly SessioInfoDto _sessio;
        public SessioInfoService(int codiEmpresa) => _sessio = new SessioInfoDto { CodiEmpresa = codiEmpresa };
        public SessioInfoDto GetSessioInfo() => _sessio;
    }
}

namespace MyApp.Application.Infrastructure.Services
{
    public interface IEntityPkeysSvc
    {
        IReadOnlyList<string> GetEntityPkeys(string entityName);
    }

    // Reads the primary key of an entity from the context's model.
    public class EntityPkeysSvc : IEntityPkeysSvc
    {
        private readonly Func<ExtendedAppDbContext> _creaContext;
        public EntityPkeysSvc(Func<ExtendedAppDbContext> creaContext) => _creaContext = creaContext;

        public IReadOnlyList<string> GetEntityPkeys(string entityName)
        {
            using var ctx = _creaContext();
            return ctx.Model.GetEntityTypes().First(e => e.ClrType.Name == entityName)
                .FindPrimaryKey()!.Properties.Select(p => p.Name).ToList();
        }
    }
}

namespace MyApp.Application.Infrastructure.DbMessages
{
    public static class DbResultsMap
    {
        // Keys of the translations: a positive result is the count of rows saved.
        public static string GetDbMessageMap(int dbResult) => dbResult switch
        {
            > 0 => "Operació realitzada correctament.",
            0 => "No s'ha trobat cap registre.",
            -1 => "Registre invàlid, revisa els camps!",
            -2 => "No s'ha trobat el registre relacionat.",
            _ => "S'ha produït un error a la base de dades."
        };
    }
}
