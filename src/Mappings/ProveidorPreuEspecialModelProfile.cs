/*
 * Registers AutoMapper maps for ProveidorPreuEspecial between the entity, its read model and the
 * add and modify requests. Entity and requests map both ways, and model to requests one way.
 */
using AutoMapper;
using MyApp.Domain.Entities;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;

namespace MyApp.Proveidors.StdFormPlugin.Mappings;


public class ProveidorPreuEspecialModelProfile : Profile
{
    public ProveidorPreuEspecialModelProfile()
    {
        CreateMap<ProveidorPreuEspecial, AltaProveidorPreuEspecialReq>().ReverseMap();
        CreateMap<ProveidorPreuEspecial, ModificarProveidorPreuEspecialReq>().ReverseMap();
        CreateMap<ProveidorPreuEspecial, ProveidorPreuEspecialModel>();
        // There are no member overrides here, so request members are filled by name matching
        // alone.
        CreateMap<ProveidorPreuEspecialModel, AltaProveidorPreuEspecialReq>();
        CreateMap<ProveidorPreuEspecialModel, ModificarProveidorPreuEspecialReq>();
    }
}
