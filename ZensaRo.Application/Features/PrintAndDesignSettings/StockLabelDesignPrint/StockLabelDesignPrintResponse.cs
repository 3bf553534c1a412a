/*
 * Result of the stock label print handler. A test run sets Printed to false and TestOnly to true,
 * and each run reports its item, label and data row counts.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.StockLabelDesignPrint;

public class StockLabelDesignPrintResponse
{
    public bool Printed { get; set; }
    public bool TestOnly { get; set; }
    public string DizaynKodu { get; set; } = "";
    public string? PrinterName { get; set; }
    public int ItemCount { get; set; }
    public int TotalLabelCount { get; set; }
    public int DataRowCount { get; set; }
    public string Message { get; set; } = "";
}
