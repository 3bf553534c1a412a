/*
 * Stand-in for the maker's licence client (Flap.LicenseExpiration.Core, not served): the request,
 * token and reply shapes that LicenseGate uses, written from its calls.
 */
namespace Flap.LicenseExpiration.Core.Models;

public class LicenseStatusRequest
{
    public string? LicenseCode { get; set; }
    public string? ComputerName { get; set; }
    public string? ProcessId { get; set; }
    public string? StaticIp { get; set; }
}

public class TokenRequest
{
    public string? Username { get; set; }
    public string? Password { get; set; }
}

public class LicenseStatusResponse
{
    public bool IsSuccess { get; set; }
    public string? Message { get; set; }
    public string? MessageDetail { get; set; }
    public LicenseStatusData? Data { get; set; }
}

public class LicenseStatusData
{
    public bool? IsActive { get; set; }
    public bool? IsLocked { get; set; }
    public bool? IsExpired { get; set; }
    public DateTime? ExpireDate { get; set; }
    public string? Message { get; set; }
}
