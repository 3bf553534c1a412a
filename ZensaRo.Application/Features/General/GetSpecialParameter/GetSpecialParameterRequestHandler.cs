/*
 * Reads special parameters from IGeneralRepository and maps each entity to a SpecialParameterDto
 * with its id, name, value, module and record time. Any exception, including one from the
 * repository, is returned as a failed Response carrying the exception message.
 */
using AutoMapper;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models.General.Dtos;
using ZensaRo.Domain.Entities.General;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using FluentValidation;
using MediatR;

namespace ZensaRo.Application.Features.General.GetSpecialParameter;

public class GetSpecialParameterRequestHandler : IRequestHandler<GetSpecialParameterRequest, ZensaRo.Application.Models.Response<GetSpecialParameterResponse>>
{
    private readonly  IGeneralRepository _generalRepository;
    
    public GetSpecialParameterRequestHandler(IStoredProcedureRepository storedProcedureRepository, IGeneralRepository generalRepository)
    {
        _generalRepository = generalRepository;
    }
    
    public async Task<ZensaRo.Application.Models.Response<GetSpecialParameterResponse>> Handle(GetSpecialParameterRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The mapping keeps the repository's order, and an empty result yields an empty Data
            // list.
            var result = await _generalRepository.GetSpecialParameters();
            
            return  ZensaRo.Application.Models.Response<GetSpecialParameterResponse>.SuccessResult(new GetSpecialParameterResponse()
            {
                Data = result.Select(x => new SpecialParameterDto
                {
                    ParameterId = x.ParametreID,
                    ParameterName = x.ParametreAdi,
                    Value = x.Deger,
                    Module = x.Modul,
                    RecordDate = x.KayitZamani
                }).ToList()
            });
           
        
        }
        catch (Exception ex)
        {
            return ZensaRo.Application.Models.Response<GetSpecialParameterResponse>.Fail(
                new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" }
            );
        }
    }
}
