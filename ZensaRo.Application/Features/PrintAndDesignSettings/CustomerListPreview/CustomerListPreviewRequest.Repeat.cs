using ZensaRo.Application.Models;
using MediatR;
using System.Collections.Generic;

namespace ZensaRo.Application.Features.PrintAndDesignSettings.CustomerListPreview
{
    /// <summary>
    /// Cari Listesi raporu için önizleme isteği.
    /// Dizayn ve SP parametreleri server tarafında, login olmuş kullanıcının
    /// veritabanından okunacaktır (yazdırma şablonlarındaki ile aynı mantık).
    /// </summary>
    public class CustomerListPreviewRequest : IRequest<Response<CustomerListPreviewResponse>>
    {
        public List<int> CustomerIDs { get; set; }
    }
}
