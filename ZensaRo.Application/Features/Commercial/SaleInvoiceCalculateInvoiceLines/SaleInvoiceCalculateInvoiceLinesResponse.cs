/*
 * The answer and the input shapes of SaleInvoiceCalculateInvoiceLinesRequest; no handler reads their fields yet.
 */
namespace ZensaRo.Application.Features.Commercial.SaleInvoiceCalculateInvoiceLines;

public class SaleInvoiceCalculateInvoiceLinesResponse { }

public class SatirCalculationDto { }

public class HesapIslemParametreleriDto { }

public class FaturaHesapIslemleriParametersDto { }

public class FaturaOrtaRowDto { }
