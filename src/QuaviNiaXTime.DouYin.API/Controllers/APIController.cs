/*
 * Base for the API's controllers, giving them APIResource for localized text.
 */
using QuaviNia.XTime.DouYin.API.Localization;
using Volo.Abp.AspNetCore.Mvc;

namespace QuaviNia.XTime.DouYin.API;

public abstract class APIController : AbpControllerBase
{
    protected APIController()
    {
        LocalizationResource = typeof(APIResource);
    }
}
