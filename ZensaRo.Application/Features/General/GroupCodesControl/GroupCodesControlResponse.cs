/*
 * Carries the usage count returned by the group code check.
 */
using ZensaRo.Application.Models.General.Dtos;

namespace ZensaRo.Application.Features.General.GroupCodesControl;

public class GroupCodesControlResponse
{
    public int Count { get; set; }
}
