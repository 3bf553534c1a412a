/*
 * Holds one mobile user's id, company code and on/off rights for actions on tables, payments,
 * prices, discounts, cancellations and reprints.
 */
namespace ZensaRo.Option.Classes;

/// <summary>
/// Every flag defaults to false, so a new record grants nothing until each right is set.
/// </summary>
public class MobilePermissions
{
    public int Uid { get; set; }
    public string? CompanyCode { get; set; }
    public bool IsMobileUser { get; set; }
    public bool AllowCancelTable { get; set; }
    public bool AllowTransferTable { get; set; }
    public bool AllowCollectPayment { get; set; }
    public bool AllowPrintCheck { get; set; }
    public bool AllowChangePrice { get; set; }
    public bool AllowDiscount { get; set; }
    public bool AllowOfferTreat { get; set; }
    public bool AllowCancel { get; set; }
    public bool AllowCancelPrinted { get; set; }
    public bool AllowViewQuantity { get; set; }
    public bool AllowManageAllTables { get; set; }
    public bool AllowReprint { get; set; }
}
