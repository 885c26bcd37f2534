/*
 * Routes public pay calls under api/douyin-api/public/pay, with the pay service supplied by
 * dependency injection.
 */
using Microsoft.AspNetCore.Mvc;
using Volo.Abp;

namespace QuaviNia.XTime.DouYin.API.Pay;

[RemoteService(IsEnabled = true, Name = "API")]
[Area("aPI")]
[Route($"api/douyin-api/public/pay")]
public class PayPublicController : APIController
{
    private IPayPublicAppService _payPublicAppService;

    public PayPublicController(
        IPayPublicAppService payPublicAppService
        )
    {
        _payPublicAppService = payPublicAppService;
    }
}
