/*
 * Reads a boolean setting from a name/value dictionary: a missing name gives false, and a present
 * value goes through Convert.ToBoolean, which throws on text other than true or false.
 */
namespace SharedKernel.OnlineRecruitment;

public static class ConfigParameters
{
    public static bool GetBoolConfig(Dictionary<string, string> parameters, string name)
    {
        return parameters.TryGetValue(name, out var value) && Convert.ToBoolean(value);
    }
}
