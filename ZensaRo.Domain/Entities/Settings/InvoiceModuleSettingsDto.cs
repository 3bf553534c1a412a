/*
 * Collects per-document invoice module options in one flat class. Properties are grouped by
 * setting, with one property per document kind: purchase invoice, sales dispatch, purchase
 * dispatch, purchase order and sales order. The document kind is picked by the name prefix, so
 * code that reads a setting for a given document must map the kind to the right property by hand.
 * Switches are nullable booleans, and all counts, rates and positions are strings.
 */
namespace ZensaRo.Domain.Entities.Settings
{
    public class InvoiceModuleSettingsDto
    {
        /// <summary>
        /// Each group below lists the five document kinds in the same order, with purchase invoice
        /// first and sales order last.
        /// </summary>
        public bool? PurchaseInvoice_DisableStockPriceChange { get; set; }
        public bool? SalesDispatch_DisableStockPriceChange { get; set; }
        public bool? PurchaseDispatch_DisableStockPriceChange { get; set; }
        public bool? PurchaseOrder_DisableStockPriceChange { get; set; }
        public bool? SalesOrder_DisableStockPriceChange { get; set; }

        public string? PurchaseInvoice_VatRate { get; set; }
        public string? SalesDispatch_VatRate { get; set; }
        public string? PurchaseDispatch_VatRate { get; set; }
        public string? PurchaseOrder_VatRate { get; set; }
        public string? SalesOrder_VatRate { get; set; }

        public string? PurchaseInvoice_Vat { get; set; }
        public string? SalesDispatch_Vat { get; set; }
        public string? PurchaseDispatch_Vat { get; set; }
        public string? PurchaseOrder_Vat { get; set; }
        public string? SalesOrder_Vat { get; set; }

        public string? PurchaseInvoice_Decimal { get; set; }
        public string? SalesDispatch_Decimal { get; set; }
        public string? PurchaseDispatch_Decimal { get; set; }
        public string? PurchaseOrder_Decimal { get; set; }
        public string? SalesOrder_Decimal { get; set; }
        /// <summary>
        /// These two EDocument flags exist only for sales dispatch and purchase order, and they sit
        /// inside the Decimal group.
        /// </summary>
        public bool? SalesDispatch_EDocument { get; set; }
        public bool? PurchaseOrder_EDocument { get; set; }

        public string? PurchaseInvoice_DecimalPrice { get; set; }
        public string? SalesDispatch_DecimalPrice { get; set; }
        public string? PurchaseDispatch_DecimalPrice { get; set; }
        public string? PurchaseOrder_DecimalPrice { get; set; }
        public string? SalesOrder_DecimalPrice { get; set; }
        /// <summary>
        /// Expense settings have price and quantity decimals here but no total decimal or VAT rate;
        /// ExpenseInvoice_Vat appears further down.
        /// </summary>
        public string? Expense_DecimalPrice { get; set; }
        public string? Expense_DecimalQuantity { get; set; }

        public string? PurchaseInvoice_TotalDecimal { get; set; }
        public string? SalesDispatch_TotalDecimal { get; set; }
        public string? PurchaseDispatch_TotalDecimal { get; set; }
        public string? PurchaseOrder_TotalDecimal { get; set; }
        public string? SalesOrder_TotalDecimal { get; set; }

        public bool? PurchaseInvoice_PostToCustomer { get; set; }
        public bool? SalesDispatch_PostToCustomer { get; set; }
        public bool? PurchaseDispatch_PostToCustomer { get; set; }
        public bool? PurchaseOrder_PostToCustomer { get; set; }
        public bool? SalesOrder_PostToCustomer { get; set; }

        public bool? PurchaseInvoice_PostToStock { get; set; }
        public bool? SalesDispatch_PostToStock { get; set; }
        public bool? PurchaseDispatch_PostToStock { get; set; }
        public bool? PurchaseOrder_PostToStock { get; set; }
        public bool? SalesOrder_PostToStock { get; set; }
        /// <summary>
        /// Applies only to purchase orders; no other document kind has a matching flag.
        /// </summary>
        public bool? PurchaseOrder_DoNotLockInvoicedOrder { get; set; }

        /// <summary>
        /// Default customer and list font exist only for the document kinds named, not for all
        /// five.
        /// </summary>
        public string? SalesDispatch_DefaultCustomer { get; set; }
        public string? SalesDispatch_ListFont { get; set; }
        public string? PurchaseOrder_ListFont { get; set; }

        public bool? PurchaseInvoice_AccumulateStock { get; set; }
        public bool? SalesDispatch_AccumulateStock { get; set; }
        public bool? PurchaseDispatch_AccumulateStock { get; set; }
        public bool? PurchaseOrder_AccumulateStock { get; set; }
        public bool? SalesOrder_AccumulateStock { get; set; }

        /// <summary>
        /// Two group codes for each order kind, held as text; invoices and dispatches have none.
        /// </summary>
        public string? PurchaseOrder_GroupCode1 { get; set; }
        public string? PurchaseOrder_GroupCode2 { get; set; }
        public string? SalesOrder_GroupCode1 { get; set; }
        public string? SalesOrder_GroupCode2 { get; set; }

        /// <summary>
        /// From here down, most options apply only to the purchase invoice. UpdatePurchasePrice and
        /// FocusOnNewRow are strings, while the search switches are nullable booleans.
        /// </summary>
        public string? PurchaseInvoice_UpdatePurchasePrice { get; set; }
        public bool? PurchaseInvoice_CreateAutoSalesPrice { get; set; }
        public string? PurchaseInvoice_FocusOnNewRow { get; set; }
        public string? ExpenseInvoice_Vat { get; set; }
        public bool? PurchaseInvoice_UseAmountForUnitPriceCalc { get; set; }
        public bool? PurchaseInvoice_UseFastSearch { get; set; }
        public bool? PurchaseInvoice_SearchStockName { get; set; }
        public bool? PurchaseInvoice_SearchStockCode { get; set; }
        public bool? PurchaseInvoice_SearchBarcode { get; set; }
        public bool? PurchaseInvoice_SearchBalance { get; set; }

        /// <summary>
        /// This group also covers the sales invoice, which none of the groups above include, so it
        /// has six document kinds instead of five.
        /// </summary>
        public bool? PurchaseInvoice_LastCustomerPriceVatIncluded { get; set; }
        public bool? SalesInvoice_LastCustomerPriceVatIncluded { get; set; }
        public bool? SalesDispatch_LastCustomerPriceVatIncluded { get; set; }
        public bool? PurchaseDispatch_LastCustomerPriceVatIncluded { get; set; }
        public bool? PurchaseOrder_LastCustomerPriceVatIncluded { get; set; }
        public bool? SalesOrder_LastCustomerPriceVatIncluded { get; set; }
    }
}
