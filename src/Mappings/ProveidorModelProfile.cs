/*
 * Registers AutoMapper maps that move Proveidor data between the entity, its read model and the
 * add and modify requests, both ways between entity and requests.
 */
using AutoMapper;
using MyApp.Domain.Entities;
using MyApp.Proveidors.StdFormPlugin.Data.Models;
using MyApp.Proveidors.StdFormPlugin.Data.Requests;

namespace MyApp.Proveidors.StdFormPlugin.Mappings;


public class ProveidorModelProfile : Profile
{
    public ProveidorModelProfile()
    {
        CreateMap<Proveidor, AltaProveidorReq>().ReverseMap();
        CreateMap<Proveidor, ModificarProveidorReq>().ReverseMap();
        CreateMap<Proveidor, ProveidorModel>();
        // Ports takes the model's CodiPort, because the names differ and would not pair by name.
        CreateMap<ProveidorModel, AltaProveidorReq>().ForMember(d => d.Ports, o => o.MapFrom(s => s.CodiPort));
        CreateMap<ProveidorModel, ModificarProveidorReq>().ForMember(d => d.Ports, o => o.MapFrom(s => s.CodiPort));
    }
}
