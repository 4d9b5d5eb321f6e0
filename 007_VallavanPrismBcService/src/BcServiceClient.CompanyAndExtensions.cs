/*
 * Fetches company and extension data from an OData-style HTTP service, bridging F# async calls
 * into Tasks. getCompanyId asks for a single company and passes the response to
 * InterpretStringResponse, while getCompany takes the id from the first element of a deserialized
 * result. getExtensionList turns HTTP, timeout and connection failures into exceptions before
 * parsing a successful body, and parseExtensionList keeps only the ids of installed extensions.
 * ExtensionInstaller holds the context, service info, file provider, client and extension for an
 * F# function from unit to async unit.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading.Tasks;
using Microsoft.FSharp.Control;
using Microsoft.FSharp.Core;

namespace Vallavan.Prism.BcService
{
    public static partial class BcServiceClient
    {
        private static async Task<string> getCompanyId(Context context, HttpClient client, string companiesUrl)
        {
            // $top=1 limits the reply to one company, and $select trims each entry to id and name.
            var str = $"{companiesUrl}?$select=id,name&$top=1";
            try
            {
                // The two nulls leave task creation options and the cancellation token at their
                // defaults.
                var response = await FSharpAsync.StartAsTask(context.GetStringAsync(client, new Uri(str)), null, null);
                return await FSharpAsync.StartAsTask(new InterpretStringResponse(context).Invoke(response), null, null);
            }
            catch (Exception ex)
            {
                context.logger.Error(ex, "{descriptor} Unable to get company ID", descriptor);
                // Rethrows the original exception after logging, keeping its stack trace.
                throw;
            }
        }

        private static string getCompany(string str)
        {
            var companyData = JsonSerializer.Deserialize<Serialization.ODataResult>(str);
            var companyList = companyData.jsonElement;
            // An empty list throws; when there are several companies, only the first one's id is
            // returned.
            if (companyList.GetArrayLength() < 1)
                throw new Exception("No companies found");
            var el = companyList[0];
            var id = el.GetProperty("id");
            var value = id.GetString();
            return value;
        }

        public static async Task<List<ALExtension>> getExtensionList(Context context, HttpClient client, Uri extensionsUrl)
        {
            context.logger.Debug("{descriptor} Retrieving extension list", descriptor);
            var res = await FSharpAsync.StartAsTask(context.GetStringAsync(client, extensionsUrl), null, null);
            switch (res)
            {
                case StringResponse.HttpFailure httpFailure:
                    var str = string.Concat("Could no retrieve extension list", ":", httpFailure.Item.ReasonPhrase);
                    throw new Exception(str);
                case StringResponse.TimeoutFailure timeoutFailure:
                    throw new Exception("Could no retrieve extension list", timeoutFailure.Item);
                case StringResponse.ConnectionFailure connectionFailure:
                    throw new Exception("Could no retrieve extension list", connectionFailure.Item);
            }

            // This cast assumes the response is a Success; any other case would fail here.
            var response = ((StringResponse.Success)res).Item;
            try
            {
                return await ExtensionResponseParser(response);
            }
            catch (Exception ex)
            {
                context.logger.Error(ex, "{descriptor} Unable to parse extension list", descriptor);
                // Parse errors are wrapped under the same message as fetch failures.
                throw new Exception("Could no retrieve extension list", ex);
            }
        }

        public static List<Guid> parseExtensionList(string str)
        {
            var options = new JsonSerializerOptions();
            var deserialized = JsonSerializer.Deserialize<Serialization.ODataBody>(str, options);
            // Entries not marked as installed are dropped, so three entries with one installed
            // give a one-item list.
            return deserialized.value
                .Where(e => e.isInstalledValue == true)
                .Select(e => e.idValue)
                .ToList();
        }

        [Serializable]
        internal sealed partial class ExtensionInstaller : FSharpFunc<Unit, FSharpAsync<Unit>>
        {
            public Context @this;
            public BcServiceInfo.ServiceInfo serviceInfo;
            public Vallavan.FileSystem.IFileProvider fileProvider;
            public HttpClient client;
            public ALExtension extension;
        }
    }
}
