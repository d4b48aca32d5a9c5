/*
 * Logs in by POSTing the username and password as JSON to "authenticate"; the result is null on
 * failure.
 */
using NORLALIO.Api.Models;

namespace NORLALIO.Core.Services;

public static class AppUserService {
    public static Task<ApiAuthResult> Authenticate(string username, string password) =>
        ApiClient.Send<ApiAuthResult>("authenticate", new { username, password });
}
