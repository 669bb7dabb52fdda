/*
 * Fetches data from an HTTP service whose address prefix comes from App.xls_pre, by appending an
 * endpoint name and an optional query string to that prefix. Every method runs one GET request on
 * a shared HttpClient and deserializes the JSON body with Newtonsoft. A failed status or any
 * exception thrown by the request is swallowed, and the caller gets a fallback value instead. The
 * lookups narrow step by step: a sector selects corps, a corp selects names, a name selects
 * subnames, and a subname selects one Service.
 */
using FENTEVEX.Models;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace FENTEVEX.Data
{
    internal class Provider
    {
        /// <summary>
        /// The TYPE_ values are endpoint names passed to Get&lt;T&gt;; for example,
        /// Get&lt;T&gt;(TYPE_AD) requests pre + "ads".
        /// </summary>
        public static readonly string TYPE_AD = "ads";
        public static readonly string TYPE_INVEST = "invests";
        public static readonly string TYPE_JOURNEY = "journies";
        public static readonly string TYPE_VISION = "visions";
        public static readonly string TYPE_PROJECT = "projects";
        public static readonly string TYPE_ADDRESS = "addresses";
        /// <summary>
        /// These codes are const rather than static readonly, so callers can use them as switch
        /// case labels.
        /// </summary>
        public const string WRONG_PASSWORD = "1";
        public const string CANT_MANAGE = "2";
        public const string CANT_VIEW = "3";
        public const string CANT_VIEW_INFO = "4";
        public const string NOT_FOUND = "5";
        public const string OK = "6";
        public const string CONNECTION_ERROR = "7";
        /// <summary>
        /// A single client is created per Provider and reused for every request that instance
        /// makes.
        /// </summary>
        private readonly HttpClient Client;
        /// <summary>
        /// Paths are joined by plain concatenation, so any separator between the prefix and the
        /// endpoint must already be part of this value.
        /// </summary>
        private readonly string pre = App.xls_pre;

        public Provider()
        {
            Client = new HttpClient();
        }
        public async Task<List<T>> Get<T>(string Type)
        {
            List<T> items = new List<T>();
            // The Uri is built outside the try block, so a malformed address throws to the caller
            // instead of being swallowed.
            Uri uri = new Uri(pre + Type);
            try
            {
                HttpResponseMessage response = await Client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    // Any failed status or exception leaves items as the empty list created above.
                    items = JsonConvert.DeserializeObject<List<T>>(content);
                }
            }
            catch (Exception)
            {
            }
            // Unlike the lookup methods below, a failure here returns an empty list rather than
            // null.
            return items;
        }
        public async Task<string> GetNews(string id)
        {
            Uri uri = new Uri(pre + "getnews" + "?id=" + id);
            // On failure this method returns an empty string, not null.
            var retstr = "";
            try
            {
                HttpResponseMessage response = await Client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    // The body is read as one JSON string value, so the server's quotes and
                    // escapes are removed here.
                    retstr = JsonConvert.DeserializeObject<string>(content);
                }
            }
            catch (Exception)
            {
            }
            return retstr;
        }
        public async Task<List<string>> GetSectors()
        {
            Uri uri = new Uri(pre + "sectors");
            // Staying null on a failed status or an exception lets callers tell a failure apart
            // from an empty list the server sends back.
            List<string> ret = null;
            try
            {
                HttpResponseMessage response = await Client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    ret = JsonConvert.DeserializeObject<List<string>>(content);
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }
        public async Task<List<string>> GetCorps(string sector)
        {
            // The sector value is escaped with Uri.EscapeDataString, so an "&" or "#" in it reaches
            // the server as part of the value; the same holds for corp, name and subname below.
            Uri uri = new Uri(pre + "corps" + "?sector=" + Uri.EscapeDataString(sector));
            List<string> ret = null;
            try
            {
                HttpResponseMessage response = await Client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    ret = JsonConvert.DeserializeObject<List<string>>(content);
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }
        public async Task<List<string>> GetNames(string corp)
        {
            Uri uri = new Uri(pre + "snames" + "?corp=" + Uri.EscapeDataString(corp));
            List<string> ret = null;
            try
            {
                HttpResponseMessage response = await Client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    ret = JsonConvert.DeserializeObject<List<string>>(content);
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }
        public async Task<List<string>> GetSubNames(string name)
        {
            Uri uri = new Uri(pre + "ssubnames" + "?name=" + Uri.EscapeDataString(name));
            List<string> ret = null;
            try
            {
                HttpResponseMessage response = await Client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    ret = JsonConvert.DeserializeObject<List<string>>(content);
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }
        public async Task<Service> GetService(string subname)
        {
            Uri uri = new Uri(pre + "service" + "?subname=" + Uri.EscapeDataString(subname));
            Service ret = null;
            try
            {
                HttpResponseMessage response = await Client.GetAsync(uri);
                if (response.IsSuccessStatusCode)
                {
                    string content = await response.Content.ReadAsStringAsync();
                    // The whole response body maps onto a single Service object; on failure the
                    // method returns null.
                    ret = JsonConvert.DeserializeObject<Service>(content);
                }
            }
            catch (Exception)
            {
            }
            return ret;
        }
        /// <summary>
        /// The complaint is sent as query parameters of a GET request, so nothing is sent in a
        /// request body.
        /// </summary>
        public async Task<bool> SendComplain(int type, string name, string mobile, string mail, string comp)
        {
            // Each null string is sent as an empty parameter. Each value is escaped, so a name of
            // "A B" is sent as "A%20B", while type is written as its plain integer text.
            Uri uri = new Uri(pre + $"comp?type={type}&name={Uri.EscapeDataString(name ?? "")}&mobile={Uri.EscapeDataString(mobile ?? "")}&mail={Uri.EscapeDataString(mail ?? "")}&comp={Uri.EscapeDataString(comp ?? "")}");
            try
            {
                HttpResponseMessage response = await Client.GetAsync(uri);
                // The result is true only for a success status; a failed status or any exception
                // yields false.
                return response.IsSuccessStatusCode;
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
