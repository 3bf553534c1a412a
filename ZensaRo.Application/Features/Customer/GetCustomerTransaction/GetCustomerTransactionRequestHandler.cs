/*
 * Returns one page of a customer's transactions, with each row's Balance recomputed as a running
 * figure. The page comes from ICustomerRepository, and the customer's current TL balance comes
 * from the stored procedure p_CariBakiyeGetir. For later pages the repository is called a second
 * time to total the debit minus credit of all earlier rows. The first row's balance is the TL
 * balance less that total, and each following row subtracts the previous row's net. Permission and
 * data errors are caught and returned as a Fail response.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;
using MediatR;
using Microsoft.Data.SqlClient;
using System.Data;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Application.Models;
using ZensaRo.Application.Services;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransaction
{
    public class GetCustomerTransactionRequestHandler : IRequestHandler<GetCustomerTransactionRequest, Response<GetCustomerTransactionResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly UserPermissionService _permission;
        private readonly ICustomerRepository _customerRepository;

        public GetCustomerTransactionRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission, ICustomerRepository customerRepository)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _permission = permission;
            _customerRepository = customerRepository;
        }

        /// <summary>
        /// Both paging values are read through .Value, so a null in either throws and ends in the
        /// catch as a Fail response.
        /// </summary>
        public async Task<Response<GetCustomerTransactionResponse>> Handle(GetCustomerTransactionRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Requires both Cari and the transaction-view flag CariHareketGor; a false flag
                // throws ForbiddenException, which is returned below as a Fail message.
                if (!_permission.UserPermissions.Cari)
                    throw new ForbiddenException();
                if (!_permission.UserPermissions.CariHareketGor)
                    throw new ForbiddenException();

                // Fetches only the requested page; the TotalCount of this result is the figure
                // copied into the final response.
                var customer = await _customerRepository.GetCustomerTransactionsIdAsync(request.CariID, request.PageNumber.Value, request.PageSize.Value);
                // Maps each view row to a DTO: a null transaction ID, currency balance or rate
                // becomes 0, and a null currency-processing flag becomes false. The Balance copied
                // here is overwritten by the loop below.
                var response = Response<GetCustomerTransactionResponse>.SuccessResult(new GetCustomerTransactionResponse
                {
                    Data = customer.vw_CariHareketleri.Select(x => new Models.Customer.Dtos.vw_CustomerTransactions
                    {
                        RowNumber = x.Sira,
                        CustomerTransactionID = x.CariHareketleriID ?? 0,
                        BranchName = x.SubeIsim,
                        BranchID = x.SubeID,
                        CustomerID = x.CariID,
                        CustomerCode = x.CariKod,
                        CustomerName = x.CariIsim,
                        Address = x.Adres,
                        City = x.Il,
                        District = x.Ilce,
                        Phone1 = x.Telefon1,
                        MobilePhone = x.CepTelefonu,
                        Date = x.Tarih,
                        DueDate = x.VadeTarihi,
                        ReceiptNumber = x.FisNo,
                        TransactionType = x.HareketTipi,
                        DebitCredit = x.BA,
                        Debit = x.Borc,
                        Credit = x.Alacak,
                        Balance = x.Bakiye,
                        CurrencyDebit = x.DovizBorc,
                        CurrencyCredit = x.DovizAlacak,
                        CurrencyBalance = x.DovizBakiye ?? 0,
                        ExchangeRate = x.Kur ?? 0,
                        Description = x.Aciklama,
                        InvoiceGroupCode = x.FaturaGrupKodu,
                        CurrencyCode = x.DovizKod,
                        SalespersonName = x.PlasiyerIsim,
                        CreatedDate = x.KayitTarihi,
                        CreatedBy = x.KayitYapanKullanici,
                        UpdatedDate = x.DuzenlemeTarihi,
                        UpdatedBy = x.DuzenlemeYapanKullanici,
                        ParentID = x.UstID,
                        GibDocumentNo = x.GibBelgeNo,
                        Type = x.Tip,
                        ReferenceNumber = x.RefNo,
                        GuidID = x.GuidID,
                        IsCurrencyMovementProcessed = x.DovizHareketlineIsle ?? false
                    }).ToList()
                });

                var dataList = response.Data.Data;
                // These rows are searched by ParaBirimi; only the first row whose value is exactly
                // TL is used, and if none matches the starting balance is 0.
                var dbResult = await _storedProcedureRepository
                    .ExecuteQueryAsync<Models.Customer.Entity.CariBakiyeProcedure>(
                        "p_CariBakiyeGetir", new Dictionary<string, object> { { "CariID", request.CariID } });

                // Holds the net of all rows before this page, so the first balance on this page
                // continues from where the previous page ended; it stays 0 on page 1.
                decimal previousPagesNet = 0;
                if (request.PageNumber.Value > 1)
                {
                    // Reads the earlier rows as a single page starting at 1, sized to hold all of
                    // them: page 3 with size 10 loads the first 20 rows.
                    var previousRows = await _customerRepository.GetCustomerTransactionsIdAsync(request.CariID, 1, (request.PageNumber.Value - 1) * request.PageSize.Value);
                    previousPagesNet = previousRows.vw_CariHareketleri.Sum(x => Convert.ToDecimal(x.Borc) - Convert.ToDecimal(x.Alacak));
                }


                // Worked example: a TL balance of 500 on page 2, with earlier rows netting 120,
                // gives row 0 a balance of 380. If row 0 has debit 50 and credit 20, row 1 gets
                // 380 - 30 = 350. A null debit, credit or balance counts as 0.
                for (int i = 0; i < dataList.Count; i++)
                {
                    if (i == 0)
                        dataList[i].Balance = (dbResult.Data.FirstOrDefault(z => z.ParaBirimi == "TL")?.Bakiye ?? 0) - previousPagesNet;

                    else
                    {
                        var previous = dataList[i - 1];
                        dataList[i].Balance = (previous.Balance ?? 0) - ((previous.Debit ?? 0) - (previous.Credit ?? 0));
                    }
                }

                return Response<GetCustomerTransactionResponse>.SuccessResult(new GetCustomerTransactionResponse
                {
                    Data = dataList,
                    TotalCount = customer.TotalCount,
                    PageNumber = request.PageNumber.Value,
                    PageSize = request.PageSize.Value,
                });
            }
            catch (Exception ex)
            {
                // Any exception, including ForbiddenException, becomes a Fail response with a
                // fixed prefix and the exception message.
                return Response<GetCustomerTransactionResponse>.Fail($"Beklenmedik bir hata oluştu: {ex.Message}");
            }
        }
    }
}
