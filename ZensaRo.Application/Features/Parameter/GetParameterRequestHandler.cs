/*
 * Answers a parameter request by running a stored procedure filtered by the request's module,
 * mapping each returned row to a ParameterDto and wrapping the list in a success Response. Any
 * exception is turned into a Fail Response whose single message is the exception's message after a
 * fixed prefix, so errors reach the caller as a result rather than as a thrown exception.
 */
using FluentValidation;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Parameter.Dtos;
using ZensaRo.Application.Models.Parameter.Entity;
using ZensaRo.Application.Models.Stock.Dtos;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Parameter {
  public class GetParameterRequestHandler : IRequestHandler<GetParameterRequest, Response<GetParameterResponse>> {
    private IStoredProcedureRepository _storedProcedureRepository;

    public GetParameterRequestHandler(IStoredProcedureRepository storedProcedureRepository) {
      _storedProcedureRepository = storedProcedureRepository;

    }
    public async Task<Response<GetParameterResponse>> Handle(GetParameterRequest request, CancellationToken cancellationToken) {
      try {
        // The module value is passed exactly as received, with no trimming or check for an empty
        // string.
        Dictionary<string, object> parameters = new() { { "Modul", request.Modul } };

        var data = await _storedProcedureRepository.ExecuteQueryAsync<Parametre>("p_StokParametreleri", parameters);

        // A null result, a null Data list and zero rows are all treated alike as no match.
        if (data == null || data.Data == null || !data.Data.Any()) {
          // Because this throw is inside the try, the catch below turns it into a Fail Response,
          // with the prefix added in front of this message.
          throw new ParameterDoesNotExistsException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
        }

        // Each stored-procedure row is copied field by field into the DTO, and the list order
        // follows the procedure's row order.
        var parameterList = data.Data.Select(x => new ParameterDto {
          ParameterID = x.ParametreID,
          ParameterName = x.ParametreAdi,
          Value = x.Deger,
          Module = x.Modul,
          CreatedAt = x.KayitZamani
        }).ToList();

        return Response<GetParameterResponse>.SuccessResult(new GetParameterResponse { Data = parameterList });
      } catch (Exception ex) {
        return Response<GetParameterResponse>.Fail(new[] { "Beklenmedik bir hata oluştu: " + ex.Message });
      }
    }
  }
}
