/*
 * Declares an empty ABP module with no dependencies or configuration.
 */
using Volo.Abp.Modularity;

namespace QuaviNia.XTime.DouYin.API;

public class APIApplicationContractsModule : AbpModule;
