/*
 * A receipt's number and description, whose text form joins both, e.g. "ONT-2001 Kratten fruit".
 */
namespace NORLALIO.Api.Models;

public record ApiReceipt(string Number, string Description) {
    public override string ToString() => $"{Number} {Description}";
}
