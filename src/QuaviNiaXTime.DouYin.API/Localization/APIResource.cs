/*
 * Declares an empty marker class with no members.
 */
namespace QuaviNia.XTime.DouYin.API.Localization;

public class APIResource;
