/*
 * Lists cheques and promissory notes for a user who has the CekSenet permission. The request's
 * filters become named parameters for the p_CekSenetListesi stored procedure, which runs through
 * IStoredProcedureRepository, and each returned CekSenetListesi row is copied into a
 * CheckBillListDto. The two comma-separated multi-value filters are first rewritten as quoted
 * lists and passed as single strings. No paging happens in this handler: page size and page number
 * are only passed on as Gosterim and Sayfa. Every outcome, including a thrown exception, comes
 * back as a Response instead of propagating to the caller.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Case.Dtos;
using ZensaRo.Application.Models.Case.Entity;
using ZensaRo.Application.Models.Customer.Dtos;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Entities.Case;
using ZensaRo.Domain.Interfaces;
using MediatR;
using Microsoft.AspNetCore.Http;
using static ZensaRo.Application.ClaimsExtensions;
using ForbiddenAccessException = ZensaRo.Application.Exceptions.ForbiddenException;
namespace ZensaRo.Application.Features.Bank.CheckBillList;

public class CheckBillListRequestHandler : IRequestHandler<CheckBillListRequest,Response<CheckBillListResponse>>
{
    /// <summary>
    /// Runs a named procedure and returns a result with IsSuccess, Data and ErrorMessage, which
    /// Handle checks before it maps any rows.
    /// </summary>
    private readonly IStoredProcedureRepository _storedProcedureRepository;
    /// <summary>
    /// Source of the caller's claims; the claim reads in Handle dereference its HttpContext
    /// directly.
    /// </summary>
    private readonly IHttpContextAccessor _contextAccessor;
    /// <summary>
    /// Supplies the caller's permission flags; CekSenet gates both the list and the bulk note
    /// handlers in this feature.
    /// </summary>
    private readonly UserPermissionService _permission;

    public CheckBillListRequestHandler(IStoredProcedureRepository storedProcedureRepository,
        IHttpContextAccessor contextAccessor, UserPermissionService permission)
    {
        _storedProcedureRepository = storedProcedureRepository;
        _contextAccessor = contextAccessor;
        _permission = permission;
    }

    public async Task<Response<CheckBillListResponse>> Handle(CheckBillListRequest request, CancellationToken cancellationToken)
    {
        try
        {
            // The ForbiddenException is thrown inside the try, so the catch at the end turns a
            // missing permission into a failed Response carrying the generic unexpected-error
            // prefix.
            if (!_permission.UserPermissions.CekSenet)
            {
                throw new ForbiddenException();
            }

            // Each claim read throws when there is no current HttpContext, and the catch below
            // turns that into a failed response.
            var _UserName = _contextAccessor.HttpContext.User.GetUserName();
            var _UserId = _contextAccessor.HttpContext.User.GetUserIdValue();
            var _fullName = _contextAccessor.HttpContext.User.GetFullName();
            var _branchId = _contextAccessor.HttpContext.User.GetBranchId();

            string OperationType = "";
            string ChequeType = "";
            
            // Split throws on a null filter, so OperationType and ChequeType must be non-null; an
            // empty string still yields one empty element, which becomes '' in the list.
            var operationTypes = request.OperationType.Split(',');
            var chequeTypes = request.ChequeType.Split(',');
            
            // Builds a quoted list: each element has its single quotes doubled and is wrapped in
            // quotes, with a comma after every element but the last. For example "A,B'C" becomes
            // 'A','B''C'. Spaces are kept, so "A, B" becomes 'A',' B'.
            for(int i = 0; i < operationTypes.Length; i++)
            {
                if(i == operationTypes.Length - 1)
                    OperationType+="'"  +operationTypes[i].Replace("'", "''")+"'";
                else
                    OperationType+="'" + operationTypes[i].Replace("'", "''")+"',";
            }
            
            // Same quoting for the cheque type filter, so "X,Y" arrives as 'X','Y'.
            for(int i = 0; i < chequeTypes.Length; i++)
            {
                if(i == chequeTypes.Length - 1)
                    ChequeType+="'"  + chequeTypes[i].Replace("'", "''")+"'";
                else
                    ChequeType+="'" +chequeTypes[i].Replace("'", "''")+"',";
            }
            
            // Keys are the procedure's parameter names. Each value passes through ParamHelpers,
            // and wherever that yields null the value after ?? is used: 10 rows per page, page 0,
            // an empty string, a zero amount, or DBNull for the date bounds and CiroEden.
            // IslemTuru and CekTipi get the quoted lists built above, not the raw request text.
            // The dates and amounts come in numbered pairs (1 and 2).
            var parameters = new Dictionary<string, object>
            { {"Gosterim",ParamHelpers.Int32(request.Display)??ParamHelpers.Int32(10) },
                {"Sayfa",ParamHelpers.Int32(request.Page)??ParamHelpers.Int32(0) },
                { "IslemTuru", ParamHelpers.NVarChar(OperationType)??ParamHelpers.NVarChar("")},
                {"KayitTarihi1",(object)ParamHelpers.DateTime2(request.RecordDate1) ?? DBNull.Value},
                {"KayitTarihi2",(object)ParamHelpers.DateTime2(request.RecordDate2) ?? DBNull.Value},
                {"BordroNo", ParamHelpers.NVarChar(request.PayrollNumber) ?? ParamHelpers.NVarChar("")},
                {"CariKod", ParamHelpers.NVarChar(request.CustomerCode) ?? ParamHelpers.NVarChar("")},
                {"CariIsim", ParamHelpers.NVarChar(request.CustomerName) ?? ParamHelpers.NVarChar("")},
                {"VadeTarihi1",(object)ParamHelpers.DateTime2(request.DueDate1) ?? DBNull.Value},
                {"VadeTarihi2",(object)ParamHelpers.DateTime2(request.DueDate2) ?? DBNull.Value},
                {"Tutar1", ParamHelpers.DecimalNumber(request.Amount1) ?? ParamHelpers.DecimalNumber(0)},
                {"Tutar2", ParamHelpers.DecimalNumber(request.Amount2) ?? ParamHelpers.DecimalNumber(0)},
                {"CekTipi", ParamHelpers.NVarChar(ChequeType) ?? ParamHelpers.NVarChar("")},
                {"CiroEdilen",ParamHelpers.Int32(request.EndorsedTo)??ParamHelpers.Int32(0) },
                {"HesapNo", ParamHelpers.NVarChar(request.AccountNumber) ?? ParamHelpers.NVarChar("")},
                {"IbanNo", ParamHelpers.NVarChar(request.IbanNumber) ?? ParamHelpers.NVarChar("")},
                {"Banka", ParamHelpers.NVarChar(request.Bank) ?? ParamHelpers.NVarChar("")},
                {"Sube", ParamHelpers.NVarChar(request.Branch) ?? ParamHelpers.NVarChar("")},
                {"Ilce", ParamHelpers.NVarChar(request.District) ?? ParamHelpers.NVarChar("")},
                {"Il", ParamHelpers.NVarChar(request.City) ?? ParamHelpers.NVarChar("")},
                {"Seri", ParamHelpers.NVarChar(request.Series) ?? ParamHelpers.NVarChar("")},
                {"TakipNo", ParamHelpers.NVarChar(request.TrackingNumber) ?? ParamHelpers.NVarChar("")},
                {"Aciklama1", ParamHelpers.NVarChar(request.Description1) ?? ParamHelpers.NVarChar("")},
                {"Aciklama2", ParamHelpers.NVarChar(request.Description2) ?? ParamHelpers.NVarChar("")},
                {"AsilBorclu", ParamHelpers.NVarChar(request.MainDebtor) ?? ParamHelpers.NVarChar("")},
                {"CiroEden", (object)ParamHelpers.NVarChar(request.EndorsingPerson) ?? DBNull.Value},
            };
            
            var storedProcedureName = "p_CekSenetListesi";

            // Each result row is mapped to CekSenetListesi; Data is read only after IsSuccess is
            // checked.
            var result = await _storedProcedureRepository.ExecuteQueryAsync<CekSenetListesi>(storedProcedureName, parameters);
            
            if (result.IsSuccess)
            {
                // One-to-one copy from the procedure's column names to the DTO's English names,
                // with no filtering, sorting or computing here. Row order, Order, DueDay and
                // RemainingDays therefore arrive exactly as the procedure returns them.
                var finalResult = result.Data.Select(x => new CheckBillListDto
                {
                    Order = x.Sira,
                    ID = x.ID,
                    TransactionType = x.IslemTuru,
                    TrackingNumber = x.TakipNo,
                    PayrollNumber = x.BordroNo,
                    RecordDate = x.KayitTarihi,
                    CustomerID = x.CariID,
                    CustomerCode = x.CariKod,
                    CustomerName = x.CariIsim,
                    ProcessToCustomer = x.CariyeIslensin,
                    Type = x.Tipi,
                    AC = x.AC,
                    PrincipalDebtor = x.AsilBorclu,
                    Endorser = x.CiroEden,
                    DueDate = x.VadeTarihi,
                    PaymentDate = x.OdemeTarihi,
                    Amount = x.Tutar,
                    AccountNumber = x.HesapNo,
                    IbanNumber = x.IbanNo,
                    Bank = x.Banka,
                    Branch = x.Sube,
                    City = x.Il,
                    District = x.Ilce,
                    SerialNumber = x.SeriNo,
                    Description1 = x.Aciklama1,
                    Description2 = x.Aciklama2,
                    DueDay = x.VadeGunu,
                    RemainingDays = x.KalanGun,
                    EndorsedTo = x.CiroEdilen,
                    TransactionDate = x.IslemTarihi,
                    EndorsedPayrollNumber = x.CiroEdilenBordroNo,
                    AverageValor = x.OrtalamaValor,
                    PaidAmount = x.OdenenTutar,
                    InstallmentLink = x.TaksitBaglanti
                }).ToList();

                var response = new CheckBillListResponse
                {
                    Data = finalResult
                };

                return Response<CheckBillListResponse>.SuccessResult(response);
            }
            else
            {
                // Passes the repository's own error message through unchanged.
                return Response<CheckBillListResponse>.Fail(new[] { result.ErrorMessage });
            }
        }
        catch (Exception ex)
        {
            // Catches everything thrown above, such as the forbidden check or a split on a null
            // filter, and reports only the exception message after a fixed prefix.
            return Response<CheckBillListResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
        }
    }
}
