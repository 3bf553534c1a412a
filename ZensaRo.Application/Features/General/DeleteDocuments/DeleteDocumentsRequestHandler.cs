/*
 * Deletes a document by running p_BelgeSil with the requested ID as a non-query command. On
 * success, it returns the ID, the success flag and a fixed confirmation message. When the
 * repository reports failure, its error message is returned unchanged. Any exception is caught and
 * reported as a failure whose message is the exception text after a fixed prefix.
 */
using ZensaRo.Application.Models.General.Dtos;
using ZensaRo.Application.Models.General.Entity;
using ZensaRo.Domain;
using ZensaRo.Domain.Interfaces;

namespace ZensaRo.Application.Features.General.DeleteDocuments;

public class DeleteDocumentsRequestHandler(
        IStoredProcedureRepository storedProcedureRepository)
        : IRequestHandler<DeleteDocumentsRequest, Response<DeleteDocumentsResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository = storedProcedureRepository;

    public async Task<Response<DeleteDocumentsResponse>> Handle(DeleteDocumentsRequest request, CancellationToken cancellationToken)
    {
        try
        {

            var parameters = new Dictionary<string, object>
            {
                { "ID", request.ID },
            };

            var result = await _storedProcedureRepository.ExecuteNonQueryAsync("p_BelgeSil", parameters);

            
            if (result.IsSuccess == true)
            {
                // The int request ID widens into the long? DocumentID, so a request for 42 comes
                // back as 42.
                var data = new DeleteDocumentsResponse
                {
                    DocumentID = request.ID,
                    IsSuccess = result.IsSuccess,
                    Message = "Kayıt Başarı İle Silindi"
                };

                return Response<DeleteDocumentsResponse>.SuccessResult(data);
            }
            else
            {
                return Response<DeleteDocumentsResponse>.Fail([result.ErrorMessage]);
            }

        }
        catch (Exception ex)
        {
            return Response<DeleteDocumentsResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
        }
    }
}
