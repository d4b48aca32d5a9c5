/*
 * Gets the list of locations with a GET on "locations" that carries no token; the result is null
 * on failure.
 */
using NORLALIO.Api.Models;

namespace NORLALIO.Core.Services;

public static class AppLocationService {
    public static Task<List<ApiLocation>> Locations() => ApiClient.Send<List<ApiLocation>>("locations");
}
