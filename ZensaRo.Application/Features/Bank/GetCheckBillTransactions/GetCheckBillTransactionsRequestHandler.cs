/*
 * Loads the transaction rows for one check/bill ID and maps them to CheckNoteTransactionsV2
 * objects. After the CekSenet permission check, p_CekSenetIslemleriGetir runs through
 * ExecuteQueryAsync with a single parameter. The Data sequence of the result is then projected
 * field by field into the response list. Any exception, including the permission denial, becomes a
 * failed Response that carries the exception message.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Case.Dtos;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;
using MediatR;

namespace ZensaRo.Application.Features.Bank.GetCheckBillTransactions
{
    public class GetCheckBillTransactionsRequestHandler : IRequestHandler<GetCheckBillTransactionsRequest, Response<GetCheckBillTransactionsResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private UserPermissionService _permission;

        public GetCheckBillTransactionsRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }


        public async Task<Response<GetCheckBillTransactionsResponse>> Handle(GetCheckBillTransactionsRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // This is the same gate as the check-and-bill lookup; it is thrown inside the try,
                // so the caller receives a Fail response instead of the exception.
                if (!_permission!.UserPermissions!.CekSenet) { throw new ForbiddenException(); }

                var parameters = new Dictionary<string, object>
{
    { "@CekSenetID", request.CheckID}
};
                // This call returns a wrapper, and the rows are read from its Data property.
                var spResult = await _storedProcedureRepository.ExecuteQueryAsync<ZensaRo.Application.Models.Case.Entity.CekSenetIslemlerV2>("p_CekSenetIslemleriGetir", parameters);

                // Each field is copied one to one; UstID becomes ParentID and Baglanti becomes
                // Connection.
                var checkBillTransactionDtos = spResult.Data.Select(x => new CheckNoteTransactionsV2
                {
                    ID = x.ID,
                    CheckNoteID = x.CekSenetID,
                    DocumentStatus = x.EvrakDurumu,
                    TransactionID = x.IslemID,
                    TransactionDate = x.IslemTarihi,
                    PayrollNumber = x.BordroNo,
                    Description = x.Aciklama,
                    RecordDate = x.KayitTarihi,
                    RecordedByUser = x.KayitYapanKullanici,
                    UpdateDate = x.DuzenlemeTarihi,
                    UpdatedByUser = x.DuzenlemeYapanKullanici,
                    IsDeleted = x.Silindi,
                    DeletedByUser = x.SilenKullanici,
                    DeletedDate = x.SilinenTarih,
                    ParentID = x.UstID,
                    Connection = x.Baglanti,
                }).ToList();

                // On success the list is never null, but it may be empty.
                return Response<GetCheckBillTransactionsResponse>.SuccessResult(new GetCheckBillTransactionsResponse
                {
                    checkBillTransactionDtos = checkBillTransactionDtos,
                });


            }
            catch (Exception ex)
            {
                return Response<GetCheckBillTransactionsResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
