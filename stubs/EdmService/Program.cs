/*
 * Stand-in for the EDM SOAP service: `dotnet run --project stubs/EdmService -- --urls http://127.0.0.1:5089`.
 * Every POST path answers the same SOAP operations; the API's EDocumentIntegration:Endpoints point here.
 */
namespace ZensaRo.Stubs.EdmService;

public static class Program
{
    public static Task Main(string[] args) => EdmServiceApp.Create(args).RunAsync();
}
