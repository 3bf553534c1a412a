/*
 * Identifies one check by table id and check number for CheckDetailsRequestHandler.
 */
using ZensaRo.Application.Models;
using MediatR;

namespace ZensaRo.Application.Features.RestaurantReport.CheckDetails;

public class CheckDetailsRequest : IRequest<Response<CheckDetailsResponse>>
{
    public int MasaID { get; set; }
    public string AdisyonNo { get; set; } = string.Empty;
}
