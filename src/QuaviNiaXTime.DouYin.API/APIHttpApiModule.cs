/*
 * Registers the DouYin API module's controllers with MVC and ties its localization to the shared
 * UI texts, after the contracts and ASP.NET Core MVC modules load.
 */
using Localization.Resources.AbpUi;
using QuaviNia.XTime.DouYin.API.Localization;
using Microsoft.Extensions.DependencyInjection;
using Volo.Abp.AspNetCore.Mvc;
using Volo.Abp.Localization;
using Volo.Abp.Modularity;

namespace QuaviNia.XTime.DouYin.API;

[DependsOn(
    typeof(APIApplicationContractsModule),
    typeof(AbpAspNetCoreMvcModule))]
public class APIHttpApiModule : AbpModule
{
    public override void PreConfigureServices(ServiceConfigurationContext context)
    {
        PreConfigure<IMvcBuilder>(mvcBuilder =>
        {
            // Adding the assembly as an application part lets MVC find the controllers declared
            // here.
            mvcBuilder.AddApplicationPartIfNotExists(typeof(APIHttpApiModule).Assembly);
        });
    }

    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        Configure<AbpLocalizationOptions>(options =>
        {
            // Base types let keys missing from APIResource resolve from AbpUiResource.
            options.Resources
                .Get<APIResource>()
                .AddBaseTypes(
                    typeof(AbpUiResource)
                );
        });
    }
}
