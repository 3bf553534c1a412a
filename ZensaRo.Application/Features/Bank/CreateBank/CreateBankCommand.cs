/*
 * Adds or updates a bank record through a MediatR request and its handler. The handler checks the
 * Banka and BankaTanimlamaKaydet flags and reads the caller's user name and branch from the HTTP
 * context. When the request ID is null, 0 or -1, it rejects a bank name the repository already holds. It then
 * calls p_BankaKaydet and turns the scalar that comes back into the response's BankId. Every
 * exception, including the permission and duplicate errors, is caught and returned as a failed
 * Response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Bank.CreateBank;
public class CreateBankRequest : IRequest<Response<CreateBankResponse>>
{
    [Required]
    [SwaggerSchema("Banka ID'si (zorunlu)", Nullable = true)]
    public long? ID { get; set; }

    [Required]
    [SwaggerSchema("Şube ID'si (zorunlu)", Nullable = true)]
    public int? BranchID { get; set; }

    [Required]
    [SwaggerSchema("Banka Adı (zorunlu)", Nullable = false)]
    public required string BankName { get; set; }

    [SwaggerSchema("Kaydı yapan kullanıcı (zorunlu)", ReadOnly = true)]
    public string? RecordedByUser { get; set; } = null;
}
public class CreateBankRequestHandler : IRequestHandler<CreateBankRequest, Response<CreateBankResponse>>
{
    private readonly IStoredProcedureRepository storedProcedureRepository;
    private readonly IHttpContextAccessor contextAccessor;
    private readonly UserPermissionService _permission;
    private readonly IBankRepository _bankRepository;

    public CreateBankRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission, IBankRepository bankRepository)
    {
        this.storedProcedureRepository = storedProcedureRepository;
        this.contextAccessor = contextAccessor;
        _permission = permission;
        _bankRepository = bankRepository;
    }

    public async Task<Response<CreateBankResponse>> Handle(CreateBankRequest request, CancellationToken cancellationToken)
    {
        try
        {
            #region Permission
            if (!_permission.UserPermissions.Banka)
            {
                throw new ForbiddenException();
            }

            if (!_permission.UserPermissions.BankaTanimlamaKaydet)
            {
                throw new ForbiddenException();
            }
            #endregion

            #region Context
            string _UserName = contextAccessor.HttpContext.User.GetUserName();
            var _UserId = contextAccessor.HttpContext.User.GetUserIdValue();
            var _FullName = contextAccessor.HttpContext.User.GetFullName();
            string _branchId = contextAccessor.HttpContext.User.GetBranchId();
            #endregion

            // Looks up the bank by name before saving. The result is used only in the duplicate
            // check below.
            var getByBank = await _bankRepository.GetByBankNameAsync(request.BankName);

            // Example: ID -1, 0 or null with a name already stored raises AlreadyExistException,
            // which the catch returns as a failure. ID 5 with the same name skips this check and
            // goes straight to the procedure.
            if (getByBank != null && (request.ID == null || request.ID == 0 || request.ID == -1))
            {
                throw new AlreadyExistException($"{request.BankName} Banka Daha Önce Kayıtlıdır!!!");
            }

            var procedureParameters = new Dictionary<string, object>
            {
                {"ID", request.ID.HasValue ? request.ID.Value : DBNull.Value},
                { "SubeID", _branchId },
                { "BankaAdi", request.BankName },
                { "KayitYapanKullanici", _UserName }
            };
            // The procedure returns a single decimal scalar, which is read below as the bank's id.
            var cbAccountStoredProcedure = await storedProcedureRepository.ExecuteScalarAsync<decimal>("p_BankaKaydet", procedureParameters);
            if (cbAccountStoredProcedure.IsSuccess)
            {
                // Takes the first value in Data and converts it with Convert.ToInt32, which rounds
                // a decimal to a whole number, so 42.0 becomes 42. An empty result gives 0. A
                // value outside the int range throws, and the catch turns that into a failed
                // Response.
                var id = Convert.ToInt32((cbAccountStoredProcedure).Data.FirstOrDefault());

                return Response<CreateBankResponse>.SuccessResult(
                    new CreateBankResponse
                    {
                        BankId = id,
                        IsSuccess = cbAccountStoredProcedure.IsSuccess,
                        Message = "Kayıt Başarı İle kaydedildi"
                    });
            }
            // The procedure's error text is returned as is.
            return Response<CreateBankResponse>.Fail(cbAccountStoredProcedure.ErrorMessage);

        }
        catch (Exception ex)
        {
            // Prefixes the exception message for every kind of failure.
            return Response<CreateBankResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }


    }
}
