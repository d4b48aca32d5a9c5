/*
 * The result of a login: a success flag, a token and two permission flags.
 */
namespace NORLALIO.Api.Models;

public record ApiAuthResult(bool Success, string Token, bool AppModule1, bool PostPhysInventoryAllowed);
