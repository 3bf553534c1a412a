/*
 * Answers GetInstalledPrintersRequest by reading printer names from System.Drawing.Printing,
 * dropping blank entries and returning the rest in a success Response. Any exception becomes a
 * failed Response carrying its message. The work is synchronous, so each result is wrapped with
 * Task.FromResult.
 */
using System.Drawing.Printing;
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.GetInstalledPrinters;

public class GetInstalledPrintersRequestHandler
    : IRequestHandler<GetInstalledPrintersRequest, Response<GetInstalledPrintersResponse>>
{
    public Task<Response<GetInstalledPrintersResponse>> Handle(
        GetInstalledPrintersRequest request,
        CancellationToken cancellationToken)
    {
        try
        {
            var printers = new List<string>();

            var installedPrinters = PrinterSettings.InstalledPrinters;

            // InstalledPrinters is a non-generic string collection, so the foreach casts each
            // element to string.
            foreach (string printer in installedPrinters)
            {
                // Null, empty or whitespace-only names are skipped; for example, ["PrinterA", " "]
                // yields ["PrinterA"].
                if (!string.IsNullOrWhiteSpace(printer))
                    printers.Add(printer);
            }

            var response = new GetInstalledPrintersResponse
            {
                Printers = printers
            };

            var result = Response<GetInstalledPrintersResponse>.SuccessResult(response);
            return Task.FromResult(result);
        }
        catch (Exception ex)
        {
            // The message says the installed printers could not be retrieved and then appends the
            // exception text.
            return Task.FromResult(Response<GetInstalledPrintersResponse>.Fail(
                $"Yüklü yazıcılar alınamadı: {ex.Message}"));
        }
    }
}
