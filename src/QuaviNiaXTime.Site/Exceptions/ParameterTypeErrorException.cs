/*
 * Exception whose message names the parameter with a type error.
 */
namespace QuaviNia.XTime.Site.Exceptions;

public class ParameterTypeErrorException(string parameterName) : Exception($"Parameter type error: {parameterName}");
