/*
 * Saves a customer payment note by sending the request fields to the p_CariOdemeNotuKaydet stored
 * procedure, then returns the new ID as an integer. The caller needs the Cari permission, and the
 * recorded user is the name in the caller's claims. A failed procedure call returns its error
 * message; any exception becomes a failed Response with the generic prefix.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Customer.CreateCustomerPaymentNote
{
    public class CreateCustomerPaymentNoteRequestHandler : IRequestHandler<CreateCustomerPaymentNoteRequest, Response<CreateCustomerPaymentNoteResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _httpContextAccessor;
        private readonly UserPermissionService _permission;
        public CreateCustomerPaymentNoteRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _httpContextAccessor = contextAccessor;
            _permission = permission;
        }

        public async Task<Response<CreateCustomerPaymentNoteResponse>> Handle(CreateCustomerPaymentNoteRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Thrown inside the try, so the catch returns it as a failed Response.
                if (_permission.UserPermissions.Cari == false) { throw new ForbiddenException(); }

                var name = _httpContextAccessor.HttpContext.User.GetUserName();
                var iduser = _httpContextAccessor.HttpContext.User.GetUserIdValue();
                var fullname = _httpContextAccessor.HttpContext.User.GetFullName();
                var branchId = _httpContextAccessor.HttpContext.User.GetBranchId();

                // ID, amount and dates go into the dictionary as they are, nulls included; only
                // PaymentNote is given a default.
                var parameters = new Dictionary<string, object>
                {
                    { "ID", request.ID },
                    { "CariID", request.CustomerID },
                    { "OdemeTutari", request.PaymentAmount },
                    { "OdemeTarihi", request.PaymentDate },
                    { "OdemeNotu", request.PaymentNote ?? string.Empty },
                    { "IslemTarihi", request.TransactionDate },
                    { "KayitEdenKullanici", name },
                    { "KayitTarihi", request.CreatedDate },
                };

                var result = await _storedProcedureRepository.ExecuteScalarAsync<string>("p_CariOdemeNotuKaydet", parameters);

                if (result.IsSuccess)
                {
                    // The scalar arrives as a string. "42" gives 42, no value gives 0 because
                    // Convert.ToInt32 maps a null string to 0, and a non-numeric string throws
                    // into the catch.
                    var customerpaymentnoteID = Convert.ToInt32(result.Data.FirstOrDefault());
                    return Response<CreateCustomerPaymentNoteResponse>.SuccessResult(new CreateCustomerPaymentNoteResponse { CustomerPaymentNoteID = customerpaymentnoteID });
                }
                else
                {
                    return Response<CreateCustomerPaymentNoteResponse>.Fail([result.ErrorMessage]);
                }
            }
            catch (Exception e)
            {
                return Response<CreateCustomerPaymentNoteResponse>.Fail(["Beklenmedik bir hata oluştu: " + e.Message,]);
            }
        }
    }
}
