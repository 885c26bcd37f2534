// Stand-in for ABP's ASP.NET Core MVC module and controller base.
using System.Reflection;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.ApplicationParts;
using Volo.Abp.Modularity;

namespace Volo.Abp.AspNetCore.Mvc;

public class AbpAspNetCoreMvcModule : AbpModule
{
    public override void ConfigureServices(ServiceConfigurationContext context)
    {
        var builder = context.Services.AddControllers();
        foreach (var d in context.Services.Where(s => s.ServiceType == typeof(Action<IMvcBuilder>)))
            ((Action<IMvcBuilder>)d.ImplementationInstance)(builder);
    }
}

public abstract class AbpControllerBase : ControllerBase
{
    /// <summary>
    /// Here a plain IServiceProvider for the request; ABP's is an IAbpLazyServiceProvider resolving
    /// services lazily.
    /// </summary>
    public IServiceProvider LazyServiceProvider => HttpContext.RequestServices;

    protected Type LocalizationResource { get; set; }
}

public static class AbpMvcBuilderExtensions
{
    public static void AddApplicationPartIfNotExists(this IMvcBuilder builder, Assembly assembly)
    {
        if (!builder.PartManager.ApplicationParts.Any(p => p is AssemblyPart a && a.Assembly == assembly)) builder.AddApplicationPart(assembly);
    }
}
