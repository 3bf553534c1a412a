/*
 * Reads permission records through the p_YetkiGetir stored procedure, filtered by user and
 * company. The handler passes both filters as parameters and throws when no rows come back.
 * Otherwise it copies each Yetkilendirme row into an AuthorizationDto for the response. The
 * validator has no rules, so every request reaches the handler.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Features.Authority;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Authority.Dtos;
using ZensaRo.Domain.Entities.Flap;
using ZensaRo.Domain.Interfaces;
using FluentValidation;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Application.Features.Authority
{
    public class GetAuthorizationRequest : IRequest<Response<GetAuthorizationResponse>>
    {
        /// <summary>
        /// Defaults to an empty string, so the Kullanici parameter has a value even when the caller
        /// leaves this unset.
        /// </summary>
        [SwaggerSchema("Kullanici ya göre filtre verir.", Nullable = true)]
        public string User { get; set; } = "";

        /// <summary>
        /// Unlike User, this has no default, so the Sirket parameter can be null.
        /// </summary>
        [SwaggerSchema("Sirket ya göre filtre verir.", Nullable = true)]
        public string? Company { get; set; }
    }

    public class GetAuthorizationRequestHandler : IRequestHandler<GetAuthorizationRequest, Response<GetAuthorizationResponse>>
    {
        private readonly IStoredProcedureRepository storedProcedureRepository;

        public GetAuthorizationRequestHandler(IStoredProcedureRepository storedProcedureRepository)
        {
            this.storedProcedureRepository = storedProcedureRepository;
        }

        public async Task<Response<GetAuthorizationResponse>> Handle(GetAuthorizationRequest request, CancellationToken cancellationToken)
        {
            // SP'nin döndürdüğü geniş tipi al
            var parameters = new Dictionary<string, object>
            {
                { "Kullanici", request.User },
                { "Sirket", request.Company }
            };
            var result = await this.storedProcedureRepository
                .ExecuteQueryAsync<Yetkilendirme>("p_YetkiGetir", parameters);

            // A null result, null data and an empty list all count as no records, so a success
            // response never holds an empty list.
            if (result is null || result.Data is null || !result.Data.Any())
            {
                throw new AuthorizationDoesNotExistsException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
            }
            // AutoMapper yerine manuel mapping (SP sonucu farklı property adlarına sahip)
            var dtoList = result.Data.Select(x => new AuthorizationDto
            {
                ID = x.ID,
                Username = x.Kullanici,
                Company = x.Sirket,
                BranchCode = x.SubeKodu,
                Module = x.Modul,
                HasAuthorization = x.Yetki,
                Description = x.Aciklama
            }).ToList();


            // The list keeps the order in which the procedure returned the rows.
            return Response<GetAuthorizationResponse>.SuccessResult(new GetAuthorizationResponse
            {
                Data = dtoList
            });
        }
    }

    /// <summary>
    /// Defines no rules, so every request passes validation.
    /// </summary>
    public class GetAuthorizationRequestValidator : AbstractValidator<GetAuthorizationRequest>
    {
        public GetAuthorizationRequestValidator()
        {
        }
    }
}
