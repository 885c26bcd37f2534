// Stand-in for SKIT.FlurlHttpClient.ByteDance.MicroApp and the DouYin servers: a session from a login code, with no network.
using System.Security.Cryptography;
using System.Text;
using SKIT.FlurlHttpClient.ByteDance.MicroApp.Models;

namespace SKIT.FlurlHttpClient.ByteDance.MicroApp
{
    public class ByteDanceMicroAppClientOptions
    {
        public string AppId { get; set; }
    }

    public class ByteDanceMicroAppClient(ByteDanceMicroAppClientOptions options)
    {
        /// <summary>
        /// Any nonempty code succeeds here; OpenId is hex SHA-256 of AppId plus code, not a server
        /// lookup.
        /// </summary>
        public Task<AppsJsCode2SessionV2Response> ExecuteAppsJsCode2SessionV2Async(string code) =>
            Task.FromResult(string.IsNullOrEmpty(code)
                ? new AppsJsCode2SessionV2Response { ErrorCode = 40014, ErrorMessage = "invalid code" }
                : new AppsJsCode2SessionV2Response { OpenId = Convert.ToHexString(SHA256.HashData(Encoding.UTF8.GetBytes(options.AppId + code))) });
    }
}

namespace SKIT.FlurlHttpClient.ByteDance.MicroApp.Models
{
    public class AppsJsCode2SessionV2Response
    {
        public int ErrorCode { get; set; }

        public string ErrorMessage { get; set; }

        public string OpenId { get; set; }
    }
}
