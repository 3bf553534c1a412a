/*
 * Supplies the web host's content root path through IEDocumentContentRootProvider and reads it
 * from the injected IWebHostEnvironment on each call.
 */
using ZensaRo.Application.Interfaces;
using Microsoft.AspNetCore.Hosting;

namespace ZensaRo.Api.Services;

/// <summary>Web host ContentRootPath.</summary>
public class WebHostEDocumentContentRootProvider : IEDocumentContentRootProvider
{
    private readonly IWebHostEnvironment _environment;

    public WebHostEDocumentContentRootProvider(IWebHostEnvironment environment)
    {
        _environment = environment;
    }

    public string GetContentRootPath() => _environment.ContentRootPath;
}
