/*
 * Customer transaction list (running balance) PDF: the default IDYuruyenBakiyeliHareketRaporu design from
 * p_DizaynGetirVarsayilan, compiled at run time, bound to the customer's transactions with carry-over and
 * sub-totals, exported to PDF. Same shape as the statement (Extre) preview beside it.
 */
using System.Data;
using System.Reflection;
using System.Text.RegularExpressions;
using DevExpress.XtraReports.UI;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;
using ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListExtrePreview;
using ZensaRo.Application.Models.PrintAndDesignSettings.Entity;
using ZensaRo.Domain.Entities.Customer;
using ZensaRo.Domain.Interfaces;
using ZensaRo.Domain.Repositories;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerTransactionListPreview
{
    /// <summary>
    /// Builds one PDF per call. It reads the default design source through a stored procedure,
    /// compiles it into an XtraReport and fills it from a four-table DataSet of customer
    /// transactions, and returns the exported bytes.
    /// </summary>
    public class CustomerTransactionListPreviewRequestHandler : IRequestHandler<CustomerTransactionListPreviewRequest, Response<CustomerTransactionListPreviewResponse>>
    {
        private IStoredProcedureRepository _storedProcedureRepository;
        private IHttpContextAccessor _contextAccessor;
        private ICustomerRepository _customerRepository;

        public CustomerTransactionListPreviewRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor, ICustomerRepository customerRepository)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
            _customerRepository = customerRepository;
        }

        /// <summary>
        /// Every exception thrown inside, including compile errors from CompileAndCreateReport, is
        /// caught and returned as a Fail result rather than rethrown.
        /// </summary>
        public async Task<Response<CustomerTransactionListPreviewResponse>> Handle(CustomerTransactionListPreviewRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // 1. Dizayn bilgilerini al (varsayılan dizayn)
                var prm = new Dictionary<string, object>
                {
                    { "@DizaynKodu", "IDYuruyenBakiyeliHareketRaporu" },
                    { "@Kullanici", _contextAccessor.HttpContext?.User?.GetUserName() ?? "" }
                };
                // The design code and the current user name are passed to the procedure. With no
                // HttpContext the user name is sent as an empty string.
                var dizaynResult = await _storedProcedureRepository.ExecuteQueryAsync<Dizaynlar>("p_DizaynGetirVarsayilan", prm);
                if (!dizaynResult.IsSuccess)
                    return Response<CustomerTransactionListPreviewResponse>.Fail($"Dizayn bilgileri getirilirken bir hata oluştu: {dizaynResult.ErrorMessage}");
                // Only the first returned design row is used, and any others are ignored.
                var dizayn = dizaynResult.Data?.FirstOrDefault();
                if (dizayn == null)
                    return Response<CustomerTransactionListPreviewResponse>.Fail("Dizayn bulunamadı.");
                // The Dizayn value is C# source for a report class, and CompileAndCreateReport
                // compiles it. A null or blank value fails here, before compiling is attempted.
                var reportCode = dizayn.Dizayn?.ToString() ?? "";
                if (string.IsNullOrWhiteSpace(reportCode))
                    return Response<CustomerTransactionListPreviewResponse>.Fail("Dizayn kodu boş veya null.");

                // 2. Dinamik raporu derle
                using var tempReport = CompileAndCreateReport(reportCode);

                // 3. Cari hareketleri, devir ve alt toplamlar
                var filter = new CustomerListFilter
                {
                    CustomerListOpeningType = Domain.Enum.CustomerListOpeningType.Borclular,
                    CustomerID = request.CustomerIDs,
                    CustomerID2 = request.CustomerIDs,
                    SortColumn = "",
                    isAscDsc = "",
                    Kullanici = _contextAccessor.HttpContext?.User?.GetUserName()
                };
                // Both customer ID filters get the same list. Page 0 with size 100000 fetches at
                // most 100000 rows, so the carry-over and totals cover only the rows fetched.
                var response = await _customerRepository.GetCustomerTransactionOptinalFilterAsync(filter, 0, 100000);
                var hareketler = response.CustomerTransactionDto ?? new List<CariHareketleriV2>();
                // Bakiye is overwritten per row as Borc minus Alacak, with null taken as 0. For
                // example, Borc 150 and Alacak null give 150. It is not a running sum across rows.
                foreach (var h in hareketler)
                    h.Bakiye = (h.Borc ?? 0) - (h.Alacak ?? 0);

                // The carry-over covers rows dated before StartDate1, totalled per currency by
                // Totals, with the sub-total balance renamed to DevirBakiyesi.
                var devirList = Totals(hareketler.Where(x => x.Tarih < request.StartDate1))
                    .Select(x => new { x.DovizCinsi, x.ToplamBorc, x.ToplamAlacak, DevirBakiyesi = x.AltToplamBakiyesi }).ToList();

                var dsyeni = new DataSet("CariHareketListesi");
                // The period table keeps rows from StartDate1 through StartDate2, with both ends
                // inclusive.
                dsyeni.Tables.Add(CustomerTransactionListExtrePreviewRequestHandler.ToDataTable(hareketler.Where(x => !(x.Tarih < request.StartDate1 || x.Tarih > request.StartDate2))));
                // AltToplamlar is computed over every fetched row, including those before
                // StartDate1 and after StartDate2, not only the period rows.
                dsyeni.Tables.Add(CustomerTransactionListExtrePreviewRequestHandler.ToDataTable(Totals(hareketler)));
                dsyeni.Tables.Add(CustomerTransactionListExtrePreviewRequestHandler.ToDataTable(devirList));
                // Tables are renamed by index, so these names depend on the order of the three Add
                // calls above. These are the names the compiled design binds to.
                dsyeni.Tables[0].TableName = "CariHareketleri";
                dsyeni.Tables[1].TableName = "AltToplamlar";
                dsyeni.Tables[2].TableName = "Devir Toplamı";

                // This is a one-row table holding the server's local time at the moment of the
                // call.
                var dtBakiyeTarihi = new DataTable("Bakiye Tarihi");
                dtBakiyeTarihi.Columns.Add("Tarih", typeof(DateTime));
                dtBakiyeTarihi.Rows.Add(DateTime.Now);
                dsyeni.Tables.Add(dtBakiyeTarihi);

                // 4. DataSource ve DataMember ayarla, raporu oluştur ve PDF al
                tempReport.DataSource = dsyeni;
                // The DataMember makes the report's detail rows iterate the CariHareketleri table.
                tempReport.DataMember = "CariHareketleri";
                // The document must be created before ExportToPdf can write its pages.
                tempReport.CreateDocument();
                tempReport.PrintingSystem.ShowPrintStatusDialog = false;
                tempReport.PrintingSystem.ShowMarginsWarning = false;

                using var pdfStream = new MemoryStream();
                // ToArray below copies the whole buffer whatever the stream position is, so no
                // rewind is needed after exporting.
                tempReport.ExportToPdf(pdfStream);

                return Response<CustomerTransactionListPreviewResponse>.SuccessResult(new CustomerTransactionListPreviewResponse
                {
                    PdfBytes = pdfStream.ToArray(),
                    FileName = "CariHareketListesiPreview.pdf"
                });
            }
            catch (Exception ex)
            {
                // Only the first inner exception's message is added, and deeper ones are not.
                var inner = ex.InnerException?.Message ?? "";
                return Response<CustomerTransactionListPreviewResponse>.Fail($"Hata: {ex.Message} | Inner: {inner}");
            }
        }

        // Döviz cinsine göre borç/alacak toplamları (dövize işlenen hareketler döviz tutarlarıyla, diğerleri TL)
        private static List<CariToplamBakiye2> Totals(IEnumerable<CariHareketleriV2> hareketler) => hareketler
            .GroupBy(z => z.DovizHareketineIsle == true ? z.DovizCinsi : "TL")
            .Select(g => new CariToplamBakiye2
            {
                DovizCinsi = g.Key,
                ToplamBorc = g.Sum(i => (i.DovizHareketineIsle == true ? i.DovizBorc : i.Borc) ?? 0),
                ToplamAlacak = g.Sum(i => (i.DovizHareketineIsle == true ? i.DovizAlacak : i.Alacak) ?? 0),
                AltToplamBakiyesi = g.Sum(i => (i.DovizHareketineIsle == true ? i.DovizBorc : i.Borc) ?? 0) - g.Sum(i => (i.DovizHareketineIsle == true ? i.DovizAlacak : i.Alacak) ?? 0)
            })
            .Where(x => x.DovizCinsi != null)
            .ToList();

        /// <summary>
        /// Rewrites older DevExpress references in the source, compiles it with Roslyn against the
        /// platform assemblies plus every loaded non-dynamic assembly, and loads the result into a
        /// CollectibleAssemblyLoadContext. It then creates the first concrete XtraReport subclass,
        /// and the caller owns the returned instance and its disposal.
        /// </summary>
        private static XtraReport CompileAndCreateReport(string code)
        {
            // Eski DevExpress API referanslarını yeni API'lere çevir
            code = code.Replace("System.Drawing.Printing.PaperKind", "DevExpress.Drawing.Printing.DXPaperKind");
            // The lookbehind skips names already rewritten by the Replace above. For example,
            // "PaperKind.A4" becomes DevExpress.Drawing.Printing.DXPaperKind.A4, while the text
            // "DXPaperKind.A4" is left unchanged.
            code = Regex.Replace(code, @"(?<!DX)PaperKind\.(\w+)", "DevExpress.Drawing.Printing.DXPaperKind.$1");
            // The whole statement is swapped for a line comment, so it is dropped without breaking
            // the surrounding syntax.
            code = Regex.Replace(code, @"this\.ScriptsSource\s*=\s*resources\.GetString\([^)]+\);", "// ScriptsSource removed");
            code = Regex.Replace(code, @"this\.Scripts\.OnDataSourceDemanded\s*=\s*""[^""]*"";", "// OnDataSourceDemanded removed");

            // Platform ve yüklenmiş assembly referansları
            var paths = ((string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")!).Split(Path.PathSeparator)
                .Concat(AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic).Select(a => a.Location))
                .Where(p => !string.IsNullOrEmpty(p) && File.Exists(p))
                .Distinct(StringComparer.OrdinalIgnoreCase);
            // A Guid in the assembly name gives each compile a distinct name.
            var compilation = CSharpCompilation.Create(
                $"DynamicReport_{Guid.NewGuid():N}",
                new[] { CSharpSyntaxTree.ParseText(code) },
                paths.Select(p => (MetadataReference)MetadataReference.CreateFromFile(p)),
                new CSharpCompilationOptions(OutputKind.DynamicallyLinkedLibrary, optimizationLevel: OptimizationLevel.Release));

            using var assemblyStream = new MemoryStream();
            // On failure only error-severity diagnostics are listed, one per line as "Id:
            // message". Handle then turns the exception into a Fail result.
            var result = compilation.Emit(assemblyStream);
            if (!result.Success)
                throw new Exception("Rapor derleme hatası:\n" + string.Join("\n", result.Diagnostics
                    .Where(d => d.Severity == DiagnosticSeverity.Error).Select(d => $"{d.Id}: {d.GetMessage()}")));

            // Emit leaves the stream at its end, so it must be rewound before loading or no bytes
            // would be read.
            assemblyStream.Seek(0, SeekOrigin.Begin);
            Assembly loadedAssembly = new CollectibleAssemblyLoadContext().LoadFromStream(assemblyStream);
            // If the source defines several concrete XtraReport types, the order returned by
            // GetTypes decides which one is used.
            var reportType = loadedAssembly.GetTypes().FirstOrDefault(t => typeof(XtraReport).IsAssignableFrom(t) && !t.IsAbstract)
                ?? throw new Exception("XtraReport türevi sınıf bulunamadı.");
            // Activator requires a public parameterless constructor on the report type, and a type
            // without one throws.
            return (XtraReport)Activator.CreateInstance(reportType)!;
        }
    }
}
