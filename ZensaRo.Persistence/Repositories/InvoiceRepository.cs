/*
 * Reads and writes invoice data through one EF Core context. Parameterised raw SQL handles
 * document counters, hard and soft deletes, link-number updates and inserts, and composed LINQ
 * queries over the vw_Irsaliye and vw_Fatura views build paged lists. The delete, link and insert
 * methods each touch one or two tables, discard the affected row count and return 1, so removing
 * or relinking an invoice means calling each relevant method in turn. The three list methods
 * narrow an IQueryable one optional filter at a time from a WarehouseEntryExitReportFilter, count
 * the result, optionally order it by a column name through OrderByDynamic, and fetch one page.
 * Some of them overwrite the filter's Kinds list, so the request object a caller passes in can
 * come back changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using ZensaRo.Persistence;
using Microsoft.EntityFrameworkCore;
using ZensaRo.Domain.Repositories;
using ZensaRo.Persistence.Abstractions;
using Microsoft.AspNetCore.Http;
using ZensaRo.Persistence.Extensions;
using System.Linq.Expressions;
using Microsoft.Data.SqlClient;
using ZensaRo.Domain.Entities.Invoice;
using Sayaclar = ZensaRo.Application.Models.Invoice.Entity.Sayaclar;
using System.Data;
using Microsoft.Extensions.DependencyInjection;
namespace ZensaRo.Persistence.Repositories
{
    /// <summary>
    /// Each method awaits its database round trips on _context one after another and keeps no state
    /// between calls apart from the context itself. The ExecuteSqlRawAsync methods go straight to
    /// SQL Server without passing through the change tracker. The list methods are translated by EF
    /// Core into a COUNT query and a separate paged SELECT.
    /// </summary>
    public class InvoiceRepository : GenericRepository<Fatura>, IInvoiceRepository
    {
        /// <summary>
        /// Shared EF Core context for every method in the class. Raw commands, FromSqlRaw reads and
        /// the composed list queries all run through it, so they share its connection and any
        /// transaction that is open on it.
        /// </summary>
        AppDbContext _context;

        public InvoiceRepository(AppDbContext context) : base(context)
        {
            _context = context;
        }

        public async Task<List<Sayaclar>> GetByDocumentNoCounterIdAsync(string Type)
        {

            var TYPE = new Microsoft.Data.SqlClient.SqlParameter("@TIP", Type);

            // FromSqlRaw maps the columns returned by Select * onto the Sayaclar entity, so the
            // table has to supply every column that entity maps.
            var result = await _context.Sayaclar.FromSqlRaw("Select * From Sayaclar Where TIP = @TIP", TYPE)
                    .ToListAsync();
            return result;
        }
        /// <summary>
        /// Runs the same parameterised select on Sayaclar as GetByDocumentNoCounterIdAsync, but
        /// FirstOrDefaultAsync returns only the first row with that TIP. It returns null when no
        /// counter of that type exists, so callers have to handle a null result.
        /// </summary>
        public async Task<Sayaclar> UpdateByDocumentNoCounterAsync(string Type, string DocumentNumber)
        {

            var parameters = new[] {
                   new Microsoft.Data.SqlClient.SqlParameter("@BELGENO", DocumentNumber),
                   new Microsoft.Data.SqlClient.SqlParameter("@TIP", Type)
                    };
            var TYPE = new Microsoft.Data.SqlClient.SqlParameter("@TIP", Type);
            var result = await _context.Sayaclar.FromSqlRaw("Select * From Sayaclar Where TIP = @TIP", TYPE)
                    .FirstOrDefaultAsync();
            return result;
        }

        /// <summary>
        /// Returns the return-information rows recorded for one invoice: ID, FaturaNo and
        /// FaturaTarihi from FaturaIadeBilgileri where FaturaID matches. An invoice with no
        /// recorded returns gives an empty list. AddRefundInvoice is the method here that writes
        /// these rows.
        /// </summary>
        public async Task<List<FaturaIadeBilgileri>> InvoiceReturnInformation(int FaturaID)
        {

          
            var faturaId = new Microsoft.Data.SqlClient.SqlParameter("@FaturaID", FaturaID);

            var result = await _context.FaturaIadeBilgileri.FromSqlRaw(@"SELECT ID, FaturaNo, FaturaTarihi FROM FaturaIadeBilgileri WHERE FaturaID = @FaturaID", faturaId)
                    .ToListAsync();
            return result; 
        } 
        
        public async Task<int> AppointmentsDelete(int FaturaID,string Type)
        {

          
            var parameters = new Microsoft.Data.SqlClient.SqlParameter[]
            {
                new Microsoft.Data.SqlClient.SqlParameter("@BelgeNo", FaturaID),
                new Microsoft.Data.SqlClient.SqlParameter("@Tip", Type)
              };

 

            // A single DELETE statement, so all matching appointment rows go at once or, if the
            // statement fails, none of them are removed by it.
            await _context.Database.ExecuteSqlRawAsync("Delete from Appointments where BelgeNo = @BelgeNo and Tip = @Tip", parameters);



            return 1;
        }

        /// <summary>
        /// Same delete as AppointmentsDelete, but keyed by a document number string instead of the
        /// invoice id. A null belgeNo is sent as DBNull. Because BelgeNo = NULL is never true under
        /// SQL Server's default ANSI_NULLS setting, a call with null deletes nothing.
        /// </summary>
        public async Task<int> AppointmentsDeleteByBelgeNo(string belgeNo, string Type)
        {
            var parameters = new Microsoft.Data.SqlClient.SqlParameter[]
            {
        new Microsoft.Data.SqlClient.SqlParameter("@BelgeNo", (object)belgeNo ?? DBNull.Value),
        new Microsoft.Data.SqlClient.SqlParameter("@Tip", Type)
            };

            await _context.Database.ExecuteSqlRawAsync("Delete from Appointments where BelgeNo = @BelgeNo and Tip = @Tip", parameters);
            return 1;
        }



        /// <summary>
        /// Marks Fatura rows with Silindi = 1 instead of removing them: every row whose
        /// BaglantiBelgeNo equals the given invoice id. The rows stay in the table. The raw queries
        /// in this class that test Silindi = 0 skip them from then on.
        /// </summary>
        public async Task<int> DeleteTheWarehouseExitRecord(int FaturaID)
        {

            var id = new Microsoft.Data.SqlClient.SqlParameter[]
            {
                new Microsoft.Data.SqlClient.SqlParameter("@ID", FaturaID.ToString())
              };

 

            // One UPDATE covers every linked row. The affected count that ExecuteSqlRawAsync
            // returns is not used, so a caller cannot tell whether any row was flagged.
            await _context.Database.ExecuteSqlRawAsync("update Fatura set Silindi=1 where BaglantiBelgeNo=@ID", id);

            return 1;
        }

        /// <summary>
        /// String-keyed form of DeleteTheWarehouseExitRecord that matches BaglantiBelgeNo against a
        /// document number text. As with AppointmentsDeleteByBelgeNo, a null belgeNo goes out as
        /// DBNull and flags no rows.
        /// </summary>
        public async Task<int> DeleteTheWarehouseExitRecordByBelgeNo(string belgeNo)
        {
            var parameters = new Microsoft.Data.SqlClient.SqlParameter[]
            {
        new Microsoft.Data.SqlClient.SqlParameter("@BelgeNo", (object)belgeNo ?? DBNull.Value)
            };

            await _context.Database.ExecuteSqlRawAsync("update Fatura set Silindi=1 where BaglantiBelgeNo=@BelgeNo", parameters);

            return 1;
        }



        /// <summary>
        /// Flags StokHareketleri rows with Silindi = 1 where BaglantiBelgeNo equals the invoice id.
        /// The rows are kept, but GetByBulkInvoiceIdAsync reads only Silindi = 0 and so no longer
        /// returns them.
        /// </summary>
        public async Task<int> DeleteTheStockTransactionRecord(int FaturaID)
        {

            var id = new Microsoft.Data.SqlClient.SqlParameter[]
            {
                new Microsoft.Data.SqlClient.SqlParameter("@ID", FaturaID.ToString())
              };

 

            await _context.Database.ExecuteSqlRawAsync("update StokHareketleri set Silindi=1 where BaglantiBelgeNo=@ID", id);

            

            return 1;
        }

        /// <summary>
        /// Same soft delete on StokHareketleri, keyed by document number text. A null belgeNo
        /// becomes DBNull and matches no row.
        /// </summary>
        public async Task<int> DeleteTheStockTransactionRecordByBelgeNo(string belgeNo)
        {
            var parameters = new Microsoft.Data.SqlClient.SqlParameter[]
            {
        new Microsoft.Data.SqlClient.SqlParameter("@BelgeNo", (object)belgeNo ?? DBNull.Value)
            };

            await _context.Database.ExecuteSqlRawAsync("update StokHareketleri set Silindi=1 where BaglantiBelgeNo=@BelgeNo", parameters);

            return 1;
        }


        /// <summary>
        /// Hard-deletes every FaturaEkKesintiler row for the invoice.
        /// InsertInvoiceAdditionalDeductions never removes anything, so inserting a new deduction
        /// list without this step first adds rows next to the old ones for the same FaturaID.
        /// </summary>
        public async Task<int> DeleteInvoiceAdditionalDeductions(int FaturaID)
        {

            var id = new Microsoft.Data.SqlClient.SqlParameter[]
            {
                new Microsoft.Data.SqlClient.SqlParameter("@FaturaID", FaturaID)
              };

 

            await _context.Database.ExecuteSqlRawAsync("Delete from FaturaEkKesintiler where FaturaID = @FaturaID", id);

             

            return 1;
        }
        public async Task<int> InvoiceMasterDelete(int FaturaID)
        {

            var id = new Microsoft.Data.SqlClient.SqlParameter[]
            {
                new Microsoft.Data.SqlClient.SqlParameter("@BelgeNo", FaturaID)
              };

 

            await _context.Database.ExecuteSqlRawAsync("Delete from Fatura where FaturaID = @BelgeNo  ", id);

             

            return 1;
        }

        /// <summary>
        /// Inserts one FaturaIadeBilgileri row that links the invoice id to a return document
        /// number and date. The INSERT is sent with ExecuteSqlRawAsync, the affected row count is
        /// discarded and the method returns 1.
        /// </summary>
        public async Task<int> AddRefundInvoice(int faturaID, string faturaNo, DateTime faturaTarihi)
        {

            var parameters = new SqlParameter[]
            {
         new SqlParameter("@FaturaID", faturaID),
         new SqlParameter("@FaturaNo", faturaNo),
         new SqlParameter("@FaturaTarihi", faturaTarihi)
            };

        // Each call adds a new row. Nothing here checks for an existing row with the same FaturaID
        // and FaturaNo, so calling it twice stores two rows.
        await _context.Database.ExecuteSqlRawAsync(@"INSERT INTO FaturaIadeBilgileri (FaturaID, FaturaNo, FaturaTarihi)
                        VALUES (@FaturaID, @FaturaNo, @FaturaTarihi)", parameters);



            return 1;
        }

        /// <summary>
        /// When BaglantiBelgeNo is non-empty, writes it as the link number on the SI or AI document
        /// numbered FaturaNo and on that document's stock movements. An empty string skips both
        /// updates and still returns 1. A null BaglantiBelgeNo throws NullReferenceException at the
        /// Length check.
        /// </summary>
        public async Task<int> UpdateTheStockTransactionRecordAfterInvoiceRecord(string BaglantiBelgeNo, string FaturaNo)
        {

            if(BaglantiBelgeNo.Length >0)
            {
                // Two identical parameter arrays are built because one SqlParameter instance
                // cannot belong to two commands' parameter collections at once, and each
                // ExecuteSqlRawAsync call below binds its own set.
                var parameters = new Microsoft.Data.SqlClient.SqlParameter[]
                {
                new Microsoft.Data.SqlClient.SqlParameter("@BaglantiBelgeNo",BaglantiBelgeNo),
                new Microsoft.Data.SqlClient.SqlParameter("@FaturaNo", FaturaNo)
                };
                var parameters2 = new Microsoft.Data.SqlClient.SqlParameter[]
                {
                new Microsoft.Data.SqlClient.SqlParameter("@BaglantiBelgeNo",BaglantiBelgeNo),
                new Microsoft.Data.SqlClient.SqlParameter("@FaturaNo", FaturaNo)
                };

                // The subquery takes the FaturaID of the first non-deleted SI or AI invoice with
                // this FaturaNo. Non-deleted SI or AI stock rows under that UstID then get the new
                // link. If no such invoice exists the subquery yields NULL, UstID = NULL is never
                // true, and no stock row changes. NOLOCK lets the lookup read without waiting for
                // locks, including uncommitted rows.
                await _context.Database.ExecuteSqlRawAsync(@"Update StokHareketleri Set BaglantiBelgeNo = @BaglantiBelgeNo Where Silindi = 0 and Tip IN ('SI','AI') and UstID = (Select top(1) F.FaturaID From Fatura F(NOLOCK)  Where F.Silindi = 0 and F.FaturaNo = @FaturaNo and F.FaturaTuru IN ('SI','AI')  )", parameters);


                // Then the header rows: every non-deleted SI or AI Fatura with this FaturaNo gets
                // the same BaglantiBelgeNo. That can be more rows than the single one the TOP (1)
                // subquery above used for the stock update.
                await _context.Database.ExecuteSqlRawAsync("Update Fatura Set BaglantiBelgeNo = @BaglantiBelgeNo Where Silindi = 0 and FaturaNo = @FaturaNo and FaturaTuru IN ('SI','AI')", parameters2);
            }

            return 1;
        }


        public async Task<int> UpdateTheCoonectionRecordAfterInvoiceRecord(string BaglantiTuru, string BaglantiTipi, string BaglantiNo, string FaturaNo)
        {

            var id = new Microsoft.Data.SqlClient.SqlParameter[]
            {
                  new Microsoft.Data.SqlClient.SqlParameter("@FaturaTuru",BaglantiTuru),
                  new Microsoft.Data.SqlClient.SqlParameter("@FaturaTipi",BaglantiTipi),
                  new Microsoft.Data.SqlClient.SqlParameter("@FaturaNo",BaglantiNo),
                  new Microsoft.Data.SqlClient.SqlParameter("@YeniFaturaNo",FaturaNo)
              };

 

            // Both UPDATEs go in one batch and share the parameter array. The stock update matches
            // BelgeNo and Tip, not UstID, and FaturaTipi plays no part in it. Example:
            // BaglantiTuru 'SI', BaglantiTipi 'I', BaglantiNo 'A1' and FaturaNo 'B7' set
            // BaglantiBelgeNo to 'B7' on the SI/I Fatura numbered 'A1' and on every stock row with
            // BelgeNo 'A1' and Tip 'SI'.
            await _context.Database.ExecuteSqlRawAsync(@"Update Fatura Set BaglantiBelgeNo = @YeniFaturaNo where FaturaTuru = @FaturaTuru and FaturaTipi = @FaturaTipi and FaturaNo = @FaturaNo and Silindi = 0
                                                           Update StokHareketleri Set BaglantiBelgeNo = @YeniFaturaNo where BelgeNo = @FaturaNo and Tip = @FaturaTuru and Silindi = 0", id);

             

            return 1;
        }


        /// <summary>
        /// Inserts one FaturaEkKesintiler row per list element, taking its InvoiceId, GroupCodeId
        /// and Amount. Rows go in one at a time in list order, each awaited before the next starts,
        /// and no duplicate check is made. An empty list sends no command and still returns 1. A
        /// null list throws when Count is read.
        /// </summary>
        public async Task<int> InsertInvoiceAdditionalDeductions(List<InvoiceAdditionalDeduction> additionalDeductions)
        {


            // Each insert is a separate command and the method opens no transaction. If the third
            // element fails, the exception propagates and the first two rows stay inserted, unless
            // a transaction is already open on the context.
            for (int i = 0; i < additionalDeductions.Count; i++)
            {
                // A new parameter array is built on each pass, because every command needs its own
                // SqlParameter instances. The values are boxed to object before they are handed to
                // SqlParameter.
                var parameters = new Microsoft.Data.SqlClient.SqlParameter[]
               {
                   new Microsoft.Data.SqlClient.SqlParameter("@faturaID", (object)additionalDeductions[i].InvoiceId),
                   new Microsoft.Data.SqlClient.SqlParameter("@GrupKodID", (object)additionalDeductions[i].GroupCodeId),
                   new Microsoft.Data.SqlClient.SqlParameter("@Tutar", (object)additionalDeductions[i].Amount),
               };

                // As in AddRefundInvoice, the INSERT is sent with ExecuteSqlRawAsync. The affected
                // row count is discarded.
                await _context.Database.ExecuteSqlRawAsync(@"insert into FaturaEkKesintiler(FaturaID,GrupKodID,Tutar) values(@faturaID,@GrupKodID,@Tutar)", parameters);



            }
            return 1;
        }

        /// <summary>
        /// Hard-deletes every FaturaKdv row whose UstID is the invoice id. The invoice then has no
        /// FaturaKdv rows until new ones are written, and the method still returns 1 when none
        /// existed.
        /// </summary>
        public async Task<int> DeleteVatDetail(int FaturaID)
        {

            var id = new Microsoft.Data.SqlClient.SqlParameter[]
            {
                new Microsoft.Data.SqlClient.SqlParameter("@UstID", FaturaID)
              };

 

            await _context.Database.ExecuteSqlRawAsync("Delete From FaturaKdv Where UstID = @UstID", id); 

             

            return 1;
        }

      
        /// <summary>
        /// Hard-deletes every HizliSatisKasa row whose UstID is the invoice id. Like the other
        /// delete methods here, it ignores the affected row count and returns 1.
        /// </summary>
        public async Task<int> DeleteFastSaleCash(int FaturaID)
        {

            var id = new Microsoft.Data.SqlClient.SqlParameter[]
            {
                new Microsoft.Data.SqlClient.SqlParameter("@UstID", FaturaID)
              };

 

            await _context.Database.ExecuteSqlRawAsync("Delete from HizliSatisKasa where UstID= @UstID", id); 

             

            return 1;
        }


        

  
  

        /// <summary>
        /// Builds the paged warehouse entry and exit list over vw_Irsaliye. Optional filters are
        /// added in a fixed sequence and combined with AND, each only when its request field is
        /// set. The result is counted, optionally sorted by a vw_Irsaliye column, paged and
        /// projected into FaturaAG. Kinds, Types, Changers and Registrants must not be null,
        /// because Count() is called on them without a check and throws ArgumentNullException.
        /// </summary>
        public async Task<WarehouseEntryExitReportResponse> WarehouseEntryExitReport(WarehouseEntryExitReportFilter request, int PageNumber, int PageSize)
        {
            try
            {

                // A new GUID per call. The first Where drops any row whose FaturaNo contains it,
                // and the optional filters are then stacked on top of that predicate.
                var guid = Guid.NewGuid().ToString();

                IQueryable<vw_Irsaliye> query = _context.vw_Irsaliye.AsQueryable();
                query = query.Where(x => !x.FaturaNo.Contains(guid));

                if (!string.IsNullOrWhiteSpace(request.CustomerCodeFrom))
                {
                    // Inclusive lower bound on the customer code. EF Core turns
                    // string.Compare(...) >= 0 into a plain >= on CariKod, so the test is textual
                    // under the database collation. With From 'C100' and To 'C200', 'C1000' and
                    // 'C15' are kept and 'C3' is dropped.
                    query = query.Where(x => string.Compare(x.CariKod, request.CustomerCodeFrom) >= 0);
                }


                if (!string.IsNullOrWhiteSpace(request.CustomerCodeTo))
                {
                    // Inclusive upper bound. It also works on its own: with only To set, every
                    // code that sorts at or before it is kept.
                    query = query.Where(x => string.Compare(x.CariKod, request.CustomerCodeTo) <= 0);
                }


                if (!string.IsNullOrWhiteSpace(request.CustomerName))
                {
                    string stockNameLower = request.CustomerName.ToLower(); // Convert search term to lowercase

                    // Both sides are lowered, so this is a case-insensitive substring test: 'abc'
                    // finds 'ABC Ltd'. Rows with a null CariIsim are dropped by the explicit null
                    // check. The captured local is sent to SQL as a parameter, not pasted into the
                    // query text.
                    query = query.Where(x => x.CariIsim != null && x.CariIsim.ToLower().Contains(stockNameLower));

                }


                if (!string.IsNullOrWhiteSpace(request.DocumentNumber))
                {
                    string stockNameLower = request.DocumentNumber.ToLower(); // Convert search term to lowercase

                    // Same lowered contains match, here on the document number, so '12' keeps
                    // 'FT-0012' and 'A12B'. Rows with a null FaturaNo never match a search.
                    query = query.Where(x => x.FaturaNo != null && x.FaturaNo.ToLower().Contains(stockNameLower));

                }


                // Kinds restricts FaturaTuru. An empty list skips the whole block, so the fatTru
                // override below only takes effect when the caller sent at least one kind,
                // whatever its value.
                if (request.Kinds.Count() != 0)
                {

                    // For fatTru 'AmbarGirisCikis' the caller's kinds are thrown away and replaced
                    // by AG and AC. This changes the request itself: Clear empties the list
                    // instance the caller passed in, and the property is then pointed at a new
                    // list.
                    if (request.fatTru == "AmbarGirisCikis")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "AG", "AC" };
                    }

                    // Builds x => x.FaturaTuru == k1 || x.FaturaTuru == k2 ... by hand so that any
                    // number of kinds can be joined with OR. With Kinds ['AG', 'AC'] the SQL
                    // condition becomes FaturaTuru = 'AG' OR FaturaTuru = 'AC'. Kinds is non-empty
                    // here, so body is never null when the lambda is built.
                    var parameter = Expression.Parameter(typeof(vw_Irsaliye), "x");
                    Expression body = null;

                    foreach (var item in request.Kinds)
                    {
                        var property = Expression.PropertyOrField(parameter, "FaturaTuru");
                        var value = Expression.Constant(item, typeof(string));
                        var equal = Expression.Equal(property, value);

                        // The first comparison starts the chain and every later one is attached
                        // with OrElse, the expression-tree form of ||. A duplicate kind adds a
                        // redundant test that does not change the result.
                        body = body == null ? equal : Expression.OrElse(body, equal);
                    }

                    var lambda = Expression.Lambda<Func<vw_Irsaliye, bool>>(body, parameter);
                    query = query.Where(lambda);
                }

                // Lower invoice-date bound, built as an expression tree. The property is converted
                // to DateTime so that both operands of GreaterThanOrEqual have the same type,
                // whether FaturaTarihi is declared DateTime or DateTime?. The constant is the
                // request value typed as DateTime, and the bound is inclusive at the exact time
                // given.
                if (request.InvoiceDateFrom.HasValue)
                {
                    ParameterExpression parameter1 = Expression.Parameter(typeof(vw_Irsaliye), "x");
                    Expression conditions = null; // Toplu koşulu başlangıçta null olarak başlatın
                    MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTarihi");
                    ConstantExpression value = Expression.Constant(request.InvoiceDateFrom, typeof(DateTime));
                    var equal = Expression.GreaterThanOrEqual(Expression.Convert(property, typeof(DateTime)), value);
                    conditions = equal;

                    if (conditions != null)
                    {
                        var lambda = Expression.Lambda<Func<vw_Irsaliye, bool>>(conditions, parameter1);
                        query = query.Where(lambda);

                    }

                }

                // Upper invoice-date bound, compared at the exact time passed in, with no
                // end-of-day extension. A value at midnight drops rows stamped later on that same
                // day, unlike the RegisterDateTo handling further down.
                if (request.InvoiceDateTo.HasValue)
                {
                    ParameterExpression parameter1 = Expression.Parameter(typeof(vw_Irsaliye), "x");
                    Expression conditions = null; // Toplu koşulu başlangıçta null olarak başlatın
                    MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTarihi");
                    ConstantExpression value = Expression.Constant(request.InvoiceDateTo, typeof(DateTime));
                    var equal = Expression.LessThanOrEqual(Expression.Convert(property, typeof(DateTime)), value);
                    conditions = equal;

                    if (conditions != null)
                    {
                      
                        var lambda = Expression.Lambda<Func<vw_Irsaliye, bool>>(conditions, parameter1);
                        query = query.Where(lambda);

                    }

                }




                // Types adds FaturaTipi conditions, but in this report only the item
                // 'AmbarGirisCikis' is recognised, and it maps to 'A'. Every other item is
                // ignored. If nothing is recognised, conditions stays null and no Types filter
                // applies, so ['Fatura'] returns the same rows as an empty list.
                if (request.Types.Count() != 0)
                {
                    ParameterExpression parameter1 = Expression.Parameter(typeof(vw_Irsaliye), "x");
                    Expression conditions = null; // Toplu koşulu başlangıçta null olarak başlatın

                    foreach (string item in request.Types)
                    {

                        if (item == "AmbarGirisCikis")
                        {
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("A", typeof(string));

                            var equal = Expression.Equal(property, value);

                            // There is no break in this loop. Repeated 'AmbarGirisCikis' items
                            // just OR the same comparison again, which leaves the result
                            // unchanged.
                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                        }


                    }


                    if (conditions != null)
                    {
                        var lambda = Expression.Lambda<Func<vw_Irsaliye, bool>>(conditions, parameter1);
                        query = query.Where(lambda);

                    }

                }

                // Cancels filters FaturasiIptal with an OR of equality tests. [true] keeps
                // cancelled rows, [false] keeps the others, and [true, false] accepts both values.
                // A null list is skipped by the ?. check and an empty one by the count test.
                if (request.Cancels?.Count > 0)
                {





                    var parameter = Expression.Parameter(typeof(vw_Irsaliye), "x");
                    Expression body = null;

                    foreach (var item in request.Cancels)
                    {
                        // Convert lets the comparison build when FaturasiIptal is declared bool?,
                        // because Equal needs both sides to be plain bool, the type of the
                        // constant.
                        var property = Expression.PropertyOrField(parameter, "FaturasiIptal");
                        var value = Expression.Constant(item, typeof(bool));
                        var equal = Expression.Equal(
      Expression.Convert(property, typeof(bool)),
      value);

                        body = body == null ? equal : Expression.OrElse(body, equal);
                    }


                    if (body != null)
                    {
                        var lambda = Expression.Lambda<Func<vw_Irsaliye, bool>>(body, parameter);
                        query = query.Where(lambda);
                    }

                }



                if (request.RegisterDateFrom.HasValue)
                {
                    // Registration-date lower bound, inclusive at the exact time given. The
                    // closure over request is turned into a query parameter when EF Core
                    // translates it.
                    query = query.Where(x => x.KayitTarihi >= request.RegisterDateFrom);
                }



                if (request.RegisterDateTo.HasValue)
                {
                    // Moves the upper bound to the last tick of its day, so the whole day is
                    // included. A RegisterDateTo at 14:00 becomes that day's 00:00 plus one day
                    // minus one tick, that is 23:59:59.9999999 of the same day. Any time part in
                    // the request is ignored.
                    DateTime registerDateToEndOfDay = request.RegisterDateTo.Value.Date.AddDays(1).AddTicks(-1);

                    query = query.Where(x => x.KayitTarihi <= registerDateToEndOfDay);
                }



                if (request.Changers.Count() != 0)
                {
                    // Contains on a list becomes an IN test over DuzenlemeYapanKullanici. An empty
                    // Changers list skips the filter instead of matching nothing. Names match
                    // exactly, and the database collation decides whether letter case matters.
                    query = query.Where(x => request.Changers.Contains(x.DuzenlemeYapanKullanici));
                }


                if (request.Registrants.Count() != 0)
                {

                    // Same IN filter, applied to the user recorded in KayitYapanKullanici.
                    query = query.Where(x => request.Registrants.Contains(x.KayitYapanKullanici));
                }




                // Customer-group filter. The || chain calls Count() on cgrup1 first and stops at
                // the first non-empty list, so a null list throws only when every list before it
                // is empty. The inner ?.Count checks then skip any list that is null or empty.
                if (request.cgrup1.Count() != 0 || request.cgrup2.Count() != 0 || request.cgrup3.Count() != 0 || request.cgrup4.Count() != 0 || request.cgrup5.Count() != 0 || request.cgrup6.Count() != 0)
                {


                    // The predicate is built over Cariler, not over the view. Each non-empty
                    // cgrupN becomes GrupKoduNID IN (list), and these are joined with OR. With
                    // cgrup1 [3] and cgrup4 [7, 8], a customer passes when GrupKodu1ID is 3 or
                    // GrupKodu4ID is 7 or 8.
                    var parameter = Expression.Parameter(typeof(Domain.Entities.Customer.Cariler), "b");
                    Expression body = null;

                    if (request.cgrup1?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu1ID");
                        // Contains is looked up on List<int> with an int argument, so the
                        // nullable GrupKodu1ID is converted to int for it. The list itself is
                        // embedded as a constant that EF Core translates into the IN test.
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup1), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup2?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu2ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup2), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup3?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu3ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup3), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup4?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu4ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup4), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup5?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu5ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup5), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup6?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu6ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup6), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }


                    if (body != null)
                    {
                        var cust = Expression.Lambda<Func<Domain.Entities.Customer.Cariler, bool>>(body, parameter);
                        // The filtered customers are inner-joined on CariID and only the view row
                        // is kept. Rows whose customer fails every group test, or has no Cariler
                        // row, drop out of the list and out of the count.
                        query = query.Join(_context.Cariler.Where(cust), a => a.CariID, b => b.CariID, (a, b) => a);
                    }
                }

                #region Mapping

                // This projection is used only for the total count below. The page is projected
                // again after sorting, because the sort here is applied to the vw_Irsaliye query
                // and resolves names against its columns.
                IQueryable<FaturaAG> result = query.Select(x => new FaturaAG
                {
                    Aciklama1 = x.Aciklama1,
                    Aciklama2 = x.Aciklama2,
                    Aciklama3 = x.Aciklama3,
                    Aciklama4 = x.Aciklama4,
                    Aciklama5 = x.Aciklama5,
                    Aciklama6 = x.Aciklama6,
                    AK = x.AK,
                    AltIskonto = x.AltIskonto,
                    AraToplam = x.AraToplam,
                    BelgeDurumu = x.BelgeDurumu,
                    CariAdres = x.CariAdres,
                    CariBolge = x.CariBolge,
                    CariCepTelefonu = x.CariCepTelefonu,
                    CariDovizHareketineIsle = x.CariDovizHareketineIsle,
                    CariHareketineIslensin = x.CariHareketineIslensin,
                    CariID = x.CariID,
                    CariIl = x.CariIl,
                    CariIlce = x.CariIlce,
                    CariIsim = x.CariIsim,
                    CariKod = x.CariKod,
                    CariTelefon = x.CariTelefon,
                    CariUlke = x.CariUlke,
                    CariVergiDairesi = x.CariVergiDairesi,
                    CariVergiNumarasi = x.CariVergiNumarasi,
                    DovizKod = x.DovizKod,
                    DovizTutar = x.DovizTutar,
                    DovizVarsayilanID = x.DovizVarsayilanID,
                    Dovizli = x.Dovizli,
                    DovizVarsayilanKur = x.DovizVarsayilanKur,
                    DuzenlemeTarihi = x.DuzenlemeTarihi,
                    DuzenlemeYapanKullanici = x.DuzenlemeYapanKullanici,
                    EkKesintiler = x.EkKesintiler,
                    FaturaID = x.FaturaID,
                    FaturaNo = x.FaturaNo,
                    FaturaSaati = x.FaturaSaati,
                    FaturasiIptal = x.FaturasiIptal,
                    FaturasiKesilmis = x.FaturasiKesilmis,
                    FaturaTarihi = x.FaturaTarihi,
                    FaturaTipi = x.FaturaTipi,
                    FaturaTipiGercek = x.FaturaTipiGercek,
                    FaturaTuru = x.FaturaTuru,
                    GenelToplam = x.GenelToplam,
                    GrupIsim = x.GrupIsim,
                    GrupIsim2 = x.GrupIsim2,
                    GrupKod = x.GrupKod,
                    GrupKod2 = x.GrupKod2,
                    HesaplananKdv = x.HesaplananKdv,
                    IskontoOrani = x.IskontoOrani,
                    IskontoTutari = x.IskontoTutari,
                    KayitTarihi = x.KayitTarihi,
                    KayitYapanKullanici = x.KayitYapanKullanici,
                    Muhasebelestirilmis = x.Muhasebelestirilmis,
                    OdenecekKdv = x.OdenecekKdv,
                    OtvTutari = x.OtvTutari,
                    PlasiyerID = x.PlasiyerID,
                    PlasiyerIsim = x.PlasiyerIsim,
                    PlasiyerKod = x.PlasiyerKod,
                    SatirIskontosu = x.SatirIskontosu,
                    StokHareketineIslensin = x.StokHareketineIslensin,
                    SubeID = x.SubeID,
                    TeslimCariAdres = x.TeslimCariAdres,
                    TeslimCariCepTelefonu = x.TeslimCariCepTelefonu,
                    TeslimCariIl = x.TeslimCariIl,
                    TeslimCariIlce = x.TeslimCariIlce,
                    TeslimCariIsim = x.TeslimCariIsim,
                    TeslimCariKod = x.TeslimCariKod,
                    TeslimCariTelefon = x.TeslimCariTelefon,
                    TeslimCariUlke = x.TeslimCariUlke,
                    TevkifatTutari = x.TevkifatTutari,
                    Toplam = x.Toplam,
                    ToplamIskonto = x.ToplamIskonto,
                    VadeGunu = x.VadeGunu,
                    VadeTarihi = x.VadeTarihi,
                    EBelge = x.EBelge
                });
                #endregion

                #region Pagination Dynamic Sort
                // A page number of 0 or less is treated as page 1. The page size is used as
                // passed, with no lower or upper limit.
                int pageNumber = PageNumber <= 0 ? 1 : PageNumber;
                int pageSize = PageSize;

                // The count runs over the filtered set before sorting and paging, so TotalCount is
                // the number of matches across all pages.
                int totalCount = await result.CountAsync();
                // The division is done in double so a final partial page still counts: 45 rows at
                // page size 20 give 2.25, rounded up to 3 pages.
                int totalPages = (int)Math.Ceiling(totalCount / (double)pageSize);

                if (request.SortColumn != null || request.isAscDsc != null)
                {
                   // Sorting needs both a column and a direction. The two are joined with a space
                   // and split again, so SortColumn 'CariKod' with isAscDsc 'desc' gives
                   // ['CariKod', 'desc']. A missing direction, or a column name containing a
                   // space, gives a token count other than two, and then no sort is applied.
                   var sortParams = (request.SortColumn + " " + request.isAscDsc)
                        .Split(' ', StringSplitOptions.RemoveEmptyEntries);

                    if (sortParams.Length == 2)
                    {
                        string sortCol = sortParams[0];
                        // Any direction other than 'ASC', in any letter case, sorts descending.
                        bool asc = sortParams[1].Equals("ASC", StringComparison.OrdinalIgnoreCase);

                        // FaturaID is sorted with a typed lambda. Any other name goes through
                        // OrderByDynamic, which resolves it as a vw_Irsaliye property and throws
                        // ArgumentException if no such property exists.
                        if (sortCol == "FaturaID")
                        {
                            query = asc
                                ? query.OrderBy(x => x.FaturaID)
                                : query.OrderByDescending(x => x.FaturaID);
                        }
                        else
                        {
                            query = query.OrderByDynamic(sortCol, asc);
                        }
                    }
                }

                // Skip and Take become OFFSET and FETCH, so page 3 at size 20 skips 40 rows and
                // returns rows 41 to 60. When no sort was applied, the database chooses the row
                // order, so which rows land on which page is not fixed between calls.
                var invoiceAG = await query.Skip((pageNumber - 1) * pageSize).Take(pageSize).Select(x => new FaturaAG
                {
                    Aciklama1 = x.Aciklama1,
                    Aciklama2 = x.Aciklama2,
                    Aciklama3 = x.Aciklama3,
                    Aciklama4 = x.Aciklama4,
                    Aciklama5 = x.Aciklama5,
                    Aciklama6 = x.Aciklama6,
                    AK = x.AK,
                    AltIskonto = x.AltIskonto,
                    AraToplam = x.AraToplam,
                    BelgeDurumu = x.BelgeDurumu,
                    CariAdres = x.CariAdres,
                    CariBolge = x.CariBolge,
                    CariCepTelefonu = x.CariCepTelefonu,
                    CariDovizHareketineIsle = x.CariDovizHareketineIsle,
                    CariHareketineIslensin = x.CariHareketineIslensin,
                    CariID = x.CariID,
                    CariIl = x.CariIl,
                    CariIlce = x.CariIlce,
                    CariIsim = x.CariIsim,
                    CariKod = x.CariKod,
                    CariTelefon = x.CariTelefon,
                    CariUlke = x.CariUlke,
                    CariVergiDairesi = x.CariVergiDairesi,
                    CariVergiNumarasi = x.CariVergiNumarasi,
                    DovizKod = x.DovizKod,
                    DovizTutar = x.DovizTutar,
                    DovizVarsayilanID = x.DovizVarsayilanID,
                    Dovizli = x.Dovizli,
                    DovizVarsayilanKur = x.DovizVarsayilanKur,
                    DuzenlemeTarihi = x.DuzenlemeTarihi,
                    DuzenlemeYapanKullanici = x.DuzenlemeYapanKullanici,
                    EkKesintiler = x.EkKesintiler,
                    FaturaID = x.FaturaID,
                    FaturaNo = x.FaturaNo,
                    FaturaSaati = x.FaturaSaati,
                    FaturasiIptal = x.FaturasiIptal,
                    FaturasiKesilmis = x.FaturasiKesilmis,
                    FaturaTarihi = x.FaturaTarihi,
                    FaturaTipi = x.FaturaTipi,
                    FaturaTipiGercek = x.FaturaTipiGercek,
                    FaturaTuru = x.FaturaTuru,
                    GenelToplam = x.GenelToplam,
                    GrupIsim = x.GrupIsim,
                    GrupIsim2 = x.GrupIsim2,
                    GrupKod = x.GrupKod,
                    GrupKod2 = x.GrupKod2,
                    HesaplananKdv = x.HesaplananKdv,
                    IskontoOrani = x.IskontoOrani,
                    IskontoTutari = x.IskontoTutari,
                    KayitTarihi = x.KayitTarihi,
                    KayitYapanKullanici = x.KayitYapanKullanici,
                    Muhasebelestirilmis = x.Muhasebelestirilmis,
                    OdenecekKdv = x.OdenecekKdv,
                    OtvTutari = x.OtvTutari,
                    PlasiyerID = x.PlasiyerID,
                    PlasiyerIsim = x.PlasiyerIsim,
                    PlasiyerKod = x.PlasiyerKod,
                    SatirIskontosu = x.SatirIskontosu,
                    StokHareketineIslensin = x.StokHareketineIslensin,
                    SubeID = x.SubeID,
                    TeslimCariAdres = x.TeslimCariAdres,
                    TeslimCariCepTelefonu = x.TeslimCariCepTelefonu,
                    TeslimCariIl = x.TeslimCariIl,
                    TeslimCariIlce = x.TeslimCariIlce,
                    TeslimCariIsim = x.TeslimCariIsim,
                    TeslimCariKod = x.TeslimCariKod,
                    TeslimCariTelefon = x.TeslimCariTelefon,
                    TeslimCariUlke = x.TeslimCariUlke,
                    TevkifatTutari = x.TevkifatTutari,
                    Toplam = x.Toplam,
                    ToplamIskonto = x.ToplamIskonto,
                    VadeGunu = x.VadeGunu,
                    VadeTarihi = x.VadeTarihi,
                    EBelge = x.EBelge
                }).ToListAsync();

                #endregion

                // PageNumber in the response is the adjusted value, so a request for page 0
                // reports page 1 alongside the first page's rows.
                return new WarehouseEntryExitReportResponse
                {
                    faturaAGs = invoiceAG,
                    TotalCount = totalCount,
                    TotalPages = totalPages,
                    PageNumber = pageNumber,
                    PageSize = pageSize
                };
            }
            catch (Exception ex)
            {

                // throw; rethrows the caught exception unchanged, keeping its original stack trace
                // for the caller.
                throw;
            }
        }

     


        /// <summary>
        /// Paged document list over vw_Fatura. The filter sequence matches
        /// WarehouseEntryExitReport, with a larger fatTru-to-kind table, plain lambda date filters
        /// and a Types table that depends on fatTru. It counts, sorts and pages the projected
        /// FaturaAG query, so sort column names refer to FaturaAG properties and not to view
        /// columns.
        /// </summary>
        public async Task<WarehouseEntryExitReportResponse> InvoiceList(WarehouseEntryExitReportFilter request, int PageNumber, int PageSize)
        {
            try
            {
                var guid = Guid.NewGuid().ToString();
                var query1 = _context.vw_Fatura.AsQueryable();
                // Same per-call GUID exclusion as the report, applied here to vw_Fatura rows.
                query1 = query1.Where(x => !x.FaturaNo.Contains(guid));

            if (!string.IsNullOrWhiteSpace(request.CustomerCodeFrom))
            {
                    // The two code bounds are applied independently, so a From that sorts after To
                    // leaves no rows: From 'C5' with To 'C1' keeps nothing.
                    query1 = query1.Where(x => string.Compare(x.CariKod, request.CustomerCodeFrom) >= 0);
            }


            if (!string.IsNullOrWhiteSpace(request.CustomerCodeTo))
            {
                    query1 = query1.Where(x => string.Compare(x.CariKod, request.CustomerCodeTo) <= 0);
            }


            if (!string.IsNullOrWhiteSpace(request.CustomerName))
            {
                    string stockNameLower = request.CustomerName.ToLower(); // Convert search term to lowercase

                    // Case-insensitive substring test on CariIsim. A blank or whitespace-only name
                    // skips it, because IsNullOrWhiteSpace guards the block.
                    query1 = query1.Where(x => x.CariIsim != null && x.CariIsim.ToLower().Contains(stockNameLower));
            }


            if (!string.IsNullOrWhiteSpace(request.DocumentNumber))
            {
                    string stockNameLower = request.DocumentNumber.ToLower(); // Convert search term to lowercase

                    // The document-number search is a contains match, so a single '1' keeps every
                    // number with a 1 anywhere in it.
                    query1 = query1.Where(x => x.FaturaNo != null && x.FaturaNo.ToLower().Contains(stockNameLower));
            }


            // When Kinds is non-empty and fatTru is one of the names below, the caller's kinds are
            // replaced by a fixed list. With any other fatTru, null included, the caller's kinds
            // are used as sent. Example: fatTru 'Irsaliye' with Kinds ['XX'] filters FaturaTuru to
            // SI or AI and ignores 'XX'.
            if (request.Kinds.Count() != 0)
            {
                    if (request.fatTru == "AmbarGirisCikis")
                    {
                        // Each replacement first empties the caller's original list through Clear,
                        // so the caller sees an empty list if it kept a reference to it.
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "AG", "AC" };
                    }
                    else if (request.fatTru == "Fatura")
                    {
                        // 'Fatura' widens to both SF and AF, while 'SatisFaturasi' and
                        // 'AlisFaturasi' below each select only one of them.
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "SF", "AF" };
                    }
                    else if (request.fatTru == "SatisFaturasi")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "SF" };
                    }
                    else if (request.fatTru == "AlisFaturasi")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "AF" };
                    }
                    else if (request.fatTru == "SatisIrsaliyesi")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "SI" };
                    }
                    else if (request.fatTru == "AlisIrsaliyesi")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "AI" };
                    }
                    else if (request.fatTru == "Irsaliye")
                    {
                        // 'Irsaliye' covers both SI and AI, the same pair that the two link-update
                        // methods above test with IN ('SI','AI').
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "SI", "AI" };
                    }
                    else if (request.fatTru == "Masraf")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "MF" };
                    }
                    else if (request.fatTru == "AlinanSiparis")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "MO" };
                    }
                    else if (request.fatTru == "VerilenSiparis")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "SO" };
                    }
                    else if (request.fatTru == "Teklif")
                    {
                        // 'Teklif' and 'Talep' each give one kind, and 'TalepTeklif' below gives
                        // both TK and TL.
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "TK" };
                    }
                    else if (request.fatTru == "Talep")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "TL" };
                    }
                    else if (request.fatTru == "TalepTeklif")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "TK", "TL" };
                    }
                    else if (request.fatTru == "AmbarGiris")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "AG" };
                    }
                    else if (request.fatTru == "AmbarCikis")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "AC" };
                    }

                    // Same OR chain over FaturaTuru as in the report, typed to vw_Fatura. The list
                    // is non-empty here, so the lambda always gets a body.
                    var parameter = Expression.Parameter(typeof(vw_Fatura), "x");
                    Expression body = null;

                    foreach (var item in request.Kinds)
                    {
                        var property = Expression.PropertyOrField(parameter, "FaturaTuru");
                        var value = Expression.Constant(item, typeof(string));
                        var equal = Expression.Equal(property, value);

                        body = body == null ? equal : Expression.OrElse(body, equal);
                    }

                    var lambda = Expression.Lambda<Func<vw_Fatura, bool>>(body, parameter);
                    query1 = query1.Where(lambda);
            }

            if (request.InvoiceDateFrom.HasValue)
            {
                    // Here the invoice dates use plain lambdas. Both bounds are inclusive at the
                    // exact times sent, and the upper one is not stretched to the end of its day.
                    query1 = query1.Where(x => x.FaturaTarihi >= request.InvoiceDateFrom);
            }



            if (request.InvoiceDateTo.HasValue)
            {
                    query1 = query1.Where(x => x.FaturaTarihi <= request.InvoiceDateTo);
            }

          

            

            // Types maps a type name to a single FaturaTipi letter. Each recognised item ends its
            // pass with break and adds one condition to the OR chain: ['Iade', 'Proforma']
            // filters FaturaTipi to 'İ' or 'P'. Unrecognised items let the loop move on to the
            // next item.
            if (request.Types.Count() != 0)
            {


                    var parameter = Expression.Parameter(typeof(vw_Fatura), "x");
                    Expression body = null;

                    foreach (var item in request.Types)
                    do
                    {
                        // The three warehouse names map to 'A' whatever fatTru is, because this
                        // test runs before the fatTru-specific tables.
                        if (item == "AmbarGirisCikis" || item == "AmbarGiris" || item == "AmbarCikis")
                        {
                            var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                            var value = Expression.Constant("A", typeof(string));
                            var equal = Expression.Equal(property, value);

                            body = body == null ? equal : Expression.OrElse(body, equal);

                            break;
                        }

                        // With fatTru 'Fatura', items are looked up in this table only. An item it
                        // does not list, such as 'Siparis', reaches continue and the loop moves to
                        // the next item without adding anything.
                        if (request.fatTru == "Fatura")
                        {
                            if (item == "Fatura")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("F", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Irsaliye")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("I", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Iade")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("İ", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Proforma")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("P", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Konsinye")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("K", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Hızlı Satış")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("H", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Restaurant")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("R", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Masraf")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("M", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Tevkifat")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("V", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "İstisna")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("N", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "İhraç Kayıtlı")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("Ç", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }

                            // continue keeps a 'Fatura' request out of the general table below, so
                            // 'Siparis' and the T names are never mapped under that fatTru.
                            continue;
                        }
                        // The 'Irsaliye' table is the 'Fatura' table without the 'Fatura' entry,
                        // so an item 'Fatura' under this fatTru is skipped.
                        if (request.fatTru == "Irsaliye")
                        {
                            if (item == "Irsaliye")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("I", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Iade")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("İ", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Proforma")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("P", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Konsinye")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("K", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Hızlı Satış")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("H", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Restaurant")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("R", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Masraf")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("M", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "Tevkifat")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("V", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "İstisna")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("N", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }
                            else if (item == "İhraç Kayıtlı")
                            {
                                var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                                var value = Expression.Constant("Ç", typeof(string));
                                var equal = Expression.Equal(property, value);
                                body = body == null ? equal : Expression.OrElse(body, equal);

                                break;
                            }

                            // As above, an item missing from this table skips the general table
                            // and the loop moves on.
                            continue;
                        }


                        // Handle other types
                        if (item == "Iade")
                        {
                            // For any other fatTru the general table applies. It adds 'Siparis' as
                            // 'S' and has no entries for 'Fatura' or 'Irsaliye', so those two
                            // items are ignored here.
                            var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                            var value = Expression.Constant("İ", typeof(string));
                            var equal = Expression.Equal(property, value);
                            body = body == null ? equal : Expression.OrElse(body, equal);

                            break;
                        }
                        else if (item == "Proforma")
                        {
                            var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                            var value = Expression.Constant("P", typeof(string));
                            var equal = Expression.Equal(property, value);
                            body = body == null ? equal : Expression.OrElse(body, equal);

                            break;
                        }
                        else if (item == "Konsinye")
                        {
                            var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                            var value = Expression.Constant("K", typeof(string));
                            var equal = Expression.Equal(property, value);
                            body = body == null ? equal : Expression.OrElse(body, equal);

                            break;
                        }
                        else if (item == "Hızlı Satış")
                        {
                            var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                            var value = Expression.Constant("H", typeof(string));
                            var equal = Expression.Equal(property, value);
                            body = body == null ? equal : Expression.OrElse(body, equal);

                            break;
                        }
                        else if (item == "Restaurant")
                        {
                            var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                            var value = Expression.Constant("R", typeof(string));
                            var equal = Expression.Equal(property, value);
                            body = body == null ? equal : Expression.OrElse(body, equal);

                            break;
                        }
                        else if (item == "Masraf")
                        {
                            var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                            var value = Expression.Constant("M", typeof(string));
                            var equal = Expression.Equal(property, value);
                            body = body == null ? equal : Expression.OrElse(body, equal);

                            break;
                        }
                        else if (item == "Tevkifat")
                        {
                            var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                            var value = Expression.Constant("V", typeof(string));
                            var equal = Expression.Equal(property, value);
                            body = body == null ? equal : Expression.OrElse(body, equal);

                            break;
                        }
                        else if (item == "İstisna")
                        {
                            var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                            var value = Expression.Constant("N", typeof(string));
                            var equal = Expression.Equal(property, value);
                            body = body == null ? equal : Expression.OrElse(body, equal);

                            break;
                        }
                        else if (item == "İhraç Kayıtlı")
                        {
                            var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                            var value = Expression.Constant("Ç", typeof(string));
                            var equal = Expression.Equal(property, value);
                            body = body == null ? equal : Expression.OrElse(body, equal);

                            break;
                        }
                        else if (item == "Siparis")
                        {
                            var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                            var value = Expression.Constant("S", typeof(string));
                            var equal = Expression.Equal(property, value);
                            body = body == null ? equal : Expression.OrElse(body, equal);

                            break;
                        }
                        else if (item == "Talep")
                        {
                            // 'Talep', 'Teklif' and 'TalepTeklif' all produce the same condition,
                            // FaturaTipi == 'T'. Rows are separated only by the FaturaTuru kinds
                            // chosen from fatTru earlier.
                            var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                            var value = Expression.Constant("T", typeof(string));
                            var equal = Expression.Equal(property, value);
                            body = body == null ? equal : Expression.OrElse(body, equal);

                            break;
                        }
                        else if (item == "Teklif")
                        {
                            var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                            var value = Expression.Constant("T", typeof(string));
                            var equal = Expression.Equal(property, value);
                            body = body == null ? equal : Expression.OrElse(body, equal);

                            break;
                        }
                        else if (item == "TalepTeklif")
                        {
                            var property = Expression.PropertyOrField(parameter, "FaturaTipi");
                            var value = Expression.Constant("T", typeof(string));
                            var equal = Expression.Equal(property, value);
                            body = body == null ? equal : Expression.OrElse(body, equal);

                            break;
                        }
                    } while (false);

                    // body stays null when no item was recognised, and then no FaturaTipi filter
                    // is applied at all.
                    if (body != null)
                    {
                        var lambda = Expression.Lambda<Func<vw_Fatura, bool>>(body, parameter);
                        query1 = query1.Where(lambda);
                    }

            }

            // Same OR of FaturasiIptal tests as in the report. An empty or null list keeps
            // cancelled and non-cancelled rows together.
            if (request.Cancels?.Count > 0)
            {




                    var parameter = Expression.Parameter(typeof(vw_Fatura), "x");
                    Expression body = null;

                    foreach (var item in request.Cancels)
                    {
                        var property = Expression.PropertyOrField(parameter, "FaturasiIptal");
                        var value = Expression.Constant(item, typeof(bool));
                        var equal = Expression.Equal(
      Expression.Convert(property, typeof(bool)),
      value);

                        body = body == null ? equal : Expression.OrElse(body, equal);
                    }


                    if (body != null)
                    {
                        var lambda = Expression.Lambda<Func<vw_Fatura, bool>>(body, parameter);
                        query1 = query1.Where(lambda);
                    }

            }

            if (request.RegisterDateFrom.HasValue)
            {
                    // Registration lower bound: rows at or after the exact time given are kept.
                    query1 = query1.Where(x => x.KayitTarihi >= request.RegisterDateFrom);
            }



            if (request.RegisterDateTo.HasValue)
            {
                    // End-of-day extension with the same arithmetic as the report: the date part,
                    // plus one day, minus one tick.
                    DateTime registerDateToEndOfDay = request.RegisterDateTo.Value.Date.AddDays(1).AddTicks(-1);

                    query1 = query1.Where(x => x.KayitTarihi <= registerDateToEndOfDay);
            }



            if (request.Changers.Count() != 0)
            {
                    // IN filter on the editing user; an empty list leaves this filter out
                    // entirely.
                    query1 = query1.Where(x => request.Changers.Contains(x.DuzenlemeYapanKullanici));
            }


            if (request.Registrants.Count() != 0)
            {

                    query1 = query1.Where(x => request.Registrants.Contains(x.KayitYapanKullanici));
            }




            // Customer-group filter over Cariler, joined on CariID as in the report. The lists are
            // joined with OR, so adding a second group list widens the match instead of narrowing
            // it.
            if (request.cgrup1.Count() != 0 || request.cgrup2.Count() != 0 || request.cgrup3.Count() != 0 || request.cgrup4.Count() != 0 || request.cgrup5.Count() != 0 || request.cgrup6.Count() != 0)
            {


                    var parameter = Expression.Parameter(typeof(Domain.Entities.Customer.Cariler), "b");
                    Expression body = null;

                    if (request.cgrup1?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu1ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup1), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup2?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu2ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup2), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup3?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu3ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup3), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup4?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu4ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup4), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup5?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu5ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup5), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup6?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu6ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup6), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }


                    if (body != null)
                    {
                        var cust = Expression.Lambda<Func<Domain.Entities.Customer.Cariler, bool>>(body, parameter);
                        // The join keeps only the vw_Fatura element, so every FaturaAG field
                        // projected below still comes from the view.
                        query1 = query1.Join(_context.Cariler.Where(cust), a => a.CariID, b => b.CariID, (a, b) => a);
                    }
            }

            #region Mapping



            // Unlike the other two lists, this projection also carries GibBelge, GibBelgeNo,
            // GibBelgeTipi, GibBelgeTuru and ETTN. It does not set Dovizli, DovizVarsayilanKur or
            // FaturaSaati, which keep their FaturaAG defaults. The same projected query is
            // counted, sorted and paged below.
            IQueryable<FaturaAG> result = query1.Select(x => new FaturaAG
            {
                Aciklama1 = x.Aciklama1,
                        Aciklama2 = x.Aciklama2,
                        Aciklama3 = x.Aciklama3,
                        Aciklama4 = x.Aciklama4,
                        Aciklama5 = x.Aciklama5,
                        Aciklama6 = x.Aciklama6,
                        AK = x.AK,
                        AltIskonto = x.AltIskonto,
                        AraToplam = x.AraToplam,
                        BelgeDurumu = x.BelgeDurumu,
                        CariAdres = x.CariAdres,
                        CariBolge = x.CariBolge,
                        CariCepTelefonu = x.CariCepTelefonu,
                        CariDovizHareketineIsle = x.CariDovizHareketineIsle,
                        CariHareketineIslensin = x.CariHareketineIslensin,
                        CariID = x.CariID,
                        CariIl = x.CariIl,
                        CariIlce = x.CariIlce,
                        CariIsim = x.CariIsim,
                        CariKod = x.CariKod,
                        CariTelefon = x.CariTelefon,
                        CariUlke = x.CariUlke,
                        CariVergiDairesi = x.CariVergiDairesi,
                        CariVergiNumarasi = x.CariVergiNumarasi,
                        DovizKod = x.DovizKod,
                        DovizTutar = x.DovizTutar,
                        DovizVarsayilanID = x.DovizVarsayilanID,
                        DuzenlemeTarihi = x.DuzenlemeTarihi,
                        DuzenlemeYapanKullanici = x.DuzenlemeYapanKullanici,
                        EkKesintiler = x.EkKesintiler,
                        FaturaID = x.FaturaID,
                        FaturaNo = x.FaturaNo,
                        FaturasiIptal = x.FaturasiIptal,
                        FaturasiKesilmis = x.FaturasiKesilmis,
                        FaturaTarihi = x.FaturaTarihi,
                        FaturaTipi = x.FaturaTipi,
                        FaturaTipiGercek = x.FaturaTipiGercek,
                        FaturaTuru = x.FaturaTuru,
                        GenelToplam = x.GenelToplam,
                        GrupIsim = x.GrupIsim,
                        GrupIsim2 = x.GrupIsim2,
                        GrupKod = x.GrupKod,
                        GrupKod2 = x.GrupKod2,
                        HesaplananKdv = x.HesaplananKdv,
                        IskontoOrani = x.IskontoOrani,
                        IskontoTutari = x.IskontoTutari,
                        KayitTarihi = x.KayitTarihi,
                        KayitYapanKullanici = x.KayitYapanKullanici,
                        Muhasebelestirilmis = x.Muhasebelestirilmis,
                        OdenecekKdv = x.OdenecekKdv,
                        OtvTutari = x.OtvTutari,
                        PlasiyerID = x.PlasiyerID,
                        PlasiyerIsim = x.PlasiyerIsim,
                        PlasiyerKod = x.PlasiyerKod,
                        SatirIskontosu = x.SatirIskontosu,
                        StokHareketineIslensin = x.StokHareketineIslensin,
                        SubeID = x.SubeID,
                        TeslimCariAdres = x.TeslimCariAdres,
                        TeslimCariCepTelefonu = x.TeslimCariCepTelefonu,
                        TeslimCariIl = x.TeslimCariIl,
                        TeslimCariIlce = x.TeslimCariIlce,
                        TeslimCariIsim = x.TeslimCariIsim,
                        TeslimCariKod = x.TeslimCariKod,
                        TeslimCariTelefon = x.TeslimCariTelefon,
                        TeslimCariUlke = x.TeslimCariUlke,
                        TevkifatTutari = x.TevkifatTutari,
                        Toplam = x.Toplam,
                        ToplamIskonto = x.ToplamIskonto,
                        VadeGunu = x.VadeGunu,
                        VadeTarihi = x.VadeTarihi,
                        EBelge = x.EBelge,
                        GibBelge = x.GibBelge,
                        GibBelgeNo = x.GibBelgeNo,
                        GibBelgeTipi = x.GibBelgeTipi,
                        GibBelgeTuru = x.GibBelgeTuru,
                        ETTN = x.ETTN,
                    });

            #endregion

            #region Pagination Dynamic Sort
            // Same page-number floor of 1; PageSize is not checked.
            int pageNumber = PageNumber <= 0 ? 1 : PageNumber;
            int pageSize = PageSize;

            // Counted from the projected query before any ordering is added, so the count does not
            // depend on the sort.
            int totalCount = await result.CountAsync();
            int totalPages = (int)Math.Ceiling(totalCount / (double)pageSize);

            // Dinamik sıralama parametreleri
            IQueryable<FaturaAG> sortedQuery = result;

            if (request.SortColumn != null || request.isAscDsc != null)
            {
               // SortColumn is trimmed before the join, so ' FaturaNo ' with 'ASC' still gives two
               // tokens. A null SortColumn with a direction gives ' ASC', a single token, and no
               // sort.
               var sortParams = (request.SortColumn?.Trim() + " " + request.isAscDsc)
                    .Split(' ', StringSplitOptions.RemoveEmptyEntries); // Kolon ve yön

                if (sortParams.Length == 2)
                {
                    string sortCol = sortParams[0].Trim();
                    bool asc = sortParams[1].Equals("ASC", StringComparison.OrdinalIgnoreCase);

                    // DateTime kolonları için özel sıralama
                    if (sortCol == "FaturaTarihi" )
                    {
                        // FaturaTarihi and FaturaID get typed OrderBy calls. Any other name is
                        // resolved by OrderByDynamic against FaturaAG, so it has to match a
                        // FaturaAG property name exactly, letter case included.
                        sortedQuery = asc
                            ? sortedQuery.OrderBy(x => x.FaturaTarihi)
                            : sortedQuery.OrderByDescending(x => x.FaturaTarihi);
                    }
                    else if (sortCol == "FaturaID")
                    {
                        sortedQuery = asc
                            ? sortedQuery.OrderBy(x => x.FaturaID)
                            : sortedQuery.OrderByDescending(x => x.FaturaID);
                    }
                    else
                    {
                        sortedQuery = sortedQuery.OrderByDynamic(sortCol, asc);
                    }
                }
            }


            // Paging runs after sorting on the same projected query, so the page and TotalCount
            // come from identical filters. Page 2 at size 50 skips 50 rows and takes the next 50.
            var query2 = await sortedQuery
                .Skip((pageNumber - 1) * pageSize)
                .Take(pageSize)
                .ToListAsync();

            #endregion

            // Uses the same response type as the warehouse report, with faturaAGs holding this
            // page's rows.
            return new WarehouseEntryExitReportResponse
            {
                faturaAGs = query2,
                TotalCount = totalCount,
                TotalPages = totalPages,
                PageNumber = pageNumber,
                PageSize = pageSize
            };
        }
            catch (Exception ex)
            {

               // Rethrown unchanged, keeping the original stack trace.
               throw;
            }
        }

  
       
      


        /// <summary>
        /// Paged list over vw_Irsaliye. It combines the report's source view with InvoiceList's
        /// fatTru-to-kind and Types tables and adds one filter of its own, ShowConvertedDocuments.
        /// Sorting and paging are applied to the vw_Irsaliye query, not to the projection, so sort
        /// names refer to view columns.
        /// </summary>
        public async Task<WarehouseEntryExitReportResponse> InvoiceListForDeliveryToInvoice(WarehouseEntryExitReportFilter request, int PageNumber, int PageSize)
        {
            try
            {

                var guid = Guid.NewGuid().ToString();

                IQueryable<vw_Irsaliye> query = _context.vw_Irsaliye.AsQueryable();
                // Same per-call GUID exclusion as the other two lists.
                query = query.Where(x => !x.FaturaNo.Contains(guid));

                if (!string.IsNullOrWhiteSpace(request.CustomerCodeFrom))
                {
                    // CustomerCodeFrom on its own keeps every code that sorts at or after it: 'B'
                    // keeps 'B', 'B01' and 'C9' but drops 'A99'.
                    query = query.Where(x => string.Compare(x.CariKod, request.CustomerCodeFrom) >= 0);
                }


                if (!string.IsNullOrWhiteSpace(request.CustomerCodeTo))
                {
                    query = query.Where(x => string.Compare(x.CariKod, request.CustomerCodeTo) <= 0);
                }


                if (!string.IsNullOrWhiteSpace(request.CustomerName))
                {
                    string stockNameLower = request.CustomerName.ToLower(); // Convert search term to lowercase

                    // A row with a null CariIsim never matches a name search, even one of a single
                    // character.
                    query = query.Where(x => x.CariIsim != null && x.CariIsim.ToLower().Contains(stockNameLower));

                }


                if (!string.IsNullOrWhiteSpace(request.DocumentNumber))
                {
                    string stockNameLower = request.DocumentNumber.ToLower(); // Convert search term to lowercase

                    query = query.Where(x => x.FaturaNo != null && x.FaturaNo.ToLower().Contains(stockNameLower));

                }


                if (request.Kinds.Count() != 0)
                {


                    // Same fatTru override table as InvoiceList. It runs only inside the non-empty
                    // Kinds check, so fatTru has an effect here only when at least one kind was
                    // sent.
                    if (request.fatTru == "AmbarGirisCikis")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "AG", "AC" };
                    }
                    else if (request.fatTru == "Fatura")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "SF", "AF" };
                    }
                    else if (request.fatTru == "SatisFaturasi")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "SF" };
                    }
                    else if (request.fatTru == "AlisFaturasi")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "AF" };
                    }
                    else if (request.fatTru == "SatisIrsaliyesi")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "SI" };
                    }
                    else if (request.fatTru == "AlisIrsaliyesi")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "AI" };
                    }
                    else if (request.fatTru == "Irsaliye")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "SI", "AI" };
                    }
                    else if (request.fatTru == "Masraf")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "MF" };
                    }
                    else if (request.fatTru == "AlinanSiparis")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "MO" };
                    }
                    else if (request.fatTru == "VerilenSiparis")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "SO" };
                    }
                    else if (request.fatTru == "Teklif")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "TK" };
                    }
                    else if (request.fatTru == "Talep")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "TL" };
                    }
                    else if (request.fatTru == "TalepTeklif")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "TK", "TL" };
                    }
                    else if (request.fatTru == "AmbarGiris")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "AG" };
                    }
                    else if (request.fatTru == "AmbarCikis")
                    {
                        request.Kinds.Clear();
                        request.Kinds = new List<string> { "AC" };
                    }


                    // OR chain over FaturaTuru, this time typed to vw_Irsaliye; every kind adds
                    // one equality test.
                    var parameter = Expression.Parameter(typeof(vw_Irsaliye), "x");
                    Expression body = null;

                    foreach (var item in request.Kinds)
                    {
                        var property = Expression.PropertyOrField(parameter, "FaturaTuru");
                        var value = Expression.Constant(item, typeof(string));
                        var equal = Expression.Equal(property, value);

                        body = body == null ? equal : Expression.OrElse(body, equal);
                    }

                    var lambda = Expression.Lambda<Func<vw_Irsaliye, bool>>(body, parameter);
                    query = query.Where(lambda);
                }

                if (request.InvoiceDateFrom.HasValue)
                {
                    // Inclusive invoice-date bounds at the exact times given, as in InvoiceList,
                    // with no end-of-day extension.
                    query = query.Where(x => x.FaturaTarihi >= request.InvoiceDateFrom);
                }



                if (request.InvoiceDateTo.HasValue)
                {
                    query = query.Where(x => x.FaturaTarihi <= request.InvoiceDateTo);
                }




                // Types follows the same three tables as InvoiceList, applied to vw_Irsaliye's
                // FaturaTipi, and every recognised item adds one condition to the OR chain.
                // Example: fatTru 'Irsaliye' with Types ['Fatura', 'Iade'] skips 'Fatura'
                // through continue and filters FaturaTipi to 'İ'.
                if (request.Types.Count() != 0)
                {
                    ParameterExpression parameter1 = Expression.Parameter(typeof(vw_Irsaliye), "x");
                    Expression conditions = null; // Toplu koşulu başlangıçta null olarak başlatın

                    foreach (string item in request.Types)
                    do
                    {

                        // The warehouse names map to 'A' before fatTru is consulted, and break
                        // ends this item's pass there.
                        if (item == "AmbarGirisCikis" || item == "AmbarGiris" || item == "AmbarCikis")
                        {
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("A", typeof(string));

                            var equal = Expression.Equal(property, value);

                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);
                            break;
                        }

                        if (request.fatTru == "Fatura")
                        {
                            if (item == "Fatura")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("F", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;




                            }
                            else if (item == "Irsaliye")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("I", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "Iade")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("İ", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;


                            }
                            else if (item == "Proforma")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("P", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "Konsinye")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("K", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "Hızlı Satış")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("H", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "Restaurant")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("R", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "Masraf")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("M", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "Tevkifat")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("V", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "İstisna")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("N", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "İhraç Kayıtlı")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("Ç", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }


                            // Under fatTru 'Fatura', an unlisted item moves the loop to the next
                            // item and does not fall into the general table.
                            continue;
                        }
                        if (request.fatTru == "Irsaliye")
                        {
                            if (item == "Irsaliye")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("I", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "Iade")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("İ", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;


                            }
                            else if (item == "Proforma")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("P", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "Konsinye")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("K", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "Hızlı Satış")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("H", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "Restaurant")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("R", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "Masraf")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("M", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "Tevkifat")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("V", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "İstisna")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("N", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }
                            else if (item == "İhraç Kayıtlı")
                            {
                                MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                                ConstantExpression value = Expression.Constant("Ç", typeof(string));

                                var equal = Expression.Equal(property, value);
                                conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                                break;
                            }


                            // Under fatTru 'Irsaliye' the same continue applies, so the general
                            // table below is never reached with that fatTru.
                            continue;
                        }








                        if (item == "Iade")
                        {
                            // General table for any other fatTru. It includes 'Siparis' as 'S' and
                            // maps the three T names to 'T', matching InvoiceList.
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("İ", typeof(string));

                            var equal = Expression.Equal(property, value);
                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                            break;


                        }
                        else if (item == "Proforma")
                        {
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("P", typeof(string));

                            var equal = Expression.Equal(property, value);
                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                            break;
                        }
                        else if (item == "Konsinye")
                        {
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("K", typeof(string));

                            var equal = Expression.Equal(property, value);
                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                            break;
                        }
                        else if (item == "Hızlı Satış")
                        {
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("H", typeof(string));

                            var equal = Expression.Equal(property, value);
                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                            break;
                        }
                        else if (item == "Restaurant")
                        {
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("R", typeof(string));

                            var equal = Expression.Equal(property, value);
                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                            break;
                        }
                        else if (item == "Masraf")
                        {
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("M", typeof(string));

                            var equal = Expression.Equal(property, value);
                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                            break;
                        }
                        else if (item == "Tevkifat")
                        {
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("V", typeof(string));

                            var equal = Expression.Equal(property, value);
                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                            break;
                        }
                        else if (item == "İstisna")
                        {
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("N", typeof(string));

                            var equal = Expression.Equal(property, value);
                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                            break;
                        }
                        else if (item == "İhraç Kayıtlı")
                        {
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("Ç", typeof(string));

                            var equal = Expression.Equal(property, value);
                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                            break;
                        }
                        else if (item == "Siparis")
                        {
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("S", typeof(string));

                            var equal = Expression.Equal(property, value);
                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                            break;
                        }
                        else if (item == "Talep")
                        {
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("T", typeof(string));

                            var equal = Expression.Equal(property, value);
                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                            break;
                        }
                        else if (item == "Teklif")
                        {
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("T", typeof(string));

                            var equal = Expression.Equal(property, value);
                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                            break;
                        }
                        else if (item == "TalepTeklif")
                        {
                            MemberExpression property = Expression.PropertyOrField(parameter1, "FaturaTipi");
                            ConstantExpression value = Expression.Constant("T", typeof(string));

                            var equal = Expression.Equal(property, value);
                            conditions = conditions == null ? equal : Expression.OrElse(conditions, equal);

                            break;
                        }
                    } while (false);


                    // No recognised item leaves conditions null, and no FaturaTipi filter is
                    // applied.
                    if (conditions != null)
                    {
                        var lambda = Expression.Lambda<Func<vw_Irsaliye, bool>>(conditions, parameter1);
                        query = query.Where(lambda);

                    }

                }

                // FaturasiIptal filter as in the other two lists; a null or empty Cancels list is
                // skipped.
                if (request.Cancels?.Count > 0)
                {





                    var parameter = Expression.Parameter(typeof(vw_Irsaliye), "x");
                    Expression body = null;

                    foreach (var item in request.Cancels)
                    {
                        var property = Expression.PropertyOrField(parameter, "FaturasiIptal");
                        var value = Expression.Constant(item, typeof(bool));
                        var equal = Expression.Equal(
      Expression.Convert(property, typeof(bool)),
      value);

                        body = body == null ? equal : Expression.OrElse(body, equal);
                    }


                    if (body != null)
                    {
                        var lambda = Expression.Lambda<Func<vw_Irsaliye, bool>>(body, parameter);
                        query = query.Where(lambda);
                    }

                }



                if (request.RegisterDateFrom.HasValue)
                {
                    query = query.Where(x => x.KayitTarihi >= request.RegisterDateFrom);
                }



                if (request.RegisterDateTo.HasValue)
                {
                    // End-of-day extension: the date part plus one day minus one tick, so the
                    // whole last day is included.
                    DateTime registerDateToEndOfDay = request.RegisterDateTo.Value.Date.AddDays(1).AddTicks(-1);

                    query = query.Where(x => x.KayitTarihi <= registerDateToEndOfDay);
                }



                // Editing-user IN filter, skipped when the list is empty.
                if (request.Changers.Count() != 0)
                {
                    query = query.Where(x => request.Changers.Contains(x.DuzenlemeYapanKullanici));
                }


                if (request.Registrants.Count() != 0)
                {

                    query = query.Where(x => request.Registrants.Contains(x.KayitYapanKullanici));
                }






                // Customer-group filter built over Cariler and joined on CariID, with the group
                // lists joined by OR.
                if (request.cgrup1.Count() != 0 || request.cgrup2.Count() != 0 || request.cgrup3.Count() != 0 || request.cgrup4.Count() != 0 || request.cgrup5.Count() != 0 || request.cgrup6.Count() != 0)
                {


                    var parameter = Expression.Parameter(typeof(Domain.Entities.Customer.Cariler), "b");
                    Expression body = null;

                    if (request.cgrup1?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu1ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup1), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup2?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu2ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup2), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup3?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu3ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup3), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup4?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu4ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup4), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup5?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu5ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup5), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }

                    if (request.cgrup6?.Count > 0)
                    {
                        var property = Expression.PropertyOrField(parameter, "GrupKodu6ID");
                        var containsMethod = typeof(List<int>).GetMethod("Contains", new[] { typeof(int) });
                        var contains = Expression.Call(Expression.Constant(request.cgrup6), containsMethod, Expression.Convert(property, typeof(int)));

                        body = body != null ? Expression.OrElse(body, contains) : contains;
                    }


                    if (body != null)
                    {
                        var cust = Expression.Lambda<Func<Domain.Entities.Customer.Cariler, bool>>(body, parameter);
                        // The inner join drops view rows whose customer fails every group test.
                        query = query.Join(_context.Cariler.Where(cust), a => a.CariID, b => b.CariID, (a, b) => a);
                    }
                }

                // When ShowConvertedDocuments is true, only rows with a DonusturulmusBelgeTipi are
                // kept. When it is false, this step does not filter the other way; it simply
                // leaves all rows in.
                if (request.ShowConvertedDocuments)
                {

                    query = query.Where(x => x.DonusturulmusBelgeTipi != null);
                }



                #region Mapping

                // Projection used only for counting. The page is projected again after sorting, so
                // the sort can refer to vw_Irsaliye columns.
                IQueryable<FaturaAG> result = query.Select(x => new FaturaAG
                {
                    Aciklama1 = x.Aciklama1,
                    Aciklama2 = x.Aciklama2,
                    Aciklama3 = x.Aciklama3,
                    Aciklama4 = x.Aciklama4,
                    Aciklama5 = x.Aciklama5,
                    Aciklama6 = x.Aciklama6,
                    AK = x.AK,
                    AltIskonto = x.AltIskonto,
                    AraToplam = x.AraToplam,
                    BelgeDurumu = x.BelgeDurumu,
                    CariAdres = x.CariAdres,
                    CariBolge = x.CariBolge,
                    CariCepTelefonu = x.CariCepTelefonu,
                    CariDovizHareketineIsle = x.CariDovizHareketineIsle,
                    CariHareketineIslensin = x.CariHareketineIslensin,
                    CariID = x.CariID,
                    CariIl = x.CariIl,
                    CariIlce = x.CariIlce,
                    CariIsim = x.CariIsim,
                    CariKod = x.CariKod,
                    CariTelefon = x.CariTelefon,
                    CariUlke = x.CariUlke,
                    CariVergiDairesi = x.CariVergiDairesi,
                    CariVergiNumarasi = x.CariVergiNumarasi,
                    DovizKod = x.DovizKod,
                    DovizTutar = x.DovizTutar,
                    DovizVarsayilanID = x.DovizVarsayilanID,
                    Dovizli = x.Dovizli,
                    DovizVarsayilanKur = x.DovizVarsayilanKur,
                    DuzenlemeTarihi = x.DuzenlemeTarihi,
                    DuzenlemeYapanKullanici = x.DuzenlemeYapanKullanici,
                    EkKesintiler = x.EkKesintiler,
                    FaturaID = x.FaturaID,
                    FaturaNo = x.FaturaNo,
                    FaturaSaati = x.FaturaSaati,
                    FaturasiIptal = x.FaturasiIptal,
                    FaturasiKesilmis = x.FaturasiKesilmis,
                    FaturaTarihi = x.FaturaTarihi,
                    FaturaTipi = x.FaturaTipi,
                    FaturaTipiGercek = x.FaturaTipiGercek,
                    FaturaTuru = x.FaturaTuru,
                    GenelToplam = x.GenelToplam,
                    GrupIsim = x.GrupIsim,
                    GrupIsim2 = x.GrupIsim2,
                    GrupKod = x.GrupKod,
                    GrupKod2 = x.GrupKod2,
                    HesaplananKdv = x.HesaplananKdv,
                    IskontoOrani = x.IskontoOrani,
                    IskontoTutari = x.IskontoTutari,
                    KayitTarihi = x.KayitTarihi,
                    KayitYapanKullanici = x.KayitYapanKullanici,
                    Muhasebelestirilmis = x.Muhasebelestirilmis,
                    OdenecekKdv = x.OdenecekKdv,
                    OtvTutari = x.OtvTutari,
                    PlasiyerID = x.PlasiyerID,
                    PlasiyerIsim = x.PlasiyerIsim,
                    PlasiyerKod = x.PlasiyerKod,
                    SatirIskontosu = x.SatirIskontosu,
                    StokHareketineIslensin = x.StokHareketineIslensin,
                    SubeID = x.SubeID,
                    TeslimCariAdres = x.TeslimCariAdres,
                    TeslimCariCepTelefonu = x.TeslimCariCepTelefonu,
                    TeslimCariIl = x.TeslimCariIl,
                    TeslimCariIlce = x.TeslimCariIlce,
                    TeslimCariIsim = x.TeslimCariIsim,
                    TeslimCariKod = x.TeslimCariKod,
                    TeslimCariTelefon = x.TeslimCariTelefon,
                    TeslimCariUlke = x.TeslimCariUlke,
                    TevkifatTutari = x.TevkifatTutari,
                    Toplam = x.Toplam,
                    ToplamIskonto = x.ToplamIskonto,
                    VadeGunu = x.VadeGunu,
                    VadeTarihi = x.VadeTarihi,
                    EBelge = x.EBelge
                });
                #endregion

                #region Pagination Dynamic Sort
                // Page numbers of 0 or less become 1, and PageSize is used unchanged.
                int pageNumber = PageNumber <= 0 ? 1 : PageNumber;
                int pageSize = PageSize;

                // Counts all filtered rows before paging. Rounding up gives the page total, for
                // example 101 rows at size 50 give 3 pages.
                int totalCount = await result.CountAsync();
                int totalPages = (int)Math.Ceiling(totalCount / (double)pageSize);
                // The same two-token rule as the report: a column and a direction separated by a
                // space, or no sort at all.
                if (request.SortColumn != null || request.isAscDsc != null)
                {
                   var sortParams = (request.SortColumn + " " + request.isAscDsc)
                       .Split(' ', StringSplitOptions.RemoveEmptyEntries);

                    if (sortParams.Length == 2)
                    {
                        string sortCol = sortParams[0];
                        bool asc = sortParams[1].Equals("ASC", StringComparison.OrdinalIgnoreCase);

                        if (sortCol == "FaturaID")
                        {
                            query = asc
                                ? query.OrderBy(x => x.FaturaID)
                                : query.OrderByDescending(x => x.FaturaID);
                        }
                        else
                        {
                            // Names other than FaturaID are resolved against vw_Irsaliye by
                            // OrderByDynamic and throw ArgumentException when no such property
                            // exists.
                            query = query.OrderByDynamic(sortCol, asc);
                        }
                    }
                }

                // Skips (pageNumber - 1) * pageSize rows on the possibly sorted view query and
                // then projects only that page into FaturaAG.
                var invoiceAG = await query.Skip((pageNumber - 1) * pageSize).Take(pageSize).Select(x => new FaturaAG
                {
                    Aciklama1 = x.Aciklama1,
                    Aciklama2 = x.Aciklama2,
                    Aciklama3 = x.Aciklama3,
                    Aciklama4 = x.Aciklama4,
                    Aciklama5 = x.Aciklama5,
                    Aciklama6 = x.Aciklama6,
                    AK = x.AK,
                    AltIskonto = x.AltIskonto,
                    AraToplam = x.AraToplam,
                    BelgeDurumu = x.BelgeDurumu,
                    CariAdres = x.CariAdres,
                    CariBolge = x.CariBolge,
                    CariCepTelefonu = x.CariCepTelefonu,
                    CariDovizHareketineIsle = x.CariDovizHareketineIsle,
                    CariHareketineIslensin = x.CariHareketineIslensin,
                    CariID = x.CariID,
                    CariIl = x.CariIl,
                    CariIlce = x.CariIlce,
                    CariIsim = x.CariIsim,
                    CariKod = x.CariKod,
                    CariTelefon = x.CariTelefon,
                    CariUlke = x.CariUlke,
                    CariVergiDairesi = x.CariVergiDairesi,
                    CariVergiNumarasi = x.CariVergiNumarasi,
                    DovizKod = x.DovizKod,
                    DovizTutar = x.DovizTutar,
                    DovizVarsayilanID = x.DovizVarsayilanID,
                    Dovizli = x.Dovizli,
                    DovizVarsayilanKur = x.DovizVarsayilanKur,
                    DuzenlemeTarihi = x.DuzenlemeTarihi,
                    DuzenlemeYapanKullanici = x.DuzenlemeYapanKullanici,
                    EkKesintiler = x.EkKesintiler,
                    FaturaID = x.FaturaID,
                    FaturaNo = x.FaturaNo,
                    FaturaSaati = x.FaturaSaati,
                    FaturasiIptal = x.FaturasiIptal,
                    FaturasiKesilmis = x.FaturasiKesilmis,
                    FaturaTarihi = x.FaturaTarihi,
                    FaturaTipi = x.FaturaTipi,
                    FaturaTipiGercek = x.FaturaTipiGercek,
                    FaturaTuru = x.FaturaTuru,
                    GenelToplam = x.GenelToplam,
                    GrupIsim = x.GrupIsim,
                    GrupIsim2 = x.GrupIsim2,
                    GrupKod = x.GrupKod,
                    GrupKod2 = x.GrupKod2,
                    HesaplananKdv = x.HesaplananKdv,
                    IskontoOrani = x.IskontoOrani,
                    IskontoTutari = x.IskontoTutari,
                    KayitTarihi = x.KayitTarihi,
                    KayitYapanKullanici = x.KayitYapanKullanici,
                    Muhasebelestirilmis = x.Muhasebelestirilmis,
                    OdenecekKdv = x.OdenecekKdv,
                    OtvTutari = x.OtvTutari,
                    PlasiyerID = x.PlasiyerID,
                    PlasiyerIsim = x.PlasiyerIsim,
                    PlasiyerKod = x.PlasiyerKod,
                    SatirIskontosu = x.SatirIskontosu,
                    StokHareketineIslensin = x.StokHareketineIslensin,
                    SubeID = x.SubeID,
                    TeslimCariAdres = x.TeslimCariAdres,
                    TeslimCariCepTelefonu = x.TeslimCariCepTelefonu,
                    TeslimCariIl = x.TeslimCariIl,
                    TeslimCariIlce = x.TeslimCariIlce,
                    TeslimCariIsim = x.TeslimCariIsim,
                    TeslimCariKod = x.TeslimCariKod,
                    TeslimCariTelefon = x.TeslimCariTelefon,
                    TeslimCariUlke = x.TeslimCariUlke,
                    TevkifatTutari = x.TevkifatTutari,
                    Toplam = x.Toplam,
                    ToplamIskonto = x.ToplamIskonto,
                    VadeGunu = x.VadeGunu,
                    VadeTarihi = x.VadeTarihi,
                    EBelge = x.EBelge
                }).ToListAsync();

                #endregion

                // The response reports the adjusted page number together with the count taken
                // before paging.
                return new WarehouseEntryExitReportResponse
                {
                    faturaAGs = invoiceAG,
                    TotalCount = totalCount,
                    TotalPages = totalPages,
                    PageNumber = pageNumber,
                    PageSize = pageSize
                };
            }
            catch (Exception ex)
            {

                // Rethrown unchanged, keeping the original stack trace.
                throw;
            }
        }
        /// <summary>
        /// Sums AltIskonto over the Fatura rows whose FaturaID is in the set returned by
        /// dbo.fnInOperationStringString for the given id. ISNULL turns the SUM of an empty set,
        /// which is NULL, into 0. The aggregate always yields exactly one row, so FirstAsync always
        /// has a value. NOLOCK reads without waiting on locks and can see uncommitted changes.
        /// </summary>
        public async Task<decimal> InvoiceReturnDiscount(int FaturaID)
        {
            return await _context.Database.SqlQueryRaw<decimal>(
                @"SELECT ISNULL(SUM(AltIskonto),0) AS Value 
              FROM Fatura F WITH (NOLOCK) 
              WHERE F.FaturaID IN (
                  SELECT * FROM dbo.fnInOperationStringString(@FaturaID)
              )",
                new SqlParameter("@FaturaID", FaturaID)
            ).FirstAsync();
        }

        /// <summary>
        /// Returns the delivery customer fields of one Fatura row from the id set of
        /// dbo.fnInOperationStringString, as a list of at most one element. TOP (1) has no ORDER
        /// BY, so when several ids match, the database picks the row. TeslimCariKod is looked up in
        /// Cariler by TeslimCariID and comes back NULL when no customer has that id.
        /// </summary>
        public async Task<List<FaturaTeslimCariDto>> InvoiceReturnInvoiceDeliveryCustomer(int FaturaID)
        {

            var faturaId = new Microsoft.Data.SqlClient.SqlParameter("@FaturaID", FaturaID);
            var result = await _context.FaturaTeslimCariDto.FromSqlRaw(@"select top (1) 
                              TeslimCariKod = (select top(1) CariKod from Cariler where CariID = f.TeslimCariID),  
                              TeslimCariID, TeslimCariIsim, TeslimCariAdres, TeslimCariIlce, TeslimCariIl,  
                              TeslimCariUlke, TeslimCariTelefon, TeslimCariCepTelefonu  
                              from Fatura f  
                             where f.FaturaID IN (SELECT * from dbo.fnInOperationStringString(@FaturaID))", faturaId).ToListAsync();
            return result;
        }
    

        /// <summary>
        /// Loads the StokHareketleri rows with Silindi = 0 whose UstID is in the id set from
        /// dbo.fnInOperationStringString. Each row carries all its own columns, plus StokKod,
        /// Hizmet, LimitUyarisi, EksiBakiyeUyarisi, LimitDisindaIslemiDurdur,
        /// EksiBakiyedeIslemiDurdur, MinimumStok and MaxsimumStok from Stoklar, and DovizKod from
        /// Dovizler. TemelMiktar is returned a second time as EskiMiktar. An id with no such rows
        /// gives an empty list.
        /// </summary>
        public async Task<List<BulkInvoice>> GetByBulkInvoiceIdAsync(int FaturaID)
        {

            var faturaId = new Microsoft.Data.SqlClient.SqlParameter("@FaturaID", FaturaID);
            // Each Stoklar value comes from its own subquery on StokID, so a movement whose StokID
            // has no Stoklar row gets NULL in all of them. The column set has to cover every
            // property mapped on BulkInvoice for FromSqlRaw to build the objects.
            var result = await _context.BulkInvoiceDto.FromSqlRaw(@"Select *
                    ,(Select S.StokKod From Stoklar S(NOLOCK) Where S.StokID = SH.StokID ) StokKod
                    ,(Select D.DovizKod From Dovizler D(NOLOCK) Where D.DovizID = SH.DovizID) DovizKod
                    ,(Select S.Hizmet From Stoklar S(NOLOCK) Where S.StokID = SH.StokID ) Hizmet
                    ,[TemelMiktar] EskiMiktar
                    ,(Select S.LimitUyarisi From Stoklar S(NOLOCK) Where S.StokID = SH.StokID ) LimitUyarisi
                    ,(Select S.EksiBakiyeUyarisi From Stoklar S(NOLOCK) Where S.StokID = SH.StokID ) EksiBakiyeUyarisi
                    ,(Select S.LimitDisindaIslemiDurdur From Stoklar S(NOLOCK) Where S.StokID = SH.StokID ) LimitDisindaIslemiDurdur
                    ,(Select S.EksiBakiyedeIslemiDurdur From Stoklar S(NOLOCK) Where S.StokID = SH.StokID ) EksiBakiyedeIslemiDurdur
                    ,(Select S.MinimumStok From Stoklar S(NOLOCK) Where S.StokID = SH.StokID ) MinimumStok
                    ,(Select S.MaxsimumStok From Stoklar S(NOLOCK) Where S.StokID = SH.StokID ) MaxsimumStok
                    from StokHareketleri SH(NOLOCK) where SH.Silindi = 0 and SH.UstID IN (SELECT * from dbo.fnInOperationStringString(@FaturaID))", faturaId).ToListAsync();

            return result;
        }
    }

   
}
