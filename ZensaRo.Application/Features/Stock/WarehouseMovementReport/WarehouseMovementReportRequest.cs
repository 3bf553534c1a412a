/*
 * Produces a warehouse movement report for one stock code from a start date by running the
 * p_DepoHareketRaporu stored procedure. The handler first checks two user permission flags, then
 * turns the optional request fields into the procedure's StokKodu and Tarih parameters. The
 * procedure's rows come back as column-name-to-value dictionaries and are passed straight into the
 * response without mapping. Any failure, including a denied permission, ends as a Fail response
 * rather than an exception.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Stock;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using FluentValidation;
using MediatR;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Logging;
using Swashbuckle.AspNetCore.Annotations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Stock.WarehouseMovementReport
{
    public class WarehouseMovementReportRequest : IRequest<Response<WarehouseMovementReportResponse>>
    {
        /// <summary>
        /// Null and empty are both sent to the procedure as an empty string.
        /// </summary>
        [SwaggerSchema("StokKodu")]
        public string? StokKodu { get; set; }

        /// <summary>
        /// Only the date part reaches the procedure; the time of day is dropped when it is
        /// formatted.
        /// </summary>
        [SwaggerSchema("Start date")]
        public DateTime? Date { get; set; }
    }

    public class WarehouseMovementReportRequestHandler : IRequestHandler<WarehouseMovementReportRequest, Response<WarehouseMovementReportResponse>>
    {
        IStoredProcedureRepository _iStoredProcedureRepository;
        UserPermissionService _permission;
        public WarehouseMovementReportRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IStockRepository stockRepository)
        {
            _iStoredProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }

        /// <summary>
        /// Both flags are nullable, and `!= true` treats null the same as false, so a missing
        /// permission value also denies access.
        /// </summary>
        public async Task<Response<WarehouseMovementReportResponse>> Handle(WarehouseMovementReportRequest request, CancellationToken cancellationToken)
        {
            try
            {
                if (_permission.UserPermissions.Stok != true)
                {
                    throw new ForbiddenException();
                }
                if (_permission.UserPermissions.StokRapor != true)
                {
                    throw new ForbiddenException();
                }

              // The date is formatted as yyyyMMdd, eight digits of year, month and day. With no
              // date the literal "00010101" is sent, which is DateTime.MinValue in that format, so
              // an omitted date reaches the procedure as the earliest possible date.
              var parameters = new Dictionary<string, object>
              {
                  { "StokKodu", string.IsNullOrEmpty(request.StokKodu)? "":request.StokKodu },
                  { "Tarih",request.Date?.ToString("yyyyMMdd")??"00010101" },
              };
                // Rows are typed as dictionaries, so the report's columns are whatever the
                // procedure returns and nothing here fixes their names.
                var result = await _iStoredProcedureRepository.ExecuteQueryDynamicAsync<Dictionary<string,object>>("p_DepoHareketRaporu", parameters);

                if (!result.IsSuccess)
                {
                    // Uses the repository's own error text when it has one, otherwise a fixed
                    // report-failure message.
                    return Response<WarehouseMovementReportResponse>.Fail(result.ErrorMessage ?? "Rapor alınamadı");
                }
                // ToList copies the rows into the response's list.
                return Response<WarehouseMovementReportResponse>.SuccessResult(new WarehouseMovementReportResponse
                {
                    Data = result.Data.ToList()
                });              
            }
            catch (Exception ex)
            {
                // Catches everything, so the ForbiddenException thrown above also arrives as a
                // Fail response whose message has the exception text added on.
                return Response<WarehouseMovementReportResponse>.Fail("Beklenmedik bir hata oluştu: " + ex.Message);
            }
        }
    }
    public class WarehouseMovementReportRequestValidator : AbstractValidator<WarehouseMovementReportRequest>
    {
        public WarehouseMovementReportRequestValidator()
        {
        }
    }
    public class WarehouseMovementReportResponse
    {
        /// <summary>
        /// Starts as an empty list, so a response is never serialised with a null Data.
        /// </summary>
        public List<Dictionary<string, object>> Data { get; set; } = new();

    }
}
