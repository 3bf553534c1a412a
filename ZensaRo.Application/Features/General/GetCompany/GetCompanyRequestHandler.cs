/*
 * Fetches companies through IGeneralRepository.GetByCompanyIdAsync, which takes no arguments. Each
 * row's ID, name, code and year are mapped into a Vw_CompanyDto. The mapped list is returned as a
 * success, while any exception is turned into a failed response carrying its message.
 */
using ZensaRo.Application.Models.General.Dtos;
using ZensaRo.Domain;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;

namespace ZensaRo.Application.Features.General.GetCompany;

public class GetCompanyRequestHandler(
        IStoredProcedureRepository storedProcedureRepository, IGeneralRepository generalRepository)
        : IRequestHandler<GetCompanyRequest, Response<GetCompanyResponse>>
{
	private readonly IGeneralRepository _generalRepository = generalRepository;
	public async Task<Response<GetCompanyResponse>> Handle(GetCompanyRequest request, CancellationToken cancellationToken)
	{
		try
		{

			var result = await _generalRepository.GetByCompanyIdAsync();
			var data = result.Select(x => new Vw_CompanyDto
			{
				ID =				x.ID,
				CompanyName =		x.SirketAdi,
				CompanyCode =		x.SirketKodu,
				Year =				x.Yil
			}).ToList();

			var response = new GetCompanyResponse
			{
				Data = data
			};

			return Response<GetCompanyResponse>.SuccessResult(response);
		}
		catch (Exception ex)
		{
			return Response<GetCompanyResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
		}
	}
}
