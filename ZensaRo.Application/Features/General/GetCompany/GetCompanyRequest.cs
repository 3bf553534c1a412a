/*
 * Carries no parameters. Sending it asks the handler for the company list without any filter from
 * the caller.
 */
using ZensaRo.Application.Models.General.Dtos;
using Swashbuckle.AspNetCore.Annotations;
using System.ComponentModel.DataAnnotations;

namespace ZensaRo.Application.Features.General.GetCompany;

public class GetCompanyRequest : IRequest<Response<GetCompanyResponse>>
{
}
