/*
 * Reads checks/bills and their transaction rows in one stored-procedure call and maps both result
 * sets to DTOs. Handle first checks the CekSenet permission flag. It then runs p_CekSenetleriGetir
 * through ExecuteQueryMultipleAsync, which yields two sequences: CekSenet header rows, then
 * CekSenetIslemler rows. Each sequence is projected field by field, and the two lists are returned
 * together in GetBringChecksandBillsResponse. Any exception, including the permission denial,
 * becomes a failed Response that carries the exception message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Case.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Bank.GetBringChecksandBills
{
    public class GetBringChecksandBillsRequestHandler : IRequestHandler<GetBringChecksandBillsRequest, Response<GetBringChecksandBillsResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        /// <summary>
        /// Per-request permission source; this handler reads only its UserPermissions.CekSenet
        /// flag.
        /// </summary>
        private UserPermissionService _permission;

        public GetBringChecksandBillsRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }

        public async Task<Response<GetBringChecksandBillsResponse>> Handle(GetBringChecksandBillsRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // The ForbiddenException is thrown inside the try, so the catch below turns it
                // into a Fail response with the exception's message.
                if (!_permission!.UserPermissions!.CekSenet) { throw new ForbiddenException(); }

                // The keys carry the @ prefix and must match the procedure's parameter names; both
                // request strings are passed as they arrive.
                var parameters = new Dictionary<string, object>
    {
        { "@BorderoNo", request.PayrollNumber },
        { "@IslemTuru", request.TransactionType }
    };
                // The order of the generic arguments must match the order of the procedure's
                // result sets: the first set binds to CekSenet and the second to CekSenetIslemler.
                var (checkBills, checkBillTransactions) = await _storedProcedureRepository.ExecuteQueryMultipleAsync<ZensaRo.Application.Models.Case.Entity.CekSenet, Models.Case.Entity.CekSenetIslemler>("p_CekSenetleriGetir", parameters);

                var checkBillDtos = checkBills.Select(x => new CheckBillDto
                {
                    ID = x.ID,
                    TransactionType = x.IslemTuru,
                    PayrollNumber = x.BordroNo,
                    RecordDate = x.KayitTarihi,
                    CustomerId = x.CariID,
                    CustomerCode = x.CariKod,
                    CustomerName = x.CariIsim,
                    AC = x.AC,
                    PrincipalDebtor = x.AsilBorclu,
                    Endorser = x.CiroEden,
                    PostToCustomer = x.CariyeIslensin,
                    MaturityDate = x.VadeTarihi,
                    PaymentDate = x.OdemeTarihi,
                    AccountNumber = x.HesapNo,
                    IbanNumber = x.IbanNo,
                    Bank = x.Banka,
                    Branch = x.Sube,
                    City = x.Il,
                    District = x.Ilce,
                    SerialNumber = x.SeriNo,
                    Description1 = x.Aciklama1,
                    Description2 = x.Aciklama2,
                    Amount = x.Tutar,
                    RecordDateDb = x.KayitTarihi_DB,
                    CreatedByUser = x.KayitYapanKullanici,
                    EditDate = x.DuzenlemeTarihi,
                    EditedByUser = x.DuzenlemeYapanKullanici,
                    IsDeleted = x.Silindi,
                    DeletedDate = x.SilinenTarih,
                    DeletedByUser = x.SilenKullanici,
                    Type = x.Tipi,
                    GroupCode1Id = x.GrupKodu1ID,
                    GroupCode1 = x.GrupKodu1,
                    TrackingNumber = x.TakipNo,
                }).ToList();

                // Transaction rows stay in a flat list and are not nested under their headers;
                // CheckNoteId holds each row's CekSenetID, which links it to a header.
                var checkBillTransactionDtos = checkBillTransactions.Select(x => new CheckBillTransactionDto
                {
                    ID = x.ID,
                    CheckNoteId = x.CekSenetID,
                    DocumentStatus = x.EvrakDurumu,
                    TransactionDate = x.IslemTarihi,
                    Code = x.Kod,
                    Name = x.Isim,
                    PayrollNumber = x.BordroNo,
                    Description = x.Aciklama,
                    RecordDate = x.KayitTarihi,
                    RecordedByUser = x.KayitYapanKullanici,
                    DeleteFlag = x.Sil,
                }).ToList();

                // ToList always produces a list, so on success both lists are non-null, though
                // either may be empty.
                return ZensaRo.Application.Models.Response<GetBringChecksandBillsResponse>.SuccessResult(new GetBringChecksandBillsResponse
                {
                    checkBillDtos = checkBillDtos,
                    checkBillTransactionDtos = checkBillTransactionDtos,
                });

            }
            catch (Exception ex)
            {
                return Response<GetBringChecksandBillsResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
