/*
 * Declares an empty interface with no members.
 */
namespace QuaviNia.XTime.DouYin.API.Pay;

public interface IPayPublicAppService;
