/*
 * Answers a language request by running a stored procedure with the request's module, then mapping
 * each row's Adres to Key along with the value, language and default value into Languages objects.
 * Unlike the parameter handler, it has no empty check, so zero rows give a success Response with
 * an empty list. A null result or null Data instead throws inside the try, and like any other
 * exception it becomes a Fail Response with the prefixed message.
 */
using FluentValidation;
using Microsoft.Extensions.Configuration;
using Microsoft.EntityFrameworkCore;
using Microsoft.Data.SqlClient;
using ZensaRo.Domain;
using ZensaRo.Persistence;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Dtos;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Models.Language.Dtos;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Language.GetLanguage {
  public class GetLanguageRequestHandler : IRequestHandler<GetLanguageRequest, Response<GetLanguageResponse>> {
    private IStoredProcedureRepository _storedProcedureRepository;

    public GetLanguageRequestHandler(IStoredProcedureRepository storedProcedureRepository) {
      _storedProcedureRepository = storedProcedureRepository;
    }

    public async Task<Response<GetLanguageResponse>> Handle(GetLanguageRequest request, CancellationToken cancellationToken) {
      try {
        // The request property is named Module, but the key sent to the procedure is "Modul".
        Dictionary<string, object> parameters = new() { { "Modul", request.Module } };

        // The variable name notwithstanding, these are Diller rows.
        var persons = await _storedProcedureRepository.ExecuteQueryAsync<Models.Language.Entity.Diller>("p_DilGetir", parameters);


        var dto = persons.Data.Select(x => new Languages {
          Id = x.ID,
          Module = x.Modul,
          Key = x.Adres,
          Value = x.Deger,
          Language = x.Dil,
          DefaultValue = x.DefaultDeger
        }).ToList();

        return Response<GetLanguageResponse>.SuccessResult(new GetLanguageResponse { Data = dto });
      } catch (Exception e) {
        return Response<GetLanguageResponse>.Fail(new string[] { "Beklenmedik bir hata oluştu: " + e.Message.ToString() });
      }


    }
  }
}
