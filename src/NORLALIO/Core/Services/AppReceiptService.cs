/*
 * Gets one location's receipts with a GET on "locations/{code}/receipts", sending the token as
 * Bearer; the result is null on failure.
 */
using NORLALIO.Api.Models;

namespace NORLALIO.Core.Services;

public static class AppReceiptService {
    public static Task<List<ApiReceipt>> Receipts(string locationCode, string token) =>
        ApiClient.Send<List<ApiReceipt>>($"locations/{locationCode}/receipts", token: token);
}
