/*
 * Handles the MediatR request that saves a bank branch. Handle checks two permission flags and
 * reads the caller's user name from the HTTP context claims. It then asks the bank repository for
 * a branch with the same code and name, and sends the request fields to the p_BankaSubeKaydet
 * procedure. The scalar the procedure returns becomes the branch ID in the response. Every
 * failure, whether thrown or reported by the repository, leaves the method as a failed Response
 * rather than an exception.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using Microsoft.AspNetCore.Http;
using Microsoft.Data.SqlClient;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.WebSockets;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.Bank.CreateBankBranch
{
    public class CreateBankBranchRequestHandler : MediatR.IRequestHandler<CreateBankBranchRequest, Response<CreateBankBranchResponse>>
    {
        /// <summary>
        /// Runs named stored procedures with a parameter dictionary; it has no access modifier, so
        /// it is private.
        /// </summary>
        IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _contextAccessor;
        private readonly UserPermissionService _permission;
        private readonly IBankRepository _bankRepository;

        public CreateBankBranchRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission, IBankRepository bankRepository)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _permission = permission;
            _bankRepository = bankRepository;
        }
        public async Task<Response<CreateBankBranchResponse>> Handle(CreateBankBranchRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Both Banka and BankaTanimlamaKaydet must be true; either one missing throws
                // ForbiddenException, which the catch below turns into a failed Response.
                if (!_permission.UserPermissions.Banka)
                {
                    throw new ForbiddenException();
                }
                if (!_permission.UserPermissions.BankaTanimlamaKaydet)
                {
                    throw new ForbiddenException();
                }
                // Only the user name reaches the procedure, as KayitYapanKullanici; the request
                // itself carries no author field.
                var _UserName = _contextAccessor.HttpContext.User.GetUserName();
                var _UserID = _contextAccessor.HttpContext.User.GetUserIdValue();
                var _FullName = _contextAccessor.HttpContext.User.GetFullName();
                var _BranchID = _contextAccessor.HttpContext.User.GetBranchId();

                var _Branches = await _bankRepository.GetByBankBranchesAsync(request.SubeKodu, request.SubeAdi);
                // The duplicate error is raised when ID is null, 0 or -1; a null ID is later sent
                // as NULL. Any other ID skips it, whatever the lookup returns.
                if (_Branches != null && (request.ID == null || request.ID == 0 || request.ID == -1))
                {
                    throw new AlreadyExistException("Göndermiş Olduğunuz Bilgilere Ait Banka Subesi Daha Önce Kayıtlıdır!!!");
                }
                // Optional fields map C# null to DBNull.Value so the procedure receives SQL NULL;
                // BankaID and SubeKodu are passed as given.
                var parameters = new Dictionary<string, object>
                {
                    { "ID", request.ID ?? (object)DBNull.Value },
                    { "BankaID", request.BankaID },
                    { "SubeKodu", request.SubeKodu },
                    { "SubeAdi", request.SubeAdi ?? (object)DBNull.Value },
                    { "Adres", request.Adres ?? (object)DBNull.Value },
                    { "Il", request.Il ?? (object)DBNull.Value },
                    { "Ilce", request.Ilce ?? (object)DBNull.Value },
                    { "Telefon1", request.Telefon1 ?? (object)DBNull.Value },
                    { "Telefon2", request.Telefon2 ?? (object)DBNull.Value },
                    { "Faks", request.Faks ?? (object)DBNull.Value },
                    { "Yetkili1", request.Yetkili1 ?? (object)DBNull.Value },
                    { "Yetkili2", request.Yetkili2 ?? (object)DBNull.Value },
                    { "EMail", request.EMail ?? (object)DBNull.Value },
                    { "Aciklama", request.Aciklama ?? (object)DBNull.Value },
                    { "KayitYapanKullanici", _UserName }
                };

                var result = await _storedProcedureRepository.ExecuteScalarAsync<decimal>("p_BankaSubeKaydet", parameters);

                if (result.IsSuccess)
                {
                    // Convert.ToInt32 rounds a decimal to the nearest integer with ties to even,
                    // so 12.5 becomes 12; a value beyond the int range throws OverflowException
                    // and ends in the catch below.
                    int _BankBranchID = Convert.ToInt32(result.Data.FirstOrDefault());
                    return Response<CreateBankBranchResponse>.SuccessResult(new CreateBankBranchResponse()
                    {
                        BankBranchId = _BankBranchID,
                        IsSuccess = result.IsSuccess,
                        Message = "Kayıt Başarı İle kaydedildi"
                    });
                }
                return Response<CreateBankBranchResponse>.Fail(new[] { result.ErrorMessage });
            }
            catch (Exception ex)
            {
                // Catches everything, including the ForbiddenException and AlreadyExistException
                // thrown above, so callers see only a Fail response carrying the exception
                // message.
                return Response<CreateBankBranchResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
            }
        }
    }
}
