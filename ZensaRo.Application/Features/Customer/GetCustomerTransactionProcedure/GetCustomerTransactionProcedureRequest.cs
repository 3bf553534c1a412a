/*
 * Answers a MediatR request for a single customer account movement. The handler checks two
 * permission flags and passes the requested ID as the only parameter to the p_CariHareketiGetir
 * stored procedure. It then copies each returned row field by field onto a
 * CustomerTransactionProcedureDto. Any failure, including a denied permission or an empty result,
 * reaches the caller as a failed Response carrying one message, not as an exception.
 */
using ZensaRo.Application.Exceptions;
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.Customer.Dtos;
using ZensaRo.Application.Models.Customer.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Common;
using ZensaRo.Domain.Interfaces;
using FluentValidation;
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;
using System.Threading;

namespace ZensaRo.Application.Features.Customer.GetCustomerTransactionProcedure
{
	/// <summary>
	/// Belirtilen CariHareketleriID'sine göre cari hareketinin stored procedure üzerinden detaylarını getirir.
	/// Bu request, belirli bir cari hareketini stored procedure üzerinden getirmek için kullanılır.
	/// </summary>
	public class GetCustomerTransactionProcedureRequest : IRequest<Response<GetCustomerTransactionProcedureResponse>>
	{
		/// <summary>
		/// Cari hareketi ID'si (zorunlu)
		/// </summary>
		[Required]
		[SwaggerSchema("CariHareketleriID (zorunlu)", Nullable = false)]
		public required int CariHareketleriID { get; set; }
	}

	/// <summary>
	/// GetCustomerTransactionProcedureRequest sınıfı için handler.
	/// Stored procedure üzerinden cari hareketi detaylarını getirir.
	/// </summary>
	public class GetCustomerTransactionProcedureRequestHandler : IRequestHandler<GetCustomerTransactionProcedureRequest, Response<GetCustomerTransactionProcedureResponse>>
	{
		#region Private Fields

		/// <summary>
		/// Runs a named procedure with a name-to-value parameter dictionary and hands back typed
		/// rows through the Data property of its result.
		/// </summary>
		private readonly IStoredProcedureRepository _storedProcedureRepository;
		/// <summary>
		/// Supplies the current user's permission flags; only Cari and CariHareketGor are read by
		/// this handler.
		/// </summary>
		private readonly UserPermissionService _permission;

		#endregion Private Fields

		#region Constructor

		/// <summary>
		/// Both dependencies are stored exactly as given, with no null check, and are only used
		/// inside Handle.
		/// </summary>
		public GetCustomerTransactionProcedureRequestHandler(IStoredProcedureRepository storedProcedureRepository, UserPermissionService permission)
		{
			_storedProcedureRepository = storedProcedureRepository;
			_permission = permission;
		}

		#endregion Constructor

		#region Public Methods

		/// <summary>
		/// Stored procedure üzerinden cari hareketini getirir
		/// </summary>
		/// <param name="request">Sorgu parametrelerini içeren request objesi</param>
		/// <returns>Cari hareketinin detaylarını içeren response objesi</returns>
		public async Task<Response<GetCustomerTransactionProcedureResponse>> Handle(GetCustomerTransactionProcedureRequest request, CancellationToken cancellationToken)
		{
			// Everything sits in one try block, so the ForbiddenException and not-found exception
			// thrown below are caught here as well and turned into a failed Response instead of
			// reaching the caller.
			try
			{
				// Cari kullanıcı yetkisi kontrolü
				if (!_permission.UserPermissions.Cari)
				{
					throw new ForbiddenException();
				}
				// Both flags must be true: holding the general customer permission alone still
				// ends in the forbidden path when the movement-viewing flag is false.
				if (!_permission.UserPermissions.CariHareketGor)
				{
					throw new ForbiddenException();
				}

				// Stored procedure için parametreleri hazırla
				var parameters = new Dictionary<string, object>
				{
					{ "@CariHareketleriID", request.CariHareketleriID }
				};

				// Stored procedure'ü çağır
				var result = await _storedProcedureRepository.ExecuteQueryAsync<CariHareketleriProcedure>(
					"p_CariHareketiGetir",
					parameters
				);

				// Sonuç kontrolleri
				if (result == null || result.Data == null || !result.Data.Any())
				{
					// Treats three cases the same way: a null result, a null Data list, and a list
					// with no rows all end in this exception and then in the catch below.
					throw new NoRecordsCanBeFoundAccordingToTheFiltersYouHaveSentException("Göndermiş olduğunuz filtrelere göre kayıt bulunamamaktadır.");
				}

				// DTO'ya dönüştür
				var data = result.Data.Select(x => new CustomerTransactionProcedureDto
				{
					CustomerTransactionID = x.CariHareketleriID,
					BranchID = x.SubeID,
					CustomerID = x.CariID,
					Date = x.Tarih,
					DueDate = x.VadeTarihi,
					ReceiptNumber = x.FisNo,
					TransactionType = x.HareketTipi,
					DebitCredit = x.BA,
					Debit = x.Borc,
					Credit = x.Alacak,
					CurrencyDebit = x.DovizBorc,
					CurrencyCredit = x.DovizAlacak,
					ExchangeRate = x.Kur,
					Description = x.Aciklama,
					CurrencyID = x.DovizID,
					IsCurrencyMovementProcessed = x.DovizHareketineIsle,
					SalesmanID = x.PlasiyerID,
					GroupCode1ID = x.GrupKodu1ID,
					GroupCode1 = x.GrupKodu1,
					CreatedDate = x.KayitTarihi,
					CreatedBy = x.KayitYapanKullanici,
					UpdatedDate = x.DuzenlemeTarihi,
					UpdatedBy = x.DuzenlemeYapanKullanici,
					IsDeleted = x.Silindi,
					DeletedDate = x.SilinenTarih,
					DeletedBy = x.SilenKullanici,
					InvoiceGroupCode = x.FaturaGrupKodu,
					InvoiceGroupShortCode = x.FaturaGrupKod,
					CustomerName = x.CariIsim,
					CurrencyCode = x.DovizKod,
					SalespersonCode = x.PlasiyerKod,
					ParentID = x.UstID,
					ReferenceNumber = x.RefNo,
					CashAccountID = x.KasaID,
					PosID = x.PosID,
					CreditCardID = x.KrediKartiID,
					Expense = x.Masraf,
					Type = x.Tip,
					AccountID = x.HesapID,
					Connection = x.Baglanti,
					InstallmentReturnCustomerTransactions = x.TaksitIadeCariHareketleri
				}).ToList();

				// Data keeps every row the procedure returned. If the procedure yields two rows
				// for one ID, the response holds a two-item list; nothing narrows it to a single
				// record.
				return Response<GetCustomerTransactionProcedureResponse>.SuccessResult(new GetCustomerTransactionProcedureResponse
				{
					Data = data
				});
			}
			catch (Exception ex)
			{
				// The caught exception's own message follows a fixed Turkish prefix, so a
				// permission denial and a missing record both surface under that same prefix with
				// their own text appended.
				return Response<GetCustomerTransactionProcedureResponse>.Fail(new[] { $"Beklenmedik bir hata oluştu: {ex.Message}" });
			}
		}

		#endregion Public Methods
	}

	/// <summary>
	/// GetCustomerTransactionProcedureRequest için validator
	/// </summary>
	public class GetCustomerTransactionProcedureRequestValidator : AbstractValidator<GetCustomerTransactionProcedureRequest>
	{
		public GetCustomerTransactionProcedureRequestValidator()
		{
		}
	}

	/// <summary>
	/// Stored procedure'den dönen cari hareketi detayları
	/// </summary>
	public class GetCustomerTransactionProcedureResponse
	{
		/// <summary>
		/// Cari hareketi detayları listesi
		/// </summary>
		public List<CustomerTransactionProcedureDto> Data { get; set; }
	}

}
