/*
 * Records a transfer between two cash registers as two movement rows sharing one GuidID. The first
 * row is an outgoing 'C' row on the source register and the second an incoming 'G' row on the
 * target. Both rows are written by p_KasaHareketiKaydet inside a ReadCommitted transaction. Unlike
 * the other Case handlers, Handle has no try/catch, so permission and repository failures
 * propagate to the caller as exceptions. The returned GuidID is the key
 * DeleteCaseTransferMovementsRequestHandler sends to p_KasaTransferHareketiSil.
 */
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Application.Models;
using MediatR;
using Microsoft.AspNetCore.Http;
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Services;

namespace ZensaRo.Application.Features.Case.CreateCaseTransfer
{
    public class CreateCaseTransferHandler : IRequestHandler<CreateCaseTransferRequest, Response<CreateCaseTransferResponse>>
    {
        private readonly IStoredProcedureRepository _repository;
        private readonly IHttpContextAccessor _contextAccessor;
        private readonly UserPermissionService _permission;
        public CreateCaseTransferHandler(IStoredProcedureRepository repository, IHttpContextAccessor contextAccessor, UserPermissionService permission)
        {
            _repository = repository;
            _contextAccessor = contextAccessor;
            _permission = permission;
        }

        public async Task<Response<CreateCaseTransferResponse>> Handle(CreateCaseTransferRequest request, CancellationToken cancellationToken)
        {
            // Both Kasa and KasaTransferiKaydet must be true; ForbiddenException leaves Handle
            // uncaught.
            if (!_permission.UserPermissions.Kasa)
            {
                throw new ForbiddenException();
            }   
            if (!_permission.UserPermissions.KasaTransferiKaydet)
            {
                throw new ForbiddenException();
            }
            var _UserName = _contextAccessor.HttpContext.User.GetUserName();
            var _UserID = _contextAccessor.HttpContext.User.GetUserIdValue();
            var _FullUserName = _contextAccessor.HttpContext.User.GetFullName();
            string _branchId = _contextAccessor.HttpContext.User.GetBranchId();

            return await _repository.ExecuteInTransactionAsync(async tran =>
            {
                // Takes the cash-out request's GuidId when given, otherwise a new Guid string.
                // Both rows and the response use this one value.
                var guidId = request.CashOutRequest.GuidId ?? Guid.NewGuid().ToString();
                // Builds the p_KasaHareketiKaydet parameters from one half of the transfer. It
                // captures the branch id, user name and guidId, and sends null optional fields as
                // DBNull.Value. A null TransactionDate becomes DateTime.Now, a null OperationType
                // becomes "Kasa Transferi" and a null TypeCode becomes "KT".
                async Task InsertAsync(CreateCaseTransaction.CreateCaseTransactionRequest tx, int kasaId, char hareketTipi)
                {
                    var parameters = new Dictionary<string, object>
                    {
                        { "KasaHareketleriID", tx.CashTransactionId },
                        { "SubeID", _branchId },
                        { "KasaID", kasaId },
                        { "IslemTarihi", tx.TransactionDate ?? DateTime.Now },
                        { "Aciklama", tx.Description ?? (object)DBNull.Value },
                        { "BelgeNo", tx.DocumentNo ?? (object)DBNull.Value },
                        { "KayitYapanKullanici", _UserName },
                        { "@RaporKodu", tx.ReportCode ?? (object)DBNull.Value },
                        { "Tutar", tx.Amount },
                        { "Dovizli", tx.IsForeignCurrency },
                        { "DovizTutar", tx.ForeignAmount },
                        { "DovizKod", tx.CurrencyCode ?? (object)DBNull.Value },
                        { "Kur", tx.ExchangeRate },
                        { "HareketTipi", hareketTipi },
                        { "Plasiyer", tx.Salesperson ?? (object)DBNull.Value },
                        { "IslemTipi", tx.OperationType ?? "Kasa Transferi" },
                        { "UstID", tx.ParentId ?? (object)DBNull.Value },
                        { "GuidID", guidId.ToString() },
                        { "Tip", tx.TypeCode ?? "KT" },
                        { "RefNo", tx.ReferenceNo ?? (object)DBNull.Value },
                        { "Baglanti", DBNull.Value }
                    };
                    var result = await _repository.ExecuteNonQueryAsync("p_KasaHareketiKaydet", parameters);
                    // Throwing rather than returning a Fail response stops the sequence. If the
                    // cash-out insert fails, the cash-in insert is never attempted.
                    if (!result.IsSuccess)
                        throw new GlobalException(result.ErrorMessage);
                }

                // Writes the cash-out row first and the cash-in row second. Each row uses the
                // CashRegisterId of its own half of the request.
                await InsertAsync(request.CashOutRequest, request.CashOutRequest.CashRegisterId, 'C');
                await InsertAsync(request.CashInRequest,  request.CashInRequest.CashRegisterId,  'G');

                // Returns the shared GuidID that links the two rows.
                return Response<CreateCaseTransferResponse>.SuccessResult(
                    new CreateCaseTransferResponse { GuidId = guidId });
            }, TransactionIsolationLevel.ReadCommitted, cancellationToken);
        }
    }
}
