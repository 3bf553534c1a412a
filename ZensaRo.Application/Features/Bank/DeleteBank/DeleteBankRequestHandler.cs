/*
 * Deletes a bank only after three gates pass. The caller must hold both the Banka and
 * BankaTanimlamaSil flags, IBankRepository must find the bank by ID, and the repository's count of
 * accounts linked to that ID must be exactly zero. Handle then runs the p_BankaSil stored
 * procedure with the ID and the caller's user name, taken from the HTTP context claims. The
 * procedure's IsSuccess chooses between a success Response echoing the ID and a Fail Response
 * carrying the procedure's error message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.AspNetCore.Http;

namespace ZensaRo.Application.Features.Bank.DeleteBank
{
    public class DeleteBankRequestHandler : IRequestHandler<DeleteBankRequest, ZensaRo.Application.Models.Response<DeleteBankResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IBankRepository _bankRepository;
        private readonly UserPermissionService _permission;
        private readonly IHttpContextAccessor _contextAccessor;
        public DeleteBankRequestHandler(IStoredProcedureRepository storedProcedureRepository, IBankRepository bankRepository, UserPermissionService permission, IHttpContextAccessor contextAccessor)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _bankRepository = bankRepository;
            _permission = permission;
            _contextAccessor = contextAccessor;
        }

        public async Task<ZensaRo.Application.Models.Response<DeleteBankResponse>> Handle(DeleteBankRequest request, CancellationToken cancellationToken)
        {
            // These checks sit before the try, so a ForbiddenException propagates out of Handle
            // instead of becoming a Fail response.
            if (!_permission.UserPermissions.Banka)
            {
                throw new ForbiddenException();
            }

            if (!_permission.UserPermissions.BankaTanimlamaSil)
            {
                throw new ForbiddenException();
            }
            // The deleting user is taken from the authenticated principal's claims and is later
            // sent as SilenKullanici.
            string _UserName = _contextAccessor.HttpContext.User.GetUserName();
            var _UserId = _contextAccessor.HttpContext.User.GetUserIdValue();
            string _FullName = _contextAccessor.HttpContext.User.GetFullName();
            var _BranchId = _contextAccessor.HttpContext.User.GetBranchId();
            try
            {

                var bank = await _bankRepository.GetByIdAsync(request.ID);

                // A missing bank is thrown as an exception, and the catch below returns it as a
                // Fail response made of the fixed prefix plus this message.
                if (bank == null)
                {

                    throw new InformatiorelatedtothisAccountisavailable("Hesap bulunamadı.");

                }

                var accountCount = await _bankRepository.GetBankAccountCountByParentIdAsync(request.ID);

                // Only a count of exactly zero lets deletion proceed. A count of 2 stops here, and
                // so does a null count, which is not read as zero.
                if (accountCount == null || accountCount.Value > 0)
                {

                    throw new InformatiorelatedtothisAccountisavailable("Bu Hesaba bağlı bilgiler mevcut Lütfen Kredi , Pos Hesaplarını, Çekleri  Kotrol ediniz");

                }




                var parameters = new Dictionary<string, object>
                        {
                            { "ID",request.ID },
                            { "SilenKullanici", _UserName },

                        };

                StoredProcedureResult<object> resultData = await _storedProcedureRepository.ExecuteNonQueryAsync("p_BankaSil", parameters);
                // On success the body echoes the request's ID; nothing is read back from the
                // database.
                if (resultData.IsSuccess)
                {
                    ZensaRo.Application.Models.Response<DeleteBankResponse> result = ZensaRo.Application.Models.Response<DeleteBankResponse>.SuccessResult
                    (new DeleteBankResponse
                    {
                        BankId = request.ID,
                        IsSuccess = resultData.IsSuccess,
                        Message = "Kayıt Başarı İle Silindi"
                    });

                    return result;
                }
                else
                {
                    // The repository's ErrorMessage is returned as the only entry, without the
                    // prefix the catch adds.
                    ZensaRo.Application.Models.Response<DeleteBankResponse> result = ZensaRo.Application.Models.Response<DeleteBankResponse>.Fail([resultData.ErrorMessage]);

                    return result;
                }
            }
            catch (Exception ex)
            {
                ZensaRo.Application.Models.Response<DeleteBankResponse> result = ZensaRo.Application.Models.Response<DeleteBankResponse>.Fail([$"Beklenmedik bir hata oluştu: {ex.Message}"]);
                return result;
            }

        }
    }
}
