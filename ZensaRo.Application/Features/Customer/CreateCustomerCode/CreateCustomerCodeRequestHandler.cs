/*
 * Generates a customer code by calling the p_CariKoduOlustur stored procedure with the request's
 * TYPE and returns the first string it yields. The caller needs both the Cari and the
 * CariKartKaydet permission. A missing one throws inside the try and comes back as a failed
 * Response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using System.Net.Http.Headers;

namespace ZensaRo.Application.Features.Customer.CreateCustomerCode
{
    public class CreateCustomerCodeRequestHandler : IRequestHandler<CreateCustomerCodeRequest, Response<CreateCustomerCodeResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;

        public CreateCustomerCodeRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, IInvoiceRepository invoiceRepository)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }

        public async Task<Response<CreateCustomerCodeResponse>> Handle(CreateCustomerCodeRequest request, CancellationToken cancellationToken)
        {
            try
            {
                if (_permission.UserPermissions.Cari == false) { throw new ForbiddenException(); }
                if (_permission.UserPermissions.CariKartKaydet == false) { throw new ForbiddenException(); }

                var parameters = new Dictionary<string, object>
                {
                    { "TIP", request.TYPE }
                };

                // TYPE is passed as TIP without a check; when the client omits it, the request
                // default "-1" is sent.
                var customerCodeResult = await _storedProcedureRepository.ExecuteScalarAsync<string>("p_CariKoduOlustur", parameters);

                if (customerCodeResult.IsSuccess)
                {
                    // FirstOrDefault gives null when the call succeeds with no value, and the
                    // response then carries a null code.
                    return Response<CreateCustomerCodeResponse>.SuccessResult(new CreateCustomerCodeResponse { CustomerCode = customerCodeResult.Data.FirstOrDefault() });
                }
                else
                {
                    // A failed call returns the repository's error message, without the generic
                    // prefix that the catch adds.
                    return Response<CreateCustomerCodeResponse>.Fail([customerCodeResult.ErrorMessage]);
                }
            }
            catch (Exception e)
            {
                return Response<CreateCustomerCodeResponse>.Fail(["Beklenmedik bir hata oluştu: " + e.Message,]);
            }
        }
    }
}
