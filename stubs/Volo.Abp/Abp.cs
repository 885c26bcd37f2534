// Stand-in for ABP's small types: remote services, DI and localization.
namespace Volo.Abp
{
    public class RemoteServiceAttribute : Attribute
    {
        public bool IsEnabled { get; set; }

        public string Name { get; set; }
    }
}

namespace Volo.Abp.DependencyInjection
{
    public interface ITransientDependency;
}

namespace Volo.Abp.Localization
{
    public class AbpLocalizationOptions
    {
        public LocalizationResourceDictionary Resources { get; } = new();
    }

    public class LocalizationResourceDictionary : Dictionary<Type, LocalizationResource>
    {
        /// <summary>
        /// A type never added gets a new empty resource here; ABP instead throws for an unknown
        /// resource.
        /// </summary>
        public LocalizationResource Get<T>() => TryGetValue(typeof(T), out var resource) ? resource : this[typeof(T)] = new();
    }

    public class LocalizationResource
    {
        public List<Type> BaseResourceTypes { get; } = [];

        public LocalizationResource AddBaseTypes(params Type[] types) { BaseResourceTypes.AddRange(types); return this; }
    }
}

namespace Localization.Resources.AbpUi
{
    public class AbpUiResource;
}
