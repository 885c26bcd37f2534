/*
 * Builds the web host: registers the APIHostModule module tree, lets the OpenIddict server accept
 * the DouYinMiniProgramGrantType custom grant, then maps controllers.
 */
using QuaviNia.XTime.DouYin.API;
using Volo.Abp.Modularity;
using Volo.Abp.OpenIddict;

var builder = WebApplication.CreateBuilder(args);
AbpModule.AddApplication<APIHostModule>(builder.Services);
builder.Services.AddOpenIddict().AddServer(o => o.AllowCustomFlow("DouYinMiniProgramGrantType"));
var app = builder.Build();
app.MapControllers();
app.Run();

[DependsOn(typeof(APIHttpApiModule), typeof(AbpOpenIddictAspNetCoreModule))]
public class APIHostModule : AbpModule;
