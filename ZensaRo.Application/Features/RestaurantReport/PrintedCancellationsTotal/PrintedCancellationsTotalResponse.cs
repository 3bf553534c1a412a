/*
 * Carries the summed line amount returned by the printed-cancellations report.
 */
namespace ZensaRo.Application.Features.RestaurantReport.PrintedCancellationsTotal
{
    public class PrintedCancellationsTotalResponse
    {
        public decimal? Total { get; set; }
    }
}
