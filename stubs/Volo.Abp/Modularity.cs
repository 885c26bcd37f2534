// Stand-in for ABP's module system, with its conventional registration.
using System.Reflection;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Modularity;

public class DependsOnAttribute(params Type[] types) : Attribute
{
    public Type[] Types => types;
}

public record ServiceConfigurationContext(IServiceCollection Services);

public abstract class AbpModule
{
    private IServiceCollection _services;

    public virtual void PreConfigureServices(ServiceConfigurationContext context) { }

    public virtual void ConfigureServices(ServiceConfigurationContext context) { }

    protected void PreConfigure<T>(Action<T> action) => _services.AddSingleton(action);

    protected void Configure<T>(Action<T> action) where T : class => _services.Configure(action);

    public static void AddApplication<TModule>(IServiceCollection services)
    {
        var modules = new List<AbpModule>();
        void Add(Type type)
        {
            if (modules.Any(m => m.GetType() == type)) return;
            foreach (var dependsOn in type.GetCustomAttributes<DependsOnAttribute>()) Array.ForEach(dependsOn.Types, Add);
            var module = (AbpModule)Activator.CreateInstance(type);
            module._services = services;
            modules.Add(module);
        }
        Add(typeof(TModule));
        var context = new ServiceConfigurationContext(services);
        modules.ForEach(m => m.PreConfigureServices(context));
        // Every interface of a class is exposed here; ABP by default exposes only the class and
        // interfaces named after it, such as IUsersPublicAppService.
        foreach (var type in modules.Select(m => m.GetType().Assembly).Distinct().SelectMany(a => a.GetTypes()))
            if (!type.IsAbstract && type.IsAssignableTo(typeof(ITransientDependency)))
                foreach (var service in type.GetInterfaces().Append(type)) services.AddTransient(service, type);
        modules.ForEach(m => m.ConfigureServices(context));
    }
}
