/*
 * Loads every bank account whose Silindi flag is not true and turns each into a directory item.
 * Bank and branch names come from lookups into Bankalar and BankaSubeler inside the same query.
 * The resulting list is then wrapped in a success response.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace ZensaRo.Application.Features.PreAccounting.BankAccountDirectory
{
	public class BankAccountDirectoryRequestHandler : IRequestHandler<BankAccountDirectoryRequest, Response<BankAccountDirectoryResponse>>
	{
		private AppDbContext _db;

		public BankAccountDirectoryRequestHandler(AppDbContext db) => _db = db;

		public async Task<Response<BankAccountDirectoryResponse>> Handle(BankAccountDirectoryRequest request, CancellationToken cancellationToken)
		{
			var data = await _db.BankaHesaplar
				.Where(x => x.Silindi != true)
				.Select(x => new BankAccountDirectoryItemDto()
				{
					Id = x.ID,
					BankName = _db.Bankalar.Any(z => z.ID == x.BankaID) ? _db.Bankalar.Where(z => z.ID == x.BankaID).Select(z => z.BankaAdi).FirstOrDefault() : "",
					BranchName = _db.BankaSubeler.Any(z => z.ID == x.SubeID) ? _db.BankaSubeler.Where(z => z.ID == x.SubeID).Select(z => z.SubeAdi).FirstOrDefault() : "",
					AccountCode = x.HesapKodu,
					AccountName = x.HesapAdi,
					AccountType = x.HesapTipi,
				})
				.ToListAsync(cancellationToken);

			return Response<BankAccountDirectoryResponse>.SuccessResult(new()
			{
				Data = data
			});
		}
	}
}
