// Stand-in for the ERP host library MyApp.Application (Features.*.Queries): the host's own queries and their handlers.
using AutoMapper;
using Dotnetsvcs.DbCtx.Abstractions;
using MediatR;
using Microsoft.EntityFrameworkCore;
using MyApp.Application.Features.ParametreFeatures.Projections;
using MyApp.Application.Features.SiiIdTypeFeatures.Projections;
using MyApp.Common.Wrapper;
using MyApp.Domain.Entities;

namespace MyApp.Application.Features.ParametreFeatures.Queries
{
    public record GetParametreMinimalQuery(int CodiEmpresa, int CodiParametre) : IRequest<Result<ParametreMinimalRes>>;

    public class GetParametreMinimalQueryHandler : IRequestHandler<GetParametreMinimalQuery, Result<ParametreMinimalRes>>
    {
        private readonly IDbCtxWrapperFactory _dbCtxWrapperFactory;
        private readonly IMapper _mapper;

        public GetParametreMinimalQueryHandler(IDbCtxWrapperFactory dbCtxWrapperFactory, IMapper mapper)
            => (_dbCtxWrapperFactory, _mapper) = (dbCtxWrapperFactory, mapper);

        public async Task<Result<ParametreMinimalRes>> Handle(GetParametreMinimalQuery req, CancellationToken ct)
        {
            using var ctx = _dbCtxWrapperFactory.Create();
            var parametre = await _mapper.ProjectTo<ParametreMinimalRes>(ctx.SetAsNoTracking<Parametre>()
                .Where(p => p.CodiEmpresa == req.CodiEmpresa && p.CodiParametre == req.CodiParametre)).FirstOrDefaultAsync(ct);
            return parametre is null
                ? await Result<ParametreMinimalRes>.FailAsync(null, $"Paràmetre {req.CodiParametre} inexistent")
                : await Result<ParametreMinimalRes>.SuccessAsync(parametre, string.Empty);
        }
    }
}

namespace MyApp.Application.Features.SiiIdTypeFeatures.Queries
{
    public record GetSiiIdTypesMinimalQuery : IRequest<Result<List<SiiIdTypeMinimalRes>>>;

    public class GetSiiIdTypesMinimalQueryHandler : IRequestHandler<GetSiiIdTypesMinimalQuery, Result<List<SiiIdTypeMinimalRes>>>
    {
        private readonly IDbCtxWrapperFactory _dbCtxWrapperFactory;
        private readonly IMapper _mapper;

        public GetSiiIdTypesMinimalQueryHandler(IDbCtxWrapperFactory dbCtxWrapperFactory, IMapper mapper)
            => (_dbCtxWrapperFactory, _mapper) = (dbCtxWrapperFactory, mapper);

        public async Task<Result<List<SiiIdTypeMinimalRes>>> Handle(GetSiiIdTypesMinimalQuery req, CancellationToken ct)
        {
            using var ctx = _dbCtxWrapperFactory.Create();
            var tipus = await _mapper.ProjectTo<SiiIdTypeMinimalRes>(ctx.SetAsNoTracking<SiiIdType>().OrderBy(s => s.CodiSiiIdType)).ToListAsync(ct);
            return await Result<List<SiiIdTypeMinimalRes>>.SuccessAsync(tipus, string.Empty);
        }
    }
}
