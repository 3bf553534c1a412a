/*
 * Carries a generated invoice PDF as raw bytes, together with the file name to give it.
 */
namespace ZensaRo.Application.Features.PrintAndDesignSettings.PrintingSalesInvoices;

public class PrintingInvoicesResponse
{
    public byte[] PdfBytes { get; set; }
    public string FileName { get; set; }
}
