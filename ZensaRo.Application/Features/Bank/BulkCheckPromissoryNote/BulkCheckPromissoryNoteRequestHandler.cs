/*
 * Creates a batch of installment promissory notes for one customer under a single newly generated
 * payroll number. After the CekSenet permission check, it asks p_CekSenetBordroNoOlustur for that
 * number. Then, once per Quantity, it saves a note with p_CekSenetKaydet, uses the returned ID to
 * record the note's transaction with p_CekSenetIslemKaydet, and posts the customer's account
 * movement with p_CekSenet_CariHareketiKaydet. The three saves must run in that order because the
 * later two need the new note ID. Any exception is turned into a failed Response.
 */
using ZensaRo.Application.Enums;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Case.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Entities.Case;
using ZensaRo.Domain.Exceptions;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;

using MediatR;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using static ZensaRo.Application.ClaimsExtensions; 
using ZensaRo.Domain.Common;
namespace ZensaRo.Application.Features.Bank.BulkCheckPromissoryNote;

public class BulkCheckPromissoryNoteRequestHandler : IRequestHandler<BulkCheckPromissoryNoteRequest,Response<BulkCheckPromissoryNoteResponse>>
{
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    private readonly IHttpContextAccessor _contextAccessor;
    private readonly UserPermissionService _permission;

    public BulkCheckPromissoryNoteRequestHandler(IStoredProcedureRepository storedProcedureRepository,
        IBankRepository bankRepository, ICustomerRepository customerRepository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _contextAccessor = contextAccessor;
        _permission = permission;
    }
    public async Task<Response<BulkCheckPromissoryNoteResponse>> Handle(BulkCheckPromissoryNoteRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // Thrown inside the try, so the catch at the end reports a missing permission as a
            // failed Response.
            if (!_permission.UserPermissions.CekSenet)
            {
                throw new ForbiddenException();
            }
            //Count 0 dan fazla olursa döngü çalışır ve döngüde kayıt atılır

            var _UserName = _contextAccessor.HttpContext.User.GetUserName();
            var _UserId = _contextAccessor.HttpContext.User.GetUserIdValue();
            var _fullName = _contextAccessor.HttpContext.User.GetFullName();
            var _branchId = _contextAccessor.HttpContext.User.GetBranchId();
            
            // The only input to the number generator is the fixed Tip value "Müşteri Senedi".
            var payrollParameters = new Dictionary<string, object>
            {
                { "Tip", "Müşteri Senedi" }
            };
            
            var check_bill_payroll_number_result = await _storedProcedureRepository.ExecuteQueryAsync<string>("p_CekSenetBordroNoOlustur", payrollParameters);
            
            // A null result or no rows means no payroll number was produced, so the handler
            // returns before anything is saved.
            if (check_bill_payroll_number_result?.Data == null || !check_bill_payroll_number_result.Data.Any())
            {
                return Response<BulkCheckPromissoryNoteResponse>.Fail(new []{"Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır."});
            }
            
            // Only the first row is used. This PayrollNo is then written as BordroNo on every note
            // and transaction and as FisNo on every account movement, which ties the batch
            // together.
            var check_bill_payroll_number = check_bill_payroll_number_result.Data.FirstOrDefault();
            string PayrollNo = Convert.ToString(check_bill_payroll_number);
            
            
            // A null Quantity compares false, as does zero or a negative count, so the loop is
            // skipped and the handler still returns success. With Quantity 3 the loop saves three
            // notes whose TaksitBaglanti values are 0, 1 and 2.
            return await _storedProcedureRepository.ExecuteInTransactionAsync(async tran =>
            {
                for (int i = 0; i < request.Quantity; i++)
                {
                    // The note row has AC fixed to B, Tipi fixed to Taksit Senedi and CariyeIslensin
                    // set to true, and both VadeTarihi and OdemeTarihi take DueDate. Dates are rebuilt
                    // by formatting the date as yyyy-MM-dd plus the time of day and parsing that text
                    // back. DueDate.Value throws when DueDate is null, before anything in the
                    // iteration is saved.
                    var check_bill_Parameters = new Dictionary<string, object>
                {
                    { "ID", -1 },
                    { "IslemTuru", request.DocumentType },
                    { "BordroNo", PayrollNo } ,
                    { "KayitTarihi", Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd")+ " " + DateTime.Now.TimeOfDay) },
                    { "CariID", request.CustomerID },                                       
                    { "CariIsim", request.CustomerName },                                       
                    { "AC", "B" } ,           
                    { "AsilBorclu", "" },           
                    { "CiroEden", "" },           
                    { "CariyeIslensin", true },           
                    { "VadeTarihi", Convert.ToDateTime(request.DueDate.Value.ToString("yyyy-MM-dd") + " " + request.DueDate.Value.TimeOfDay) },           
                    { "OdemeTarihi", Convert.ToDateTime(request.DueDate.Value.ToString("yyyy-MM-dd") + " " + request.DueDate.Value.TimeOfDay) },           
                    { "Tipi", "Taksit Senedi" },           
                    { "HesapNo", ""} ,           
                    { "Banka", ""} ,           
                    { "Sube", ""} ,           
                    { "Il", ""} ,           
                    { "SeriNo", request.SerialNumber } ,           
                    { "Aciklama1", request.Description1 } ,           
                    { "Tutar", request.Amount } ,           
                    { "KayitYapanKullanici", _UserName } ,       
                    { "GrupKodu1ID",null},       
                    {"TaksitBaglanti",i}   } ;
                
                
                // The comparison is exact: only "TekSenet" picks TaksitID, and everything else picks
                // TaksitKalemID. The "@TaksitBaglanti" key differs from the TaksitBaglanti entry
                // above, so Add does not throw and both entries are passed to the procedure.
                if (request.Chose == "TekSenet")
                {
                    check_bill_Parameters.Add("@TaksitBaglanti","TaksitID");
                }
                else
                {
                    check_bill_Parameters.Add("@TaksitBaglanti","TaksitKalemID");
                }
            
                int savedIdcheckbill = 0;

                // The new note's ID is read from the first returned value. A failed save here or
                // below stops the batch and rolls back the notes and movements already saved.
                var check_bill_result = await _storedProcedureRepository.ExecuteQueryAsync<decimal>("p_CekSenetKaydet", check_bill_Parameters);

                if (!check_bill_result.IsSuccess)
                {

                    throw new GlobalException(check_bill_result.ErrorMessage);
                }
                // If Data is empty, FirstOrDefault gives 0, and the transaction and movement below are
                // written against note ID 0. Convert.ToInt32 rounds a fractional decimal to the
                // nearest integer, with ties going to even.
                var check_bill_scalarResult = check_bill_result.Data.FirstOrDefault();
            
                savedIdcheckbill = Convert.ToInt32(check_bill_scalarResult);
            
                // The note's transaction row is stamped with the same payroll number and the current
                // user, and EvrakDurumu repeats the Taksit Senedi type.
                var check_bill_process_Parameters = new Dictionary<string, object>
                {
                    { "ID",-1},
                    { "CekSenetID",savedIdcheckbill},
                    { "EvrakDurumu","Taksit Senedi" },
                    { "IslemID", null },
                    { "IslemTarihi",Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + " " + DateTime.Now.TimeOfDay) },
                    { "BordroNo",PayrollNo },
                    { "Aciklama","" },
                    { "Kullanici" , _UserName},
                    { "Baglanti", null },
                    { "UstID", null }
                } ;
            
                var check_bill_process_result = await _storedProcedureRepository.ExecuteQueryAsync<decimal>("p_CekSenetIslemKaydet", check_bill_process_Parameters);

                if (!check_bill_process_result.IsSuccess)
                {
                    throw new GlobalException(check_bill_process_result.ErrorMessage);
                }

                // Each note's movement has BA set to A, Amount in Alacak and 0 in Borc. With Quantity
                // 3 and Amount 100, three movements of 100 are written, 300 in all. SubeID comes from
                // the caller's branch claim, and HareketTipi repeats DocumentType.
                var account_process_Parameters = new Dictionary<string, object>
                {
                      { "CekSenetID", savedIdcheckbill }
                    , { "SubeID", _branchId }
                    , { "CariID", request.CustomerID }
                    , { "Tarih",Convert.ToDateTime(DateTime.Now.ToString("yyyy-MM-dd") + " " + DateTime.Now.TimeOfDay)  }
                    , { "VadeTarihi", Convert.ToDateTime(request.DueDate.Value.ToString("yyyy-MM-dd") + " " + request.DueDate.Value.TimeOfDay) }
                    , { "FisNo", PayrollNo }
                    , { "HareketTipi", request.DocumentType }
                    , { "BA", "A" }
                    , { "Borc", 0 }
                    , { "Alacak", request.Amount }
                    , { "DovizBorc", 0 }
                    , { "DovizAlacak", 0 }
                    , { "Aciklama", "" }
                    , { "DovizID", null }
                    , { "PlasiyerID", null }
                    , { "KayitYapanKullanici", _UserName }
                    , { "Tip", "CS"}
                    , { "GrupKodu1ID", null }
                };
                    var account_process_result = await _storedProcedureRepository.ExecuteQueryAsync<decimal>("p_CekSenet_CariHareketiKaydet", account_process_Parameters);

                    if (!account_process_result.IsSuccess)
                    {
                        throw new GlobalException(account_process_result.ErrorMessage);
                    }
                
                
                }
                // Reached only after every iteration's note save has succeeded; IsSuccess and the
                // fixed message are also set on the inner response.
                return Response<BulkCheckPromissoryNoteResponse>.SuccessResult(new BulkCheckPromissoryNoteResponse() { IsSuccess = true,Message = "Kayıt Başarı İle kaydedildi"});
            }, TransactionIsolationLevel.ReadCommitted, cancellationToken);

        }
        catch (Exception ex)
        {
            // Catches anything thrown above, such as a missing permission, a null DueDate or a
            // failed conversion, and returns its message after a fixed prefix.
            return Response<BulkCheckPromissoryNoteResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
