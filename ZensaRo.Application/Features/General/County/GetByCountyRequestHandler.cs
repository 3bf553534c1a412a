/*
 * Looks up district details through IGeneralRepository.GetByCountyIdAsync, passing the district
 * name from the request. Each row is mapped to a vw_county DTO holding district, city and country
 * data. The list is returned as a success, and any exception becomes a failed response carrying
 * the exception text.
 */
using ZensaRo.Application.Models.General.Dtos;
using ZensaRo.Domain;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;

namespace ZensaRo.Application.Features.General.County;

public class GetByCountyRequestHandler(
        IStoredProcedureRepository storedProcedureRepository, IGeneralRepository generalRepository)
        : IRequestHandler<GetByCountyRequest, Response<GetByCountyResponse>>
{
	private readonly IGeneralRepository _generalRepository = generalRepository;
	public async Task<Response<GetByCountyResponse>> Handle(GetByCountyRequest request, CancellationToken cancellationToken)
	{
		try
		{

			// The name is passed exactly as received; no trimming or case change is applied before
			// the call.
			var result = await _generalRepository.GetByCountyIdAsync(request.DistrictName);
			var data = result.Select(x => new vw_county
			{
				DistrictId = 		x.IlceID,
				DistrictName = 		x.IlceIsim,
                CityName = 			x.SehirIsim,
                CountryName = 		x.Ulke,
				CountryCode =       x.UlkeKod,
			}).ToList();

			var response = new GetByCountyResponse
			{
				Data = data
			};

			return Response<GetByCountyResponse>.SuccessResult(response);
		}
		catch (Exception ex)
		{
			return Response<GetByCountyResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
		}
	}
}
