using System;
using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// Typed readers over PluginManager remote parameters. A missing or empty value falls back to a
/// default or null.
/// </summary>
public static class PluginManagerUtil
{
    static readonly string boolTrueValue = "true";

    /// Gets array of int values for specified parameter
    /// Present int values are trimed and split by ';' sign
    public static int[] GetRemoteParamIntArray(RemoteParamName remoteParamName)
    {
        return GetRemoteParamIntArray(remoteParamName.ToString());
    }

    /// Gets array of int values for specified parameter
    /// Present int values are trimed and split by ';' sign
    public static int[] GetRemoteParamIntArray(string remoteParamName)
    {
        string remoteParameter = GetRemoteParameter(remoteParamName);

        if (!string.IsNullOrEmpty(remoteParameter))
        {
            // For example, " 1;x; 3 " gives {1, 3}: empty or non-numeric entries are dropped. The
            // result is an empty array if nothing parses, and null only when the parameter is
            // missing or empty.
            string[] arr = remoteParameter.Trim().Split(';');
            List<int> list = new List<int>();

            for (int i = 0; i < arr.Length; i++)
            {
                int val;
                if (!string.IsNullOrEmpty(arr[i]) && int.TryParse(arr[i].Trim(), out val))
                {
                    list.Add(val);
                }
            }

            return list.ToArray();
        }

        return null;
    }

    /// Gets bool value by specified param.
    /// @param remoteParamName is parameter name
    public static bool GetRemoteParamBool(RemoteParamName remoteParamName)
    {
        return GetRemoteParamBool(remoteParamName, false);
    }

    /// Gets bool vlaue by specified param.
    /// @param remoteParamName is parameter name
    public static bool GetRemoteParamBool(RemoteParamName remoteParamName, bool defaultValue)
    {
        return GetRemoteParamBool(remoteParamName.ToString(), defaultValue);
    }

    /// Gets bool vlaue by specified param.
    /// @param remoteParamName is parameter name
    public static bool GetRemoteParamBool(string remoteParamName, bool defaultValue)
    {
        string remoteParameter = GetRemoteParameter(remoteParamName);
        if (string.IsNullOrEmpty(remoteParameter))
        {
            return defaultValue;
        }

        // Only "true" in any letter case counts as true; any other non-empty text, such as "1", is
        // false and does not fall back to the default.
        return string.Equals(remoteParameter, boolTrueValue, StringComparison.OrdinalIgnoreCase);
    }

    /// Gets int value by specified param
    /// If specified value is not int returns defaultValue
    /// @param remiteParamName is parameter name
    /// @param defaultValue is value to be returned if no param for specified name found
    public static int GetRemoteParameterInt(RemoteParamName remoteParamName, int defaultValue)
    {
        return GetRemoteParameterInt(remoteParamName.ToString(), defaultValue);
    }

    /// Gets int value by specified param
    /// If specified value is not int returns defaultValue
    /// @param remiteParameterName is parameter name
    /// @param defaultValue is value to be returned if no param for specified name found
    public static int GetRemoteParameterInt(string remoteParameterName, int defaultValue)
    {
        string remoteParameter = GetRemoteParameter(remoteParameterName);

        int intValue;
        // Values out of int range or non-numeric fall back to defaultValue.
        if (!string.IsNullOrEmpty(remoteParameter) && int.TryParse(remoteParameter, out intValue))
        {
            return intValue;
        }

        return defaultValue;
    }

    public static float GetRemoteParameterFloat(RemoteParamName remoteParamName, float defaultValue)
    {
        return GetRemoteParameterFloat(remoteParamName.ToString(), defaultValue);
    }

    public static float GetRemoteParameterFloat(string remoteParameterName, float defaultValue)
    {
        string remoteParameter = GetRemoteParameter(remoteParameterName);

        float floatValue;
        // Remote values use a point as the decimal separator, whatever the device's culture; a
        // non-numeric value returns defaultValue.
        if (!string.IsNullOrEmpty(remoteParameter) && float.TryParse(remoteParameter, NumberStyles.Float, CultureInfo.InvariantCulture, out floatValue))
        {
            return floatValue;
        }

        return defaultValue;
    }

    /// Gets value of remote parameter
    /// If no parameter found empty string are returned
    /// @param remoteParameterName is parameter name to lookup
    public static string GetRemoteParameter(RemoteParamName remoteParameterName)
    {
        return GetRemoteParameter(remoteParameterName.ToString());
    }

    /// Gets value of remote parameter
    /// If no parameter found empty string are returned
    /// @param remoteParameterName is parameter name to lookup
    public static string GetRemoteParameter(string remoteParameterName)
    {
        return PluginManager.GetRemoteParameter(remoteParameterName);
    }

    /// Returns array with a single new instance of specified type
    public static T[] GetRemoteStructures<T>() where T : new()
    {
        // Does not read any remote parameter; it always returns one default-constructed element.
        return new T[] { new T() };
    }
}
