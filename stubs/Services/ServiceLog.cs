// Stand-in helper for the outside services: prints each service call as one line in the host's log.
using System.Collections.Generic;
using System.Linq;

static class ServiceLog
{
	// Prints `service <call> <arguments>`: bools in lower case, an empty string as "", a dictionary as key=value,...
	internal static void Print(string call, params object[] args)
	{
		var parts = new List<string> { "service", call };
		parts.AddRange(args.Select(Text));
		UnityEngine.Engine.Log(string.Join(" ", parts));
	}

	static string Text(object arg)
	{
		switch (arg)
		{
			case bool b: return b ? "true" : "false";
			case string s: return s.Length == 0 ? "\"\"" : s;
			case IDictionary<string, string> d: return string.Join(",", d.Select(p => p.Key + "=" + p.Value));
			default: return System.Convert.ToString(arg, System.Globalization.CultureInfo.InvariantCulture);
		}
	}
}
