/*
 * Deletes a bank account record through a MediatR request and its handler. The handler first
 * requires both the Banka and BankaTanimlamaSil permission flags. It then reads the caller's user
 * name from the HTTP context and passes it, with the account ID, to the p_BankaHesapSil procedure.
 * The procedure's outcome becomes a success or failure Response. Any exception raised on the way,
 * including the permission denial, lands in the catch and comes back as a failed Response rather
 * than propagating.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.Bank.DeleteBankAccount;
public class DeleteBankAccountRequest : IRequest<Response<DeleteBankAccountResponse>>
{
    [Required]
    [SwaggerSchema("Banka Hesap Id (zorunlu)", Nullable = false)]
    public required int ID { get; set; }

    [SwaggerSchema("Silen Kullanıcı (zorunlu)", Nullable = false)]
    public string DeleteUser { get; set; }
}

public class DeleteBankAccountRequestHandler : IRequestHandler<DeleteBankAccountRequest, Response<DeleteBankAccountResponse>>
{
    private readonly IStoredProcedureRepository storedProcedureRepository;
    private readonly IHttpContextAccessor contextAccessor;
    private readonly UserPermissionService _permission;

    public DeleteBankAccountRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
    {
        this.storedProcedureRepository = storedProcedureRepository;
        this.contextAccessor = contextAccessor;
        _permission = permission;
    }

    /// <summary>
    /// Banka Hesap Silme
    /// </summary>
    /// <exception cref="ForbiddenException"></exception>
    public async Task<Response<DeleteBankAccountResponse>> Handle(DeleteBankAccountRequest request, CancellationToken cancellationToken)
    {
        try
        {
            #region Permission
            // Banka is checked before BankaTanimlamaSil. A caller lacking either flag gets
            // ForbiddenException, which the catch below turns into a failed Response carrying the
            // exception's message.
            if (!_permission.UserPermissions.Banka)
            {
                throw new ForbiddenException();
            }

            if (!_permission.UserPermissions.BankaTanimlamaSil)
            {
                throw new ForbiddenException();
            }
            #endregion

            #region Context
            // The user name read here is the value passed on as SilenKullanici.
            string _UserName = contextAccessor.HttpContext.User.GetUserName();
            var _UserId = contextAccessor.HttpContext.User.GetUserIdValue();
            var _FullName = contextAccessor.HttpContext.User.GetFullName();
            var _branchId = contextAccessor.HttpContext.User.GetBranchId();
            #endregion

            var procedureParameters = new Dictionary<string, object>
            {
                { "ID", request.ID },
                { "SilenKullanici",  _UserName },
            };
            // ExecuteNonQueryAsync reports its outcome through IsSuccess and ErrorMessage and
            // carries no new id, so the success response echoes request.ID.
            var cbBankaKaydetStoredProcedure = await storedProcedureRepository.ExecuteNonQueryAsync("p_BankaHesapSil", procedureParameters);

            if (cbBankaKaydetStoredProcedure.IsSuccess)
            {
                return Response<DeleteBankAccountResponse>.SuccessResult(
                new DeleteBankAccountResponse
                {
                    BankAccountId = request.ID,
                    IsSuccess = cbBankaKaydetStoredProcedure.IsSuccess,
                    Message = "Kayıt Başarı İle Silindi"
                });
            }
            // The procedure's own error text is passed through unchanged.
            return Response<DeleteBankAccountResponse>.Fail(cbBankaKaydetStoredProcedure.ErrorMessage);

        }
        catch (Exception ex)
        {
            // Prefixes the exception message, so a permission denial and a database failure both
            // surface as the same kind of failed Response.
            return Response<DeleteBankAccountResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
        }



    }
}
