/*
 * Lists documents through IGeneralRepository.GetByBelgelerAsync, filtering by the record ID and
 * module from the request, and maps each row into a DocumentsDto. The mapping carries the stored
 * document content along with its name, type and description. It also carries the users and dates
 * of creation and last change. The list is returned as a success, and any exception becomes a
 * failed response with its message.
 */
using ZensaRo.Application.Models.General.Dtos;
using ZensaRo.Domain;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;

namespace ZensaRo.Application.Features.General.GetByDocuments;

public class GetByDocumentsRequestHandler(
        IStoredProcedureRepository storedProcedureRepository, IGeneralRepository generalRepository)
        : IRequestHandler<GetByDocumentsRequest, Response<GetByDocumentsResponse>>
{
	private readonly IGeneralRepository _generalRepository = generalRepository;
	public async Task<Response<GetByDocumentsResponse>> Handle(GetByDocumentsRequest request, CancellationToken cancellationToken)
	{
		try
		{
			var result = await _generalRepository.GetByBelgelerAsync(request.ID, request.Module);
			// Belge is assigned to DocumentContent, so each listed document carries its content
			// and not just its metadata.
			var data = result.Select(x => new DocumentsDto
			{
				DocumentID =			x.BelgeID,
				DocumentName =			x.BelgeIsmi,
				Description =			x.Aciklama,
				DocumentType =			x.BelgeTuru,
				CreatedByUser =			x.KayitYapanKullanici,
				CreatedDate =			x.KayitTarihi,
                ModifiedByUser =		x.DuzenlemeYapanKullanici,
                ModifiedDate =			x.DuzenlemeTarihi,
                DocumentContent =		x.Belge,
				ID =					x.ID,
                Module =				x.Modul,
            }).ToList();

			var response = new GetByDocumentsResponse
			{
				Data = data
			};

			return Response<GetByDocumentsResponse>.SuccessResult(response);
		}
		catch (Exception ex)
		{
			return Response<GetByDocumentsResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
		}
	}
}
