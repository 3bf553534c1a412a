/*
 * Exposes company and branch administration as HTTP endpoints, each of which turns its input into
 * a MediatR request and hands it to the injected ISender, which dispatches it to the handler
 * registered for that request type. Lookups and deletions build the request from query values,
 * while the create, update and provisioning actions receive the request object itself from the
 * JSON body. Every action awaits the handler and wraps whatever it returns in Ok, so the actions
 * themselves pick no error status. The class-level AdminOnly policy guards every action.
 */
using ZensaRo.Api.Controllers;
using ZensaRo.Application.Features.Company.CreateCompany;
using ZensaRo.Application.Features.Company.DeleteCompany;
using ZensaRo.Application.Features.Company.GetCompany;
using ZensaRo.Application.Features.Company.GetCompanyList;
using ZensaRo.Application.Features.Company.ProvisionDatabase;
using ZensaRo.Application.Features.Company.UpdateCompany;
using ZensaRo.Application.Features.Company.Branch.CreateBranch;
using ZensaRo.Application.Features.Company.Branch.DeleteBranch;
using ZensaRo.Application.Features.Company.Branch.GetBranchList;
using ZensaRo.Application.Features.Company.Branch.UpdateBranch;
using MediatR;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Swashbuckle.AspNetCore.Annotations;

namespace ZensaRo.Api.Controllers;

/// <summary>
/// Şirket tanımlama (yalnızca admin). Şirket ve şube işlemleri ile veritabanı sağlama.
/// </summary>
[ApiController]
[Authorize(Policy = "AdminOnly")]
[Route("api/[controller]/[action]")]
[Produces("application/json")]
[SwaggerTag("Şirket tanımlama (yalnızca admin). Şirket ve şube işlemleri ile veritabanı sağlama.")]
public class CompanyController : BaseController
{
    /// <summary>
    /// This is the only state the controller holds. Dependency injection sets it once, and every
    /// action of the request reuses it.
    /// </summary>
    private readonly ISender _sender;

    public CompanyController(ISender sender)
    {
        _sender = sender;
    }

    /// <summary>Şirketleri getirir</summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Şirketleri Getir", Description = "Tüm şirketleri listeler.")]
    public async Task<IActionResult> GetCompanyList()
    {
        // The list request carries no parameters, so the handler alone decides what the list
        // contains.
        var result = await _sender.Send(new GetCompanyListRequest());
        return Ok(result);
    }

    /// <summary>Şirket detayını getirir</summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Şirket Detayını Getir", Description = "Verilen ID'ye göre şirket detayını getirir.")]
    public async Task<IActionResult> GetCompany([FromQuery] int id)
    {
        // If a request has no id, model binding yields 0, because a non-nullable int is not
        // implicitly required. That 0 is passed on to the handler unchanged.
        var result = await _sender.Send(new GetCompanyRequest(id));
        return Ok(result);
    }

    /// <summary>Şirket oluşturur ve veritabanını provizyon eder</summary>
    [HttpPost]
    [SwaggerOperation(Summary = "Şirket Ekle", Description = "Yeni şirket ekler ve şirkete özel veritabanını oluşturup hazırlar.")]
    public async Task<IActionResult> CreateCompany(CreateCompanyRequest request)
    {
        // [ApiController] binds this complex parameter from the JSON body. If model validation
        // fails, it answers 400 before this line runs.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>Şirket günceller</summary>
    [HttpPut]
    [SwaggerOperation(Summary = "Şirket Güncelle", Description = "Mevcut şirketi günceller.")]
    public async Task<IActionResult> UpdateCompany(UpdateCompanyRequest request)
    {
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>Şirket siler (soft delete). Veritabanı silinmez.</summary>
    [HttpDelete]
    [SwaggerOperation(Summary = "Şirket Sil", Description = "Şirket kaydını siler (veritabanı silinmez).")]
    public async Task<IActionResult> DeleteCompany([FromQuery] int id)
    {
        var result = await _sender.Send(new DeleteCompanyRequest(id));
        return Ok(result);
    }

    /// <summary>Mevcut şirket için veritabanı sağlamayı yeniden çalıştırır</summary>
    [HttpPost]
    [SwaggerOperation(Summary = "Veritabanını Hazırla", Description = "Mevcut şirket için veritabanı sağlamayı yeniden çalıştırır (idempotent).")]
    public async Task<IActionResult> ProvisionDatabase(ProvisionDatabaseRequest request)
    {
        // This action adds no guard against repeated calls, so whether re-running it is repeatable
        // depends on the handler.
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>Şirkete ait şubeleri getirir</summary>
    [HttpGet]
    [SwaggerOperation(Summary = "Şubeleri Getir", Description = "Şirketin şubelerini listeler.")]
    public async Task<IActionResult> GetBranchList([FromQuery] string companyCode)
    {
        // Branches are addressed by company code rather than by the numeric id the company actions
        // use, e.g. GET api/Company/GetBranchList?companyCode=X.
        var result = await _sender.Send(new GetBranchListRequest(companyCode));
        return Ok(result);
    }

    /// <summary>Şirkete yeni şube ekler</summary>
    [HttpPost]
    [SwaggerOperation(Summary = "Şube Ekle", Description = "Şirkete yeni şube ekler.")]
    public async Task<IActionResult> CreateBranch(CreateBranchRequest request)
    {
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>Mevcut şubeyi günceller</summary>
    [HttpPut]
    [SwaggerOperation(Summary = "Şube Güncelle", Description = "Mevcut şubeyi günceller.")]
    public async Task<IActionResult> UpdateBranch(UpdateBranchRequest request)
    {
        var result = await _sender.Send(request);
        return Ok(result);
    }

    /// <summary>Şubeyi siler</summary>
    [HttpDelete]
    [SwaggerOperation(Summary = "Şube Sil", Description = "Şubeyi siler.")]
    public async Task<IActionResult> DeleteBranch([FromQuery] string companyCode, [FromQuery] int subelerId)
    {
        // Both query values go into one request, so ?companyCode=A&subelerId=5 becomes
        // DeleteBranchRequest("A", 5). The company code is always sent alongside the branch id.
        var result = await _sender.Send(new DeleteBranchRequest(companyCode, subelerId));
        return Ok(result);
    }
}
