/*
 * Looks up transfer transactions by reference number through the stored procedure
 * p_CariVirmanHareketiGetirs and returns them as CustomerTransferTransactionDto items. Handle
 * checks the Cari and CariHareketGor flags, runs the query, rejects an empty result and copies
 * each row's fields into a DTO. Every exception inside Handle is caught and returned as a Fail
 * response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Interfaces;
using MediatR;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransferTransaction
{
    /// <summary>
    /// MediatR handler for GetCustomerTransferTransactionRequest, built with the stored procedure
    /// repository and the permission service.
    /// </summary>
    public class GetCustomerTransferTransactionRequestHandler : IRequestHandler<GetCustomerTransferTransactionRequest, Response<GetCustomerTransferTransactionResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;

        public GetCustomerTransferTransactionRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
        }

        /// <summary>
        /// Returns SuccessResult with all mapped rows, or Fail when a permission is missing,
        /// nothing matches the reference or the query throws.
        /// </summary>
        public async Task<Response<GetCustomerTransferTransactionResponse>> Handle(GetCustomerTransferTransactionRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Uses the same two flags as the customer transaction listing; failing either
                // throws ForbiddenException, which the catch converts into a Fail message.
                if (!_permission.UserPermissions.Cari)
                    throw new ForbiddenException();
                if (!_permission.UserPermissions.CariHareketGor)
                    throw new ForbiddenException();

                // The reference number is passed unchanged under the parameter name RefNo.
                var parameters = new Dictionary<string, object>
                {
                    {
                        "RefNo",
                        request.ReferenceNo
                    }
                };

                var dbResult = await _storedProcedureRepository.
                    ExecuteQueryAsync<Models.Customer.Entity.CariVirmanHareketi>( "p_CariVirmanHareketiGetirs", parameters);

                // A null result, null Data or no rows all raise
                // NoCustomerTransferTransactionFoundException, which also ends in the catch as a
                // Fail response.
                if (dbResult == null || dbResult.Data == null || !dbResult.Data.Any())
                    throw new NoCustomerTransferTransactionFoundException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");

                // Creates one DTO per returned row; values, including Balance, are copied as
                // returned, with no null defaults or recalculation applied here.
                var dataList = dbResult.Data.Select(x => new Models.Customer.Dtos.CustomerTransferTransactionDto
                {
                    CustomerTransactionId = x.CariHareketleriID,
                    BranchId = x.SubeID,
                    CustomerId = x.CariID,
                    Date = x.Tarih,
                    DueDate = x.VadeTarihi,
                    ReceiptNumber = x.FisNo,
                    TransactionType = x.HareketTipi,
                    DebitCredit = x.BA,
                    Debit = x.Borc,
                    Credit = x.Alacak,
                    ForeignCurrencyDebit = x.DovizBorc,
                    ForeignCurrencyCredit = x.DovizAlacak,
                    ExchangeRate = x.Kur,
                    Description = x.Aciklama,
                    CurrencyId = x.DovizID,
                    ProcessInCurrencyTransaction = x.DovizHareketineIsle,
                    SalesRepId = x.PlasiyerID,
                    GroupCode1 = x.GrupKodu1,
                    CreatedDate = x.KayitTarihi,
                    CreatedBy = x.KayitYapanKullanici,
                    UpdatedDate = x.DuzenlemeTarihi,
                    UpdatedBy = x.DuzenlemeYapanKullanici,
                    IsDeleted = x.Silindi,
                    DeletedBy = x.SilenKullanici,
                    DeletedDate = x.SilinenTarih,
                    Balance = x.Bakiye,
                    CustomerCode = x.CariKod,
                    CustomerName = x.CariIsim,
                    CurrencyCode = x.DovizKod,
                    SalesRepCode = x.PlasiyerKod,
                    ParentId = x.UstID,
                    ReferenceNumber = x.RefNo,
                    CashId = x.KasaID,
                    PosId = x.PosID,
                    CreditCardId = x.KrediKartiID,
                    Type = x.Tip,
                    AccountId = x.HesapID
                }).ToList();


                return Response<GetCustomerTransferTransactionResponse>.SuccessResult(new GetCustomerTransferTransactionResponse
                {
                    Data = dataList
                });
            }
            catch (Exception ex)
            {
                // The caller sees only a fixed prefix plus ex.Message, not the exception type.
                return Response<GetCustomerTransferTransactionResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
