/*
 * A location's code and name, whose text form is only the name.
 */
namespace NORLALIO.Api.Models;

public record ApiLocation(string Code, string Name) {
    public override string ToString() => Name;
}
