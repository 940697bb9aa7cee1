// Stand-in for the ABP package Volo.Abp.Json, which the package registry here does not serve:
// hands on to System.Text.Json.
using System.Text.Json;
using Volo.Abp.DependencyInjection;

namespace Volo.Abp.Json
{
    public interface IJsonSerializer
    {
        string Serialize(object obj, bool indented = false);
    }

    public class SystemTextJsonSerializer : IJsonSerializer, ITransientDependency
    {
        public string Serialize(object obj, bool indented = false)
        {
            return JsonSerializer.Serialize(obj, new JsonSerializerOptions { WriteIndented = indented });
        }
    }
}
