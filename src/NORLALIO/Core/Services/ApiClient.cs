/*
 * Sends the app's back-end requests through one shared HttpClient and turns an error status or a
 * failed connection into the default result, so the services return null on failure rather than
 * throw.
 */
using System.Net.Http.Json;

namespace NORLALIO.Core.Services;

public static class ApiClient {
    public static Uri BaseAddress { get; set; } = new Uri("http://localhost:5080/");

    static readonly HttpClient client = new HttpClient();

    /// <summary>
    /// Without a body the request is a GET, and with a body it is a POST carrying the body as JSON;
    /// a token is sent as a Bearer Authorization header.
    /// </summary>
    internal static async Task<T> Send<T>(string path, object body = null, string token = null) {
        using var request = new HttpRequestMessage(body is null ? HttpMethod.Get : HttpMethod.Post, new Uri(BaseAddress, path));
        request.Content = body is null ? null : JsonContent.Create(body);
        request.Headers.Authorization = token is null ? null : new("Bearer", token);
        try {
            using var response = await client.SendAsync(request);
            return response.IsSuccessStatusCode ? await response.Content.ReadFromJsonAsync<T>() : default;
        }
        catch (HttpRequestException) {
            // Only HttpRequestException is caught, for example a refused port; a JSON read error
            // or a timeout still propagates.
            return default;
        }
    }
}
