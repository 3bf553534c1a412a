/*
 * Lists cancelled items from printed checks by running raw SQL on the DbContext's connection.
 * Handle parses the request's dates and optional times into two DateTime bounds, the same way the
 * sales total handler does. It binds the bounds as @startDate and @endDate and maps each result
 * row to a PrintedCancellationsItemDto. The connection is opened only if it was closed on entry,
 * and closed again only in that case, so a connection the DbContext already holds open is left as
 * it was.
 */
using ZensaRo.Application.Models;
using ZensaRo.Persistence;
using MediatR;
using Microsoft.EntityFrameworkCore;
using System.Data;
using System.Globalization;
using ZensaRo.Application.Features.QuickSalesReport.Common;

namespace ZensaRo.Application.Features.RestaurantReport.PrintedCancellations
{
    public class PrintedCancellationsRequestHandler
        : IRequestHandler<PrintedCancellationsRequest, Response<PrintedCancellationsResponse>>
    {
        private readonly AppDbContext _db;

        public PrintedCancellationsRequestHandler(AppDbContext db)
        {
            _db = db;
        }

        /// <summary>
        /// Same layouts as the sales total handler. For example, 10.01.2025 and 2025-01-10 parse
        /// under the invariant culture.
        /// </summary>
        private static readonly string[] DateFormats = new[]
        {
            "dd.MM.yyyy", "d.M.yyyy",
            "dd.MM.yy", "d.M.yy",
            "yyyy-MM-dd", "dd/MM/yyyy"
        };

        public async Task<Response<PrintedCancellationsResponse>> Handle(
            PrintedCancellationsRequest request,
            CancellationToken cancellationToken)
        {
            // Joins Pers_ClosedOrder rows through receive details to stock cards, keeping only
            // stock cards whose Lasttransactiontype is C and whose Date_ is inside the inclusive
            // bounds. The inner joins drop a row that has no receive, detail, stock or profile
            // match. The left joins only add CancelReason and EditedByUser, which come back NULL
            // when there is no match. Grouping includes sc.Quantity and sc.Price, so identical
            // joined rows merge: two rows with quantity 2 and price 5 give Quantity 4 and Amount
            // 20.
            const string sql = @"
select 
	o.Other as TableName,
    p.Reference as AdisyonNo,
    sc.Code as StockCode,
    sc.Name as StockName,
    sum(sc.Quantity) as Quantity,
    sc.Price as Price,
    Sum(sc.Quantity * sc.Price) as Amount,
    p.Date_ as EditDate,
    sue.ExplanationDescription_ as CancelReason,
    su.Name_ as EditedByUser
from Pers_ClosedOrder p 
inner join Pers_scnperson sc on p.PersonID = sc.PersonID
inner join Pers_clsdorders o on p.ClosedOrderID = o.ClosedOrderID
inner join Pers_receive r on r.ClosedOrderID = p.ClosedOrderID
inner join Pers_receivedetail rd on rd.ReceiveID = r.ReceiveID
inner join Pers_stockcard s on rd.StockID = s.StockID
inner join Pers_stockcentral sq on sq.StockID = s.StockID
inner join Pers_Profile_Union pr on pr.ProfileUnionID = sq.ProfileUnionID
left join Pers_LogCancelledOrder lco on rd.ReceiveDetailID = lco.ReceiveDetailID
left join Pers_SelectionMouldLines sel on sel.SelectionMouldLinesID = lco.ReasonForCancel
left join Pers_SelectionMouldDescription sue on sue.SelectionMouldDescriptionID = sel.SelectionMouldDescriptionID
left join Pers_users su on su.UserID = p.ReferenceUser
where p.Date_ >= @startDate 
    AND p.Date_ <= @endDate 
    AND s.Lasttransactiontype in ('C')
group by 
	o.Other,
    p.Reference,
    sc.Code,
    sc.Name,
    sc.Quantity,
    sc.Price,
    p.Date_,
    sue.ExplanationDescription_,
    su.Name_";

            // A null date becomes an empty string, which fails the parse below instead of
            // throwing.
            var startDateStr = request.StartDate?.Trim() ?? "";
            var endDateStr = request.EndDate?.Trim() ?? "";
            
            // Every lowercase z becomes a colon, and the result is trimmed again.
            startDateStr = startDateStr.Replace("z", ":")?.Trim() ?? "";
            endDateStr = endDateStr.Replace("z", ":")?.Trim() ?? "";

            // Both bounds must match one of DateFormats. If either fails, the method returns
            // before touching the connection.
            if (!DateTime.TryParseExact(
                    startDateStr,
                    DateFormats,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out var startDate)
                || !DateTime.TryParseExact(
                    endDateStr,
                    DateFormats,
                    CultureInfo.InvariantCulture,
                    DateTimeStyles.None,
                    out var endDate))
            {
                return Response<PrintedCancellationsResponse>.Fail(
                    "Invalid date format. Example: 10.01.2025 or 2025-01-10");
            }

            // Eğer StartTime varsa bunu da startDate'e ekle
            if (!string.IsNullOrWhiteSpace(request.StartTime) && 
                TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.StartTime), CultureInfo.InvariantCulture, out var startTime))
            {
                // A parsed time replaces midnight of the start date, so 10.01.2025 with 14:00
                // becomes 10.01.2025 14:00. A time that fails to parse leaves the bound at
                // midnight.
                startDate = startDate.Date.Add(startTime);
            }

            // Eğer EndTime varsa bunu da endDate'e ekle
            if (!string.IsNullOrWhiteSpace(request.EndTime) && 
                TimeSpan.TryParse(MovementQuery.BareHourAsTime(request.EndTime), CultureInfo.InvariantCulture, out var endTime))
            {
                // Without a usable EndTime, the upper bound is the last moment of the end day.
                endDate = endDate.Date.Add(endTime);
            }
            else
            {
                endDate = endDate.Date.AddDays(1).AddTicks(-1);
            }

            var dataList = new List<PrintedCancellationsItemDto>();
            // This is the connection the DbContext itself uses. It is not disposed here.
            var conn = _db.Database.GetDbConnection();
            // Records whether this method opened the connection, so that it only closes a
            // connection it opened.
            var shouldCloseConnection = conn.State != ConnectionState.Open;

            if (shouldCloseConnection)
                await conn.OpenAsync(cancellationToken);

            await using var cmd = conn.CreateCommand();
            cmd.CommandText = sql;

            // The name matches the @startDate placeholder in the SQL. The value is bound as a
            // DateTime, not as text.
            var startP = cmd.CreateParameter();
            startP.ParameterName = "@startDate";
            startP.Value = startDate;
            cmd.Parameters.Add(startP);

            // The name matches the @endDate placeholder, the upper bound of Date_.
            var endP = cmd.CreateParameter();
            endP.ParameterName = "@endDate";
            endP.Value = endDate;
            // Sent as datetime2, so the last tick of the end day is not rounded up to the next
            // midnight as a datetime parameter would be.
            endP.DbType = DbType.DateTime2;
            cmd.Parameters.Add(endP);

            await using var reader = await cmd.ExecuteReaderAsync(cancellationToken);

            // Each row read becomes one item, so Data keeps the order the database returns.
            while (await reader.ReadAsync(cancellationToken))
            {
                // Columns are read by their SQL aliases. A NULL text column becomes an empty
                // string, because DBNull is not null and its ToString is empty. Numeric and date
                // columns are tested against DBNull and become null.
                dataList.Add(new PrintedCancellationsItemDto
                {
                    TableName = reader["TableName"]?.ToString(),
                    AdisyonNo = reader["AdisyonNo"]?.ToString(),
                    StockCode = reader["StockCode"]?.ToString(),
                    StockName = reader["StockName"]?.ToString(),
                    Quantity = reader["Quantity"] == DBNull.Value ? null : Convert.ToDecimal(reader["Quantity"]),
                    Price = reader["Price"] == DBNull.Value ? null : Convert.ToDecimal(reader["Price"]),
                    Amount = reader["Amount"] == DBNull.Value ? null : Convert.ToDecimal(reader["Amount"]),
                    EditDate = reader["EditDate"] == DBNull.Value
                        ? null
                        : Convert.ToDateTime(reader["EditDate"]),
                    CancelReason = reader["CancelReason"]?.ToString(),
                    EditedByUser = reader["EditedByUser"]?.ToString()
                });
            }

            if (shouldCloseConnection)
                await conn.CloseAsync();

            // Data is empty when no row matched.
            return Response<PrintedCancellationsResponse>.SuccessResult(
                new PrintedCancellationsResponse
                {
                    Data = dataList
                });
        }
        /// <summary>
        /// Returns null for blank input, the time as hh:mm:ss when TimeSpan.TryParse accepts it,
        /// and an empty string otherwise. For example, 8:30 becomes 08:30:00.
        /// </summary>
        private static string? NormalizeTimeString(string? time)
        {
            if (string.IsNullOrWhiteSpace(time)) return null;

            time = time.Trim();

            if (TimeSpan.TryParse(time, out var ts))
                return ts.ToString(@"hh\:mm\:ss");

            return string.Empty;
        }
    }
}
