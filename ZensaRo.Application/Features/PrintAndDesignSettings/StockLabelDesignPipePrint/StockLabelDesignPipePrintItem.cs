/*
 * Holds one stock line of a pipe label print request: the stock id, a quantity and two optional
 * description texts.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.StockLabelDesignPipePrint;

public class StockLabelDesignPipePrintItem
{
    public int StockId { get; set; }
    public int Quantity { get; set; }
    public string? SatirAciklama { get; set; }
    public string? GenelAciklama { get; set; }
}
