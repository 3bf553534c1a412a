/*
 * Carries the inventory calculation method for the balances request. It defaults to SonAlis, and
 * the handler also falls back to SonAlis when the value is blank.
 */
using MediatR;
using Swashbuckle.AspNetCore.Annotations;
using ZensaRo.Application.Models;
namespace ZensaRo.Application.Features.Dashboard.Balances
{
    public class DashboardBalancesRequest : IRequest<Response<DashboardBalancesResponse>>
    {
        [SwaggerSchema("Hesaplama Tipi (Alis1, Satis1, Ortalama, AO, SonAlis, EnUcuz, EnPahali, FIFO)")]
        public string CalculationType { get; set; } = "SonAlis";
    }
}
