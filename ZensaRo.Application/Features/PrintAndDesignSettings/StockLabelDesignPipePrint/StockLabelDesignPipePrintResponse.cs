/*
 * Reports what the pipe print handler did: the batch GUID in Kisit, the design and printer used,
 * the branch ID (also in TableID), the database name, the payload and connection string lengths,
 * the label counts and the print service's raw reply.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.StockLabelDesignPipePrint;

public class StockLabelDesignPipePrintResponse
{
    public string Kisit { get; set; } = "";
    public string DizaynKodu { get; set; } = "";
    public string PrinterName { get; set; }


    public int TableID { get; set; }
    public int BranchId { get; set; }

    public int ConnectionStringLength { get; set; }

    public string DatabaseName { get; set; } = "";
    public int PayloadLength { get; set; }
    public bool Test { get; set; }
    public string PipeName { get; set; } = "idutils-printing-pipe-option";
    public string PrintServiceResponse { get; set; } = "";
    public int ItemCount { get; set; }
    public int TotalLabelCount { get; set; }
}
