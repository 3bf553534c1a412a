/*
 * Holds the licence permissions from the auth service as one Data object.
 */
using ZensaRo.Application.Models.Authority.Dtos;

namespace ZensaRo.Application.Features.Authority.GetModuleLicence;

public class GetModuleLicenceResponse
{
    public LicensePermission Data { get; set; }
}
