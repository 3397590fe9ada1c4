/*
 * Reads and writes registry values by full key name through the static Registry class, handing
 * every value back as text.
 */
using Calvalor.Scripting.SDKCore;
using Calvalor.Scripting.SDKCore.Enums;
using Calvalor.Scripting.SDKCore.Extensions;
using Microsoft.Win32;


namespace calvalor.SDK.FileSystem
{
	[SDKClass("Registry")]
	public static class CosmoRegistry
	{
		public static string getValue(string keyName, string valueName = null, string defaultValue = null)
		{
			object result = Microsoft.Win32.Registry.GetValue(keyName, valueName, defaultValue);

			// A null result falls back to defaultValue, and non-string values are converted with
			// ToString.
			return result == null ? defaultValue : result.ToString();
		}

		public static void setValue(string keyName, string valueName, string value)
		{
			// Null or whitespace-only values are written as an empty string.
			if (string.IsNullOrWhiteSpace(value))
			{
				value = string.Empty;
			}

			Microsoft.Win32.Registry.SetValue(keyName, valueName, value);
		}
	}
}
