/*
 * MediatR request naming a company by its code, answered with a ProvisionDatabaseResponse.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.Company.ProvisionDatabase;

public record ProvisionDatabaseRequest(string CompanyCode) : IRequest<Response<ProvisionDatabaseResponse>>;
