/*
 * Builds a PDF preview from report source code stored in the database. It fetches design rows for
 * the trimmed design code and the current user name, picks the default row and takes its source
 * text. It patches older DevExpress API usages in that text, compiles it with Roslyn against every
 * platform and loaded assembly, and loads the result into a fresh collectible load context. It
 * then creates the first concrete XtraReport subclass, exports it to an in-memory PDF and unloads
 * the context. Failures at any step come back as a Fail response.
 */
using ZensaRo.Application.Models;
using ZensaRo.Application.Models.PrintAndDesignSettings.Entity;
using ZensaRo.Application.Services;
using ZensaRo.Domain.Interfaces;

using MediatR;

using Microsoft.AspNetCore.Http;
using Microsoft.CodeAnalysis;
using Microsoft.CodeAnalysis.CSharp;

using System.Reflection;
using System.Runtime.Loader;
using System.Text.RegularExpressions;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.DynamicDesignPdfPreview
{
    public class DynamicDesignPdfPreviewRequestHandler : IRequestHandler<DynamicDesignPdfPreviewRequest, Response<DynamicDesignPdfPreviewResponse>>
    {
        private readonly IStoredProcedureRepository _storedProcedureRepository;
        private readonly IHttpContextAccessor _contextAccessor;

        public DynamicDesignPdfPreviewRequestHandler(IStoredProcedureRepository storedProcedureRepository, IHttpContextAccessor contextAccessor)
        {
            _storedProcedureRepository = storedProcedureRepository;
            _contextAccessor = contextAccessor;
        }

        public async Task<Response<DynamicDesignPdfPreviewResponse>> Handle(DynamicDesignPdfPreviewRequest request, CancellationToken cancellationToken)
        {
            try
            {
                // Falls back to an empty string when there is no HTTP context or user, and that
                // value is still sent as @Kullanici.
                string userName = _contextAccessor.HttpContext?.User?.GetUserName() ?? "";

                // Blank codes are rejected before any database call; the code is trimmed both for
                // the query and for the file name.
                if (string.IsNullOrWhiteSpace(request.DizaynKodu))
                {
                    return Response<DynamicDesignPdfPreviewResponse>.Fail("DizaynKodu boş olamaz.");
                }

                // 1. Designı getir
                var parameters = new Dictionary<string, object>
                {
                    { "@DizaynKodu", request.DizaynKodu.Trim() },
                    { "@Kullanici", userName }
                };
                var designResult = await _storedProcedureRepository.ExecuteQueryAsync<Dizaynlar>("p_DizaynGetirVarsayilan", parameters);
                if (!designResult.IsSuccess)
                {
                    return Response<DynamicDesignPdfPreviewResponse>.Fail("Dizayn bilgileri getirilirken hata: " + designResult.ErrorMessage);
                }

                // Several rows can come back; the selection service picks one and returns null
                // when none qualifies.
                var design = DesignSelectionService.GetDefaultDesign(designResult.Data);
                if (design == null)
                {
                    return Response<DynamicDesignPdfPreviewResponse>.Fail("Dizayn bulunamadı.");
                }

                // The Dizayn column holds the C# source of the report class.
                string designCode = design.Dizayn?.ToString() ?? "";

                if (string.IsNullOrWhiteSpace(designCode))
                {
                    return Response<DynamicDesignPdfPreviewResponse>.Fail("Dizayn içeriği boş.");
                }

                // 2. XtraReport oluştur
                var report = CompileAndCreateReport(designCode);

                // 3. PDF'e export et
                report.CreateDocument();
                // Disables the printing system's status dialog and margins warning before export.
                report.PrintingSystem.ShowPrintStatusDialog = false;
                report.PrintingSystem.ShowMarginsWarning = false;
                using var pdfStream = new MemoryStream();
                report.ExportToPdf(pdfStream);
                // Unload only starts unloading; the generated assembly is collected once the
                // report instance and its type are no longer referenced.
                AssemblyLoadContext.GetLoadContext(report.GetType().Assembly)?.Unload();

                pdfStream.Position = 0;
                // For example, " INV01 " yields "INV01.pdf".
                string fileName = request.DizaynKodu.Trim() + ".pdf";

                return Response<DynamicDesignPdfPreviewResponse>.SuccessResult(new DynamicDesignPdfPreviewResponse
                {
                    PdfBytes = pdfStream.ToArray(),
                    FileName = fileName
                });
            }
            catch (Exception ex)
            {
                // The inner message is appended because reflection wraps exceptions, for example a
                // report constructor failure arrives inside a TargetInvocationException.
                string innerMessage = ex.InnerException?.Message ?? "";
                return Response<DynamicDesignPdfPreviewResponse>.Fail($"Hata: {ex.Message} | Inner: {innerMessage}");
            }
        }

        /// <summary>
        /// Compiles the source to an in-memory DLL, loads it into a new collectible context and
        /// returns an instance of its report class; the caller owns unloading that context.
        /// </summary>
        private static DevExpress.XtraReports.UI.XtraReport CompileAndCreateReport(string code)
        {
            // Roslyn ile derle
            // Legacy PaperKind referanslarını DevExpress.Drawing.Printing.DXPaperKind olarak düzelt
            code = FixLegacyDevExpressCode(code);

            var references = GetMetadataReferences();
            var syntaxTree = CSharpSyntaxTree.ParseText(code);
            // A Guid in "N" format gives every compilation its own assembly name, so repeated
            // previews never share an identity.
            var compilation = CSharpCompilation.Create(
                $"DynamicReport_{Guid.NewGuid():N}",
                new[] { syntaxTree },
                references,
                new CSharpCompilationOptions(
                    OutputKind.DynamicallyLinkedLibrary,
                    optimizationLevel: OptimizationLevel.Release));

            using var assemblyStream = new MemoryStream();
            // Only IL is emitted, with no debug symbols.
            var emitResult = compilation.Emit(assemblyStream);

            if (!emitResult.Success)
            {
                // Warnings are dropped; each error is listed as "ID: message".
                var errors = emitResult.Diagnostics
                    .Where(diagnostic => diagnostic.Severity == DiagnosticSeverity.Error)
                    .Select(diagnostic => $"{diagnostic.Id}: {diagnostic.GetMessage()}")
                    .ToList();
                throw new Exception($"Rapor derleme hatası:\n{string.Join("\n", errors)}");
            }

            // Emit leaves the stream at its end, and LoadFromStream reads from the current
            // position.
            assemblyStream.Seek(0, SeekOrigin.Begin);

            var loadContext = new CollectibleAssemblyLoadContext();
            var assembly = loadContext.LoadFromStream(assemblyStream);

            // If the source declares several concrete report classes, the one chosen depends on
            // the order GetTypes returns.
            var reportType = assembly.GetTypes()
                .FirstOrDefault(type => typeof(DevExpress.XtraReports.UI.XtraReport).IsAssignableFrom(type) && !type.IsAbstract);

            if (reportType == null)
            {
                // Nothing else references this context, so it is unloaded before throwing.
                loadContext.Unload();
                throw new Exception("XtraReport türevi sınıf bulunamadı.");
            }

            // Requires a public parameterless constructor; otherwise Activator throws.
            return (DevExpress.XtraReports.UI.XtraReport)Activator.CreateInstance(reportType)!;
        }

        /// <summary>
        /// Legacy DevExpress kodlarını yeni çalışan kurallara göre düzelt.
        /// PaperKind -> DevExpress.Drawing.Printing.DXPaperKind
        /// OnDataSourceDemanded kaldırma vb.
        /// </summary>
        private static string FixLegacyDevExpressCode(string code)
        {
            // Null or empty code is returned unchanged.
            if (string.IsNullOrEmpty(code)) return code;

            // PaperKind artık yok, DevExpress.Drawing.Printing.DXPaperKind'e yönlendir
            code = code.Replace("System.Drawing.Printing.PaperKind", "DevExpress.Drawing.Printing.DXPaperKind");

            // The lookbehind skips names already prefixed with DX, so the qualified names written
            // by the previous Replace are not rewritten again; "PaperKind.A4" becomes
            // "DevExpress.Drawing.Printing.DXPaperKind.A4".
            code = Regex.Replace(code, @"(?<!DX)PaperKind\.(\w+)", "DevExpress.Drawing.Printing.DXPaperKind.$1");

            // ScriptsSource (assembly path) artık desteklenmiyor, kaldır
            code = Regex.Replace(code,
                @"this\.ScriptsSource\s*=\s*resources\.GetString\([^)]+\);",
                "// ScriptsSource removed");

            // OnDataSourceDemanded artık Scripts içinde ScriptMethod olmalı,
            // Dynamic code string olduğu için Scripts kısmını basitçe kaldırabiliyoruz
            code = Regex.Replace(code,
                @"this\.Scripts\.OnDataSourceDemanded\s*=\s*""[^""]*"";",
                "// OnDataSourceDemanded removed");

            // The removed statements are replaced by comment lines; the OnDataSourceDemanded
            // pattern matches only a string literal with no embedded quotes.
            return code;
        }

        /// <summary>
        /// Gathers compile references from the runtime's platform assembly list and from every
        /// file-backed assembly loaded in the process.
        /// </summary>
        private static List<MetadataReference> GetMetadataReferences()
        {
            var references = new List<MetadataReference>();
            // Paths are compared case-insensitively, so the same file reached through both sources
            // is added once.
            var addedPaths = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

            // TRUSTED_PLATFORM_ASSEMBLIES üzerinden platform assembly'lerini al
            // Bu, .NET runtime'ın tüm referans assembly'lerini içerir (System.Runtime.dll vb.)
            string platformAssemblies = (string)AppContext.GetData("TRUSTED_PLATFORM_ASSEMBLIES")!;
            // The list is separated by Path.PathSeparator; if the value were null, Split would
            // throw and Handle's catch would turn that into a failure.
            foreach (var path in platformAssemblies.Split(Path.PathSeparator))
            {
                // Entries that cannot be read as metadata are skipped silently, so one bad file
                // does not stop the compilation.
                try
                {
                    if (!string.IsNullOrEmpty(path) && File.Exists(path) && addedPaths.Add(path))
                    {
                        references.Add(MetadataReference.CreateFromFile(path));
                    }
                }
                catch
                {
                    // Bozuk dosya, atlanıyor
                }
            }

            // Uygulama assembly'lerini de ekle (DevExpress, Newtonsoft.Json vb.)
            foreach (var loadedAssembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                // Dynamic assemblies have no file, and their Location throws.
                if (loadedAssembly.IsDynamic) continue;
                try
                {
                    // Assemblies loaded from streams, such as earlier compiled reports, have an
                    // empty Location and are excluded here.
                    if (!string.IsNullOrEmpty(loadedAssembly.Location) && File.Exists(loadedAssembly.Location) && addedPaths.Add(loadedAssembly.Location))
                    {
                        references.Add(MetadataReference.CreateFromFile(loadedAssembly.Location));
                    }
                }
                catch
                {
                    // Bozuk dosya, atlanıyor
                }
            }

            return references;
        }

        /// <summary>
        /// Load returns null, so every dependency resolves from the default context. DevExpress
        /// types are then the same ones the host uses, which lets the typeof check and the cast to
        /// XtraReport succeed.
        /// </summary>
        private sealed class CollectibleAssemblyLoadContext : AssemblyLoadContext
        {
            /// <summary>
            /// Collectible mode is what allows Unload to release the compiled assembly.
            /// </summary>
            public CollectibleAssemblyLoadContext() : base(isCollectible: true) { }

            protected override Assembly? Load(AssemblyName assemblyName)
            {
                // Default context'e delege et
                return null;
            }
        }
    }
}
