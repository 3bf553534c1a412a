/*
 * Saves an uploaded document by decoding its base64 content into bytes. The bytes are passed to
 * p_BelgeKaydet together with the claims user name and the request's type, name, description,
 * module and record ID. The scalar the procedure returns is converted to int and returned as the
 * new document ID. Invalid base64 returns a specific failure, repository failures pass their error
 * message through, and any other exception becomes a failure with a fixed prefix.
 */
using ZensaRo.Application.Models.General.Dtos;
using ZensaRo.Domain;
using ZensaRo.Domain.Interfaces;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.General.Documents;

public class CreateDocumentsRequestHandler(
        IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor)
        : IRequestHandler<CreateDocumentsRequest, Response<CreateDocumentsResponse>>
{
	private readonly IStoredProcedureRepository _storedProcedureRepository = storedProcedureRepository;
	private readonly IHttpContextAccessor _contextAccessor = contextAccessor;

	public async Task<Response<CreateDocumentsResponse>> Handle(CreateDocumentsRequest request, CancellationToken cancellationToken)
	{
		try
		{
			byte[] belgeBinary;
			// Decoding comes first so malformed content is rejected before claims are read or the
			// database is called. The null-coalescing avoids an ArgumentNullException when
			// Document is null.
			try
			{
				belgeBinary = System.Convert.FromBase64String(request.Document ?? "");
			}
			catch (FormatException)
			{
				return Response<CreateDocumentsResponse>.Fail(["Document alanı geçersiz base64 formatında."]);
			}

			var _UserName = _contextAccessor.HttpContext.User.GetUserName();
			var _UserId = _contextAccessor.HttpContext.User.GetUserIdValue();
			var _FullName = _contextAccessor.HttpContext.User.GetFullName();
			var _BranchId = _contextAccessor.HttpContext.User.GetBranchId();
						

			// BelgeID is sent as -1 on every call, and the request's RecordID goes into the ID
			// parameter, null included.
			var parameters = new Dictionary<string, object>
			{
				{ "BelgeID", -1 },
				{ "KayitYapanKullanici", _UserName },
				{ "BelgeTuru", request.DocumentTypes },
				{ "BelgeIsmi", request.DocumentNamed },
				{ "Aciklama", request.Description },
                { "Modul", request.Module },
                { "Belge", belgeBinary },
                { "ID", request.RecordID }
            };

			var result = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_BelgeKaydet", parameters);

			if (result.IsSuccess)
			{
				// An empty Data yields 0 from FirstOrDefault, so the returned DocumentID would
				// then be 0.
				int _KayitID = System.Convert.ToInt32(result.Data.FirstOrDefault());

				var response = new CreateDocumentsResponse
				{
					DocumentID = _KayitID
				};
				return Response<CreateDocumentsResponse>.SuccessResult(response);
			}
			else
			{
				return Response<CreateDocumentsResponse>.Fail([result.ErrorMessage]);
			}
		}
		catch (Exception ex)
		{
			return Response<CreateDocumentsResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
		}
	}
}
