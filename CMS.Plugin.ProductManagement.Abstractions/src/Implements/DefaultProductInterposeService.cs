/*
 * Overrides no hook, so each import, export and query call falls to an interface default, which
 * completes without doing anything.
 */
namespace CMS.Plugin.ProductManagement.Abstractions.Implements;
public class DefaultProductInterposeService : IProductInterposeService
{
}
